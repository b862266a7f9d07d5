/*
 * Adds extra binding names to the crafting list's recipe entry, for the UI layout to reference.
 * Harmony runs Postfix after the game's own GetBindingValue. For each name it recognizes, the
 * postfix overwrites value and sets __result to true, so the binding reports as resolved; any
 * other name keeps what the original method produced. The strings it builds are tooltip text,
 * "r,g,b,a" colors, sprite and atlas names, position offsets and true/false flags. They come from
 * the entry's Recipe, the player's crafting tier, the recipe's unlock state and per-controller
 * attributes read through YE_Attributes. Three private color formatters of the entry are injected
 * by Harmony and reused to turn Color32 values into strings.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// The class-level attribute picks the patched type, XUiC_RecipeEntry, and the method-level
    /// attributes below pick its GetBindingValue method and mark Postfix as a postfix.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_RecipeEntry))]
    internal class AddBinding_RecipeEntry
    {
        /// <summary>
        /// Harmony fills __instance, __result and the original arguments by name, and the
        /// triple-underscore parameters with the instance's private fields of those names. Because
        /// value and __result are ref, assigning them replaces what the original call returned.
        /// Each if block below is independent and not else-chained, but the names are distinct, so
        /// at most one block runs per call.
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        private static void Postfix(XUiC_RecipeEntry __instance, ref bool __result, ref string value, ref string bindingName, 
            ref CachedStringFormatterXuiRgbaColor ___hasingredientsstatecolorFormatter, 
            ref CachedStringFormatterXuiRgbaColor ___recipeicontintcolorFormatter,
            ref CachedStringFormatterXuiRgbaColor ___unlockstatecolorFormatter)
        {
            // A null binding name skips every branch, so the original result is left untouched.
            if (bindingName != null)
            {
                // Every branch starts from an empty string. A recognized name whose inner guards
                // all fail therefore writes "" instead of keeping the original value.
                string text = string.Empty;
                // The tooltip is the localized recipe name followed by optional lines, each
                // starting with "\n" and each switched on by its own controller attribute. The
                // lines are appended in a fixed order: crafting area, challenge, quest, tracked,
                // resources, unlearned.
                if (bindingName == "tooltip")
                {
                    if (__instance.Recipe != null)
                    {
                        
                        // itemClass is looked up once here and is used only as a non-null guard
                        // for the quality and unlearned lines further down.
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);

                        text = Localization.Get(__instance.Recipe.GetName(), false);

                        // The crafting-area line needs tooltip_area_name and a non-null
                        // craftingArea. A non-empty area shows the area's localized name, and an
                        // empty area shows the localized "Backpack" key.
                        if (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_area_name"))
                        {
                            if (__instance.Recipe.craftingArea != null)
                            {
                                if (__instance.Recipe.craftingArea.Length > 0)
                                {
                                    // With name_in_the_area set, the area is always appended.
                                    // Without it, the area is appended only when the entry is not
                                    // at the current workstation, so browsing inside the matching
                                    // station leaves the area line out.
                                    if (YE_Attributes.ShowBoolAttributes(__instance, "name_in_the_area"))
                                    {
                                        text += string.Format("\n{0}: {1}", Localization.Get("xuiCraftingAreaName", false), Localization.Get(__instance.Recipe.craftingArea, false));
                                    }
                                    else
                                    {
                                        if ((__instance.Recipe.craftingArea.Length > 0) && (!__instance.IsCurrentWorkstation))
                                        {
                                            text += string.Format("\n{0}: {1}", Localization.Get("xuiCraftingAreaName", false), Localization.Get(__instance.Recipe.craftingArea, false));
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    // An empty craftingArea is labeled with the localized
                                    // "Backpack" key, but only when hover_backpack_name is set.
                                    if (YE_Attributes.ShowBoolAttributes(__instance, "hover_backpack_name"))
                                    {
                                        if (__instance.Recipe.craftingArea == "")
                                        {
                                            text += string.Format("\n{0}: {1}", Localization.Get("xuiCraftingAreaName", false), Localization.Get("Backpack", false));
                                        }
                                    }
                                }
                            }
                        }
                        // The challenge, quest and tracked flags each add one localized line when
                        // both the attribute and the recipe flag are set. Several of them can
                        // appear together.
                        if (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_ischallenge_name"))
                        {
                            if (__instance.Recipe.isChallenge)
                            {
                                text = text + "\n" + Localization.Get("xuiIsChallenge", false);
                            }
                        }
                        if (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_isquest_name"))
                        {
                            if (__instance.Recipe.isQuest)
                            {
                                text = text + "\n" + Localization.Get("xuiIsQuest", false);
                            }
                        }
                        if (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_istracked_name"))
                        {
                            if (__instance.Recipe.IsTracked)
                            {
                                text = text + "\n" + Localization.Get("xuiIsTracked", false);
                            }
                        }
                        // The resources line appears only when HasIngredients is true. Its wording
                        // depends on whether the entry is selected and on whether the output item
                        // shows a quality bar.
                        if (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_have_name"))
                        {
                            if (__instance.HasIngredients)
                            {

                                if (__instance.Selected)
                                {
                                    // Quality-bar outputs with tooltip_quality_item get a
                                    // tier-specific line. Other outputs, when selected, get a line
                                    // showing how many can be crafted.
                                    if ((__instance.Recipe.GetOutputItemClass().ShowQualityBar) && (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_quality_item", true)))
                                    {
                                        if (itemClass != null)
                                        {
                                            // The crafting tier picks the key
                                            // xuiHaveResourcesToQuality1 through
                                            // xuiHaveResourcesToQuality6. Example: tier 3 appends
                                            // "\n" plus the localized xuiHaveResourcesToQuality3.
                                            // A tier outside 1..6 appends nothing.
                                            int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                            if (quality == 1)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality1", false);
                                            }
                                            if (quality == 2)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality2", false);
                                            }
                                            if (quality == 3)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality3", false);
                                            }
                                            if (quality == 4)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality4", false);
                                            }
                                            if (quality == 5)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality5", false);
                                            }
                                            if (quality == 6)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality6", false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The "\n" is joined to the localized text before
                                        // formatting, so the {0} placeholder must come from the
                                        // localization entry. It is filled with
                                        // CraftCount.MaxCount; for example, MaxCount 12 puts 12
                                        // into the sentence.
                                        text += string.Format("\n" + Localization.Get("xuiHaveResourcesTo", false), __instance.RecipeList.CraftCount.MaxCount);
                                    }
                                }
                                else
                                {
                                    // An unselected entry uses the same tier lines as a selected
                                    // one. Its non-quality form is the plain xuiHaveResources
                                    // text, with no craft count.
                                    if ((__instance.Recipe.GetOutputItemClass().ShowQualityBar) && (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_quality_item", true)))
                                    {
                                        if (itemClass != null)
                                        {
                                            int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                            if (quality == 1)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality1", false);
                                            }
                                            if (quality == 2)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality2", false);
                                            }
                                            if (quality == 3)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality3", false);
                                            }
                                            if (quality == 4)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality4", false);
                                            }
                                            if (quality == 5)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality5", false);
                                            }
                                            if (quality == 6)
                                            {
                                                text = text + "\n" + Localization.Get("xuiHaveResourcesToQuality6", false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        text = text + "\n" + Localization.Get("xuiHaveResources", false);
                                    }
                                }
                            }
                        }
                        // "Unlearned" means the recipe can be unlocked but is not unlocked yet.
                        // Recipes that are not unlockable never get this line.
                        if (YE_Attributes.ShowBoolAttributes(__instance, "tooltip_unlearned_name"))
                        {
                            if (itemClass != null)
                            {
                                if (XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe) && (!XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe)))
                                {
                                    text = text + "\n" + Localization.Get("xuiUnlearned", false);
                                }
                            }
                        }
                    }
                    // This is reached even when Recipe is null, and then the tooltip becomes an
                    // empty string.
                    value = text;
                    __result = true;
                }
                // areaname gives "label: area" with no leading newline. An empty area gives "",
                // and a null Recipe also leaves "".
                if (bindingName == "areaname")
                {
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.craftingArea.Length > 0)
                        {
                            text = string.Format("{0}: {1}", Localization.Get("xuiOnlyCraftingAreaName", false), Localization.Get(__instance.Recipe.craftingArea, false));
                        }
                        else
                        {
                            text = "";
                        }
                    }
                    value = text;
                    __result = true;
                }
                // Unlike the tooltip line, this standalone binding carries its own leading "\n",
                // so the layout can place it right after other text.
                if (bindingName == "unlearned")
                {
                    if (__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        if (itemClass != null)
                        {
                            if (XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe) && (!XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe)))
                            {
                                text = "\n" + Localization.Get("xuiUnlearned", false);
                            }
                            else
                            {
                                text = "";
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }
                if (bindingName == "notenough")
                {
                    // A null Recipe gives the literal "true". Otherwise the result is the negation
                    // of "has ingredients and is unlocked", turned into text with bool.ToString.
                    // Example: ingredients present and unlocked gives "False".
                    text = ((__instance.Recipe == null) ? "true" : (!(__instance.HasIngredients && XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe))).ToString());
                    value = text;
                    __result = true;
                }
                if (bindingName == "notenoughcolor")
                {
                    // The base attribute, defaulting to fully transparent, applies only with no
                    // recipe. Any entry with a recipe uses not_enough_color, defaulting to
                    // "255,28,17,70", whatever its ingredient state.
                    text = YE_Attributes.ShowStringAttributes(__instance, "not_enough_color_base", "0,0,0,0");
                    if (__instance.Recipe != null)
                    {
                        text = YE_Attributes.ShowStringAttributes(__instance, "not_enough_color", "255,28,17,70");
                    }
                    value = text;
                    __result = true;
                }
                if (bindingName == "enough")
                {
                    // This is the inverse of notenough: the literal "false" with no recipe,
                    // otherwise bool.ToString of "has ingredients and is unlocked".
                    text = ((__instance.Recipe == null) ? "false" : (__instance.HasIngredients && XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe)).ToString());
                    value = text;
                    __result = true;
                }
                if (bindingName == "enoughcolor")
                {
                    // The default is transparent. A quality-bar output is colored only when its
                    // crafting tier is at least 1, using quality_enough_color. Any other output
                    // always uses enough_color.
                    text = "0,0,0,0";
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                            if (itemClass != null)
                            {
                                int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                if (quality >= 1)
                                {
                                    text = YE_Attributes.ShowStringAttributes(__instance, "quality_enough_color", "196,255,11,120");
                                }
                            }
                        }
                        else
                        {
                            text = YE_Attributes.ShowStringAttributes(__instance, "enough_color", "54,255,0,90");
                        }
                    }
                    value = text;
                    __result = true;
                }
                if (bindingName == "hasactivestatecolor")
                {
                    if (__instance.Recipe != null)
                    {
                        // The default is an opaque mid-gray (148,148,148). It stays only when the
                        // ingredients are missing and no disabled_sprite_color attribute is
                        // present; that attribute is read straight from CustomAttributes and
                        // parsed with StringParsers.ParseColor32.
                        Color32 color = new Color32(148, 148, 148, byte.MaxValue);
                        if (__instance.HasIngredients)
                        {
                            color = YE_Attributes.ShowColor32Attributes(__instance, "enabled_sprite_color", Color.white);
                        }
                        else
                        {
                            if (__instance.CustomAttributes.ContainsKey("disabled_sprite_color"))
                            {
                                color = StringParsers.ParseColor32(__instance.CustomAttributes["disabled_sprite_color"]);
                            }
                        }
                        // The injected formatter turns the Color32 into the binding's string form.
                        text = ___hasingredientsstatecolorFormatter.Format(color);
                    }
                    else
                    {
                        // With no recipe, the result is opaque white as a literal string, and the
                        // formatter is not used.
                        text = "255,255,255,255";
                    }
                    value = text;
                    __result = true;
                }
                if (bindingName == "recipeicontint")
                {
                    // The tint starts as white and is replaced by the item class's icon tint when
                    // the class resolves. GetIconTint is given null as its argument.
                    Color32 color = Color.white;
                    if (__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        if (itemClass != null)
                        {
                            color = itemClass.GetIconTint(null);
                        }
                    }
                    text = ___recipeicontintcolorFormatter.Format(color);
                    value = text;
                    __result = true;
                }
                // The first matching case in this priority chain wins. Challenge and quest recipes
                // are yellow, and tracked recipes are opaque white. A locked but unlockable recipe
                // is translucent gray, and so is a recipe for another workstation. A recipe at the
                // current station is transparent. With no recipe, the color is the same gray.
                if (bindingName == "unlockiconcolor")
                {
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.isChallenge)
                        {
                            text = ___unlockstatecolorFormatter.Format(Color.yellow);
                        }
                        else if (__instance.Recipe.isQuest)
                        {
                            text = ___unlockstatecolorFormatter.Format(Color.yellow);
                        }
                        else if (__instance.Recipe.IsTracked)
                        {
                            text = "255,255,255,255";
                        }
                        else if (XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe) && (!XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe)))
                        {
                            text = "160,160,160,180";
                        }
                        else if (!__instance.IsCurrentWorkstation)
                        {
                            WorkstationData workstationData = CraftingManager.GetWorkstationData(__instance.Recipe.craftingArea);
                            if (workstationData != null)
                            {
                                text = "160,160,160,180";
                            }
                            else
                            {
                                text = "160,160,160,180";
                            }
                        }
                        else
                        {
                            text = "0,0,0,0";
                        }
                    }
                    else
                    {
                        text = "160,160,160,180";
                    }
                    value = text;
                    __result = true;
                }
                if (bindingName == "itemunlock")
                {
                    // The default is the empty sprite. A lock or unlock background is chosen only
                    // when the item class has a non-empty Unlocks value, based on whether
                    // CheckKnown reports the item as known to the player.
                    text = "ui_sprite_empty";
                    if(__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        if (itemClass != null)
                        {
                            if (itemClass.Unlocks != "")
                            {
                                if (!XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, itemClass, null))
                                {
                                    text = YE_Attributes.ShowStringAttributes(__instance, "lock_background_sprite", "ui_game_sprite_Book_lock");
                                }
                                else
                                {
                                    text = YE_Attributes.ShowStringAttributes(__instance, "unlock_background_sprite", "ui_game_sprite_Book_unlock");
                                }
                            }
                        }
                    }

                    value = text;
                    __result = true;
                }
                // Modifier items get the assemble symbol, or the paint-bucket symbol when they
                // carry any cosmetic mod tag. A non-modifier item, or no recipe, leaves "".
                if (bindingName == "itemtypemodicon")
                {
                    if (__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        if (itemClass is ItemClassModifier)
                        {
                            text = "ui_game_symbol_assemble";
                            ItemClassModifier itemModifier = itemClass as ItemClassModifier;
                            if (itemModifier.HasAnyTags(ItemClassModifier.CosmeticModTypes))
                            {
                                text = "ui_game_symbol_paint_bucket";
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }
                // A recipe that is unlockable but not yet unlocked draws from the greyscale icon
                // atlas, and any other recipe uses the normal atlas. With no recipe, the atlas
                // name is "".
                if (bindingName == "itemIconAtlas")
                {
                    if (__instance.Recipe != null)
                    {
                        text = "ItemIconAtlas";
                        if (XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe) && (!XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe)))
                        {
                            text = "ItemIconAtlasGreyscale";
                        }
                    }
                    value = text;
                    __result = true;
                }
                // With a recipe present, the color string comes entirely from
                // YourEndGlobalSettings.ModQualityProperties; with no recipe it stays transparent.
                if (bindingName == "modqualitycolor")
                {
                    text = "0,0,0,0";
                    if (__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        text = YourEndGlobalSettings.ModQualityProperties(itemClass);
                    }
                    value = text;
                    __result = true;
                }
                // A mod quality of 1 or more becomes a sprite name; for example, 4 gives
                // "QualitySprite_4". Anything below 1 keeps the empty sprite.
                if (bindingName == "modqualitysprite")
                {
                    text = "ui_sprite_empty";
                    if (__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        int quality = YourEndGlobalSettings.ModQualityValue(itemClass);
                        if (quality >= 1)
                        {
                            text = "QualitySprite_" + quality.ToString();
                        }
                    }
                    value = text;
                    __result = true;
                }
                // The text is the bare number, such as "4", and is empty below 1 or with no
                // recipe.
                if (bindingName == "modqualitytext")
                {
                    text = "";
                    if (__instance.Recipe != null)
                    {
                        ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                        int quality = YourEndGlobalSettings.ModQualityValue(itemClass);
                        if (quality >= 1)
                        {
                            text = quality.ToString();
                        }
                    }
                    value = text;
                    __result = true;
                }
                // The tier's color is written out as byte components. For example,
                // Color32(255,128,0,255) becomes "255,128,0,255". Non-quality outputs and a
                // missing recipe stay transparent.
                if (bindingName == "durabilitycolor")
                {
                    text = "0,0,0,0";
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                            if (itemClass != null)
                            {
                                Color32 color = Color.white;
                                int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                color = QualityInfo.GetTierColor(quality);
                                text = string.Format("{0},{1},{2},{3}", new object[]
                                {
                                  color.r,
                                  color.g,
                                  color.b,
                                  color.a
                                });
                            }

                        }
                        
                    }
                    value = text;
                    __result = true;
                }
                // The value is the crafting tier as text, with no lower bound, so tier 0 yields
                // "0". Non-quality outputs give "".
                if (bindingName == "durabilityvalue")
                {
                    text = "";
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                            if (itemClass != null)
                            {
                                text = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer).ToString();
                            }
                        }

                    }
                    value = text;
                    __result = true;
                }
                // The sprite is built for any tier, including 0, which gives "QualitySprite_0".
                // Only non-quality outputs or a missing recipe keep the empty sprite.
                if (bindingName == "qualitysprite")
                {
                    text = "ui_sprite_empty";
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                            if (itemClass != null)
                            {
                                int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                text = "QualitySprite_" + quality.ToString();
                            }
                        }

                    }
                    value = text;
                    __result = true;
                }
                // The result is "true" only when all of these hold: the output shows a quality
                // bar, the recipe is not locked (either it is not unlockable or it is already
                // unlocked), the item class resolves, and the tier is at least 1.
                if (bindingName == "hasdurability")
                {
                    text = "false";
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            if ((!XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe)) || XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe))
                            {
                                ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                                if (itemClass != null)
                                {
                                    int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                    if (quality >= 1)
                                    {
                                        text = "true";
                                    }
                                }
                            }

                        }

                    }
                    value = text;
                    __result = true;
                }
                // The maximum craftable count is shown only for the selected entry and only when
                // it has ingredients. Otherwise text stays "".
                if (bindingName == "recipecount")
                {
                    if (__instance.Recipe != null)
                    {
                        if (__instance.HasIngredients)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                            if (itemClass != null && __instance.Selected)
                            {
                                text = __instance.RecipeList.CraftCount.MaxCount.ToString();
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }
                // This uses the same gates as hasdurability. It then builds an ItemStack of the
                // output at the current craft count, only to ask whether the item has MaxUseTimes
                // above 0.
                if (bindingName == "hasdurabilitybar")
                {
                    text = "false";
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            if ((!XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe)) || XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe))
                            {
                                ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                                if (itemClass != null)
                                {
                                    // The stack's size comes from RecipeList.CraftCount.Count. If
                                    // the stack reports itself empty, the result stays "false".
                                    ItemStack itemStack = new ItemStack(new ItemValue(__instance.Recipe.itemValueType, false), __instance.RecipeList.CraftCount.Count);
                                    int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                    if (quality >= 1)
                                    {
                                        if (itemStack != null && !itemStack.IsEmpty())
                                        {
                                            // Because bool.ToString is used, a passing check
                                            // yields "True" or "False" rather than the lowercase
                                            // default.
                                            text = (itemStack.itemValue.MaxUseTimes > 0).ToString();
                                        }
                                    }
                                }
                            }
                        }

                    }
                    value = text;
                    __result = true;
                }
                // This is an offset string: unlockicon_pos_default (default "-45") normally, and
                // unlockicon_pos_durability (default "-4") under the same conditions as the
                // durability bar. Unlike hasdurabilitybar, it does not check MaxUseTimes.
                if (bindingName == "hasdurabilitybarpos")
                {
                    text = YE_Attributes.ShowStringAttributes(__instance, "unlockicon_pos_default", "-45");
                    if (__instance.Recipe != null)
                    {
                        if (__instance.Recipe.GetOutputItemClass().ShowQualityBar)
                        {
                            if ((!XUiM_Recipes.GetRecipeIsUnlockable(__instance.xui, __instance.Recipe)) || XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, __instance.Recipe))
                            {
                                ItemClass itemClass = ItemClass.GetForId(__instance.Recipe.itemValueType);
                                if (itemClass != null)
                                {
                                    ItemStack itemStack = new ItemStack(new ItemValue(__instance.Recipe.itemValueType, false), __instance.RecipeList.CraftCount.Count);
                                    int quality = __instance.Recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                    if (quality >= 1)
                                    {
                                        if (itemStack != null && !itemStack.IsEmpty())
                                        {
                                            text = YE_Attributes.ShowStringAttributes(__instance, "unlockicon_pos_durability", "-4");
                                        }
                                    }
                                }
                            }
                        }

                    }
                    value = text;
                    __result = true;
                }
            }
        }
    }
}
