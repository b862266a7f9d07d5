/*
 * Adds binding names for the recipe tracker window, covering the item count, recipe name, crafting
 * area, quality tier color, sprite, value and position, and mod quality. The Harmony postfix runs
 * after the original GetBindingValue; for each recognized name it overwrites value and sets
 * __result to true, and other names keep their original result. Every branch first checks
 * CurrentRecipe, and quality branches also require the output item to show a quality bar. The tier
 * these branches display is the recipe's craftingTier field.
 */
using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    internal class AddBinding_RecipeTrackerWindow
    {
        [HarmonyPatch(typeof(XUiC_RecipeTrackerWindow))]
        [HarmonyPatch("GetBindingValue")]
        private class AddBinding_GALMEVO_RecipeTrackerWindow
        {
            [HarmonyPostfix]
            private static void Postfix(XUiC_RecipeTrackerWindow __instance, ref bool __result, ref string value, ref string bindingName)
            {
                if (bindingName != null)
                {
                    string text = string.Empty;
                    // The count format depends on its size. A Count of 1 or less gives the literal
                    // "Item (1)" form, and more than 1 gives only the number; for example, Count 5
                    // gives "5".
                    if (bindingName == "onlyitemcount")
                    {
                        if(__instance.CurrentRecipe != null)
                        {
                            text = "Item (" + __instance.Count + ")";
                            if (__instance.Count > 1)
                            {
                                text = __instance.Count.ToString();
                            }
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "onlyrecipename")
                    {
                        if (__instance.CurrentRecipe != null)
                        {
                            text = Localization.Get(__instance.CurrentRecipe.GetName(), false);
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                    // The result is "label: area". An empty area shows the localized "Backpack"
                    // key. An unresolved item class or a null area leaves "".
                    if (bindingName == "craftingAreaName")
                    {
                        if (__instance.CurrentRecipe != null)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.CurrentRecipe.itemValueType);
                            if (itemClass != null)
                            {
                                if (__instance.CurrentRecipe.craftingArea != null)
                                {
                                    if (__instance.CurrentRecipe.craftingArea.Length > 0)
                                    {
                                        text = string.Format("{0}: {1}", Localization.Get("xuiTrackerCraftingArea", false), Localization.Get(__instance.CurrentRecipe.craftingArea, false));
                                    }
                                    else
                                    {
                                        text = string.Format("{0}: {1}", Localization.Get("xuiTrackerCraftingArea", false), Localization.Get("Backpack", false));
                                    }
                                }
                            }
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "durabilitycolor")
                    {
                        if (__instance.CurrentRecipe != null)
                        {
                            if (__instance.CurrentRecipe.GetOutputItemClass().ShowQualityBar)
                            {
                                int quality = __instance.CurrentRecipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                // The tier displayed by this and the following quality branches is
                                // the recipe's craftingTier field.
                                quality = __instance.CurrentRecipe.craftingTier;
                                Color32 color = Color.white;

                                // The tier color is written as "r,g,b,a" from its byte components.
                                // Non-quality outputs and a missing recipe give transparent
                                // "0,0,0,0".
                                color = QualityInfo.GetTierColor(quality);
                                text = string.Format("{0},{1},{2},{3}", new object[]
                                {
                          color.r,
                          color.g,
                          color.b,
                          color.a
                                });
                            }
                            else
                            {
                                text = "0,0,0,0";
                            }
                        }
                        else
                        {
                            text = "0,0,0,0";
                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "durabilityvalue")
                    {
                        text = "";
                        if (__instance.CurrentRecipe != null)
                        {
                            if (__instance.CurrentRecipe.GetOutputItemClass().ShowQualityBar)
                            {
                                int quality = __instance.CurrentRecipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                quality = __instance.CurrentRecipe.craftingTier;

                                // A tier of 0 or below gives an empty string, so only positive
                                // tiers are shown as a number.
                                if (quality > 0)
                                {
                                    text = quality.ToString();
                                }
                            }

                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "hasdurability")
                    {
                        text = "false";
                        if (__instance.CurrentRecipe != null)
                        {
                            if (__instance.CurrentRecipe.GetOutputItemClass().ShowQualityBar)
                            {
                                int quality = __instance.CurrentRecipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                quality = __instance.CurrentRecipe.craftingTier;
                                // The result is "true" only for a quality-bar output whose tier is
                                // above 0. Every other case stays "false".
                                if (quality > 0)
                                {
                                    text = "true";

                                }
                            }

                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "qualitysprite")
                    {
                        text = "ui_sprite_empty";
                        if (__instance.CurrentRecipe != null)
                        {
                            if (__instance.CurrentRecipe.GetOutputItemClass().ShowQualityBar)
                            {
                                int quality = __instance.CurrentRecipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                quality = __instance.CurrentRecipe.craftingTier;
                                // For example, tier 2 gives "QualitySprite_2". A tier of 0 or
                                // below keeps the empty sprite.
                                if (quality > 0)
                                {
                                    text = "QualitySprite_" + quality.ToString();
                                }
                            }
                        }
                        value = text;
                        __result = true;
                    }

                    // This is an "x,y" pair. It is "132,-48" by default and moves to "145,-48"
                    // whenever a positive tier is shown.
                    if (bindingName == "hasqualitypos")
                    {
                        text = "132,-48";

                        if (__instance.CurrentRecipe != null)
                        {
                            if (__instance.CurrentRecipe.GetOutputItemClass().ShowQualityBar)
                            {
                                int quality = __instance.CurrentRecipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
                                quality = __instance.CurrentRecipe.craftingTier;
                                if (quality > 0)
                                {
                                    text = "145,-48";
                                }
                            }
                        }

                        value = text;
                        __result = true;
                    }
                    // This mirrors the list entry's mod-quality color but adds a null check on the
                    // item class. The color string comes from
                    // YourEndGlobalSettings.ModQualityProperties.
                    if (bindingName == "modqualitycolor")
                    {
                        text = "0,0,0,0";
                        if (__instance.CurrentRecipe != null)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.CurrentRecipe.itemValueType);
                            if (itemClass != null)
                            {
                                text = YourEndGlobalSettings.ModQualityProperties(itemClass);
                            }
                        }
                        value = text;
                        __result = true;
                    }
                    // A mod quality of 1 or more becomes "QualitySprite_n". Below 1, an unresolved
                    // class or no recipe keeps the empty sprite.
                    if (bindingName == "modqualitysprite")
                    {
                        text = "ui_sprite_empty";
                        if (__instance.CurrentRecipe != null)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.CurrentRecipe.itemValueType);
                            if (itemClass != null)
                            {
                                int quality = YourEndGlobalSettings.ModQualityValue(itemClass);
                                if (quality >= 1)
                                {
                                    text = "QualitySprite_" + quality.ToString();
                                }
                            }
                        }
                        value = text;
                        __result = true;
                    }
                    // The text is the bare mod quality number, and is empty below 1, when the
                    // class does not resolve, or with no recipe.
                    if (bindingName == "modqualitytext")
                    {
                        text = "";
                        if (__instance.CurrentRecipe != null)
                        {
                            ItemClass itemClass = ItemClass.GetForId(__instance.CurrentRecipe.itemValueType);
                            if (itemClass != null)
                            {
                                int quality = YourEndGlobalSettings.ModQualityValue(itemClass);
                                if (quality >= 1)
                                {
                                    text = quality.ToString();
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
}
