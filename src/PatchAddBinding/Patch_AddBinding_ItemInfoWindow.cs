/*
 * Extends the item info window's UI bindings with extra names, serving item descriptions, stat
 * rows, mod slots, quality sprites, layout heights and labeled properties. A Harmony postfix runs
 * after the game's own GetBindingValue and switches on the binding name, filling the window's
 * private item class, item stack, count formatter and display entry fields through Harmony field
 * injection. Each name it recognizes overwrites `value` and sets `__result` to true. Indexed stat
 * names such as "itemstat3" or "xstattitle-2" fall through to a prefix chain that parses the
 * trailing number into a zero-based index. Names matched by nothing keep the original method's
 * output unchanged.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static IxvaVan.YourEndGlobalSettings;

namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// The class-level attribute fixes the target type, and the method-level attribute picks its
    /// GetBindingValue method by name, so renaming that game method silently unhooks every binding
    /// here.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_ItemInfoWindow))]
    internal class AddBinding_ItemInfoWindow
    {
        /// <summary>
        /// Parameters starting with three underscores are Harmony field injections: ___itemClass,
        /// ___itemStack, ___durabilitytextFormatter and ___itemDisplayEntry bind to the window's
        /// private fields of those names, so they must match the game's field names exactly. As a
        /// postfix, this overwrites whatever the original produced for the names it handles.
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        private static void Postfix(XUiC_ItemInfoWindow __instance, ref bool __result, ref string value, ref string bindingName, ref ItemClass ___itemClass, ref ItemStack ___itemStack, ref CachedStringFormatterInt ___durabilitytextFormatter, ref ItemDisplayEntry ___itemDisplayEntry)
        {
            // Empty string is the shared fallback; most text cases leave it untouched when their
            // guard fails, so the UI shows nothing rather than stale text.
            string toReturn = string.Empty;
            // Text properties follow three patterns: "…Name" cases prefix a localized label
            // ("Label: value"), "only…" cases pass the raw text through LimitCharacter with the
            // window, and "tooltiponly…" cases return the raw text unchanged. Flag cases return
            // either literal "true"/"false" or bool.ToString(), which yields "True"/"False".
            switch (bindingName)
            {
                // ShowItemInfoDescription, ShowTooltipItemInfoDescription and ShowAllAmmoName are
                // unqualified because the static import of YourEndGlobalSettings brings them into
                // scope.
                case "newitemdescription":
                    value = ShowItemInfoDescription(___itemClass);
                    __result = true;
                    return;
                case "hasmodcosmeticslot":
                    value = YE_StatsBool_Visible.HasViewItemCosmeticMods(___itemStack).ToString();
                    __result = true;
                    return;
                // Shares its texture lookup with "shapebackground": this case only reports whether
                // the "Center" background name is non-empty, while the other returns that name, so
                // both must keep the same lookup key to agree.
                case "hasshapebackground":
                    toReturn = "false";
                    if (___itemClass != null)
                    {
                        string itemName = ___itemClass.GetItemName();
                        string textureBackground = YE_ItemOthersReturn.GetTextureBackground(itemName, "Center");
                        if (!string.IsNullOrEmpty(textureBackground))
                        {
                            toReturn = "true";
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "tooltipitemdescription":
                    value = ShowTooltipItemInfoDescription(___itemClass);
                    __result = true;
                    return;
                case "hasmodcosmeticslotview":
                    value = YE_StatsBool_Visible.HasItemCosmeticMods(___itemStack).ToString();
                    __result = true;
                    return;
                // True only when the stack carries no item stats, an item class exists and
                // YE_Stats_Property reports no stats for it, so the window can switch to a
                // description-only layout.
                case "newshowonlydescription":
                    value = ((!XUiM_ItemStack.HasItemStats(___itemStack) && ___itemClass != null && !YE_Stats_Property.HasStats(___itemClass)) ? "true" : "false");
                    __result = true;
                    return;
                // ShowContainerSize is called once in the guard and again for the text, so an
                // empty result suppresses the whole "Label: value" line instead of leaving a
                // dangling label.
                case "containerSizeName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasContainerSize(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowContainerSize(___itemClass)))
                    {
                        toReturn = string.Format("{0}: {1}", Localization.Get("xuiContainerSizeName"), YE_TextForDescriptions.ShowContainerSize(___itemClass));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // The repair tool text is treated as a localization key here, unlike "onlyrepair",
                // which also trims it with LimitCharacter.
                case "tooltiponlyrepair":
                    if (___itemClass != null && YE_StatsBool_Visible.HasRepairTools(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowRepairTools(___itemClass)))
                    {
                        toReturn = Localization.Get(YE_TextForDescriptions.ShowRepairTools(___itemClass));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "onlycontainersize":
                    if (___itemClass != null && YE_StatsBool_Visible.HasContainerSize(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowContainerSize(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.ShowContainerSize(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Item type text depends on the stack's item value as well as the class, so the
                // same class can show different text for different stacks.
                case "onlyGroupTypeName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue)))
                    {
                        toReturn = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "isFoundIn":
                    if (YE_StatsBool_Visible.HasIsFoundIn(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowIsFoundIn(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.ShowIsFoundIn(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // A null or empty stack leaves the count blank.
                case "itemcount":
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        // Counts are hidden for anything that cannot be a plain stack: a stack
                        // size of 1, quality, mod slots, mod items or limited use counts. Only
                        // ordinary stackable items, for example 37 nails, show "37".
                        if (___itemStack.itemValue.ItemClass.Stacknumber == 1 || ___itemStack.itemValue.HasQuality || ___itemStack.itemValue.HasModSlots || ___itemStack.itemValue.IsMod || ___itemStack.itemValue.MaxUseTimes > 0)
                        {
                            toReturn = string.Empty;
                        }
                        else
                        {
                            // The injected durability formatter is reused to turn the integer
                            // count into text.
                            toReturn = ___durabilitytextFormatter.Format(___itemStack.count);
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "hasmodpos":
                    value = YE_SizeableItemInfoWindow.HasModsPos(__instance, ___itemClass, ___itemStack).ToString();
                    __result = true;
                    return;
                case "isAllAmmoName":
                    if (___itemClass != null)
                    {
                        toReturn = ShowAllAmmoName(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // No emptiness check on ShowFuelValue here, unlike the container and repair cases;
                // the HasFuelValue guard alone decides whether the label appears.
                case "fuelValueName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasFuelValue(___itemClass, ___itemStack))
                    {
                        toReturn = string.Format("{0}: {1}", Localization.Get("xuiFuelValue"), YE_TextForDescriptions.ShowFuelValue(___itemClass, ___itemStack));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // The sprite name is built from the quality level, for example quality 3 gives
                // "QualitySprite_3"; quality 0 or a null stack leaves it empty.
                case "qualitysprite":
                    if (___itemStack != null && ___itemStack.itemValue.Quality > 0)
                    {
                        toReturn = "QualitySprite_" + ___itemStack.itemValue.Quality;
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Defaults to literal "false", but a non-empty stack yields bool.ToString(), so
                // callers see "True" or "False" in that branch.
                case "hasrepairName":
                    toReturn = "false";
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        toReturn = YE_StatsBool_Visible.HasRepairTools(___itemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "onlyfuelValue":
                    if (___itemClass != null && YE_StatsBool_Visible.HasFuelValue(___itemClass, ___itemStack))
                    {
                        toReturn = YE_TextForDescriptions.ShowFuelValue(___itemClass, ___itemStack);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // The type line appears only when GetItemType returns text; the returned type is
                // not localized here, whereas "materialName" and "repairName" localize their
                // values.
                case "itemTypeName":
                    if (___itemClass != null)
                    {
                        string itemType = YourEndGlobalSettings.GetItemType(___itemClass);
                        if (!string.IsNullOrEmpty(itemType))
                        {
                            toReturn = string.Format("{0}: {1}", Localization.Get("xuiItemType"), itemType);
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // The guard checks the stack, but the material lookup itself is done on the item
                // class and its result is used as a localization key.
                case "materialName":
                    if (___itemStack != null && !___itemStack.IsEmpty() && ___itemStack.itemValue != null)
                    {
                        string material = YourEndGlobalSettings.ShowMaterial(___itemClass);
                        if (!string.IsNullOrEmpty(material))
                        {
                            toReturn = string.Format("{0}: {1}", Localization.Get("xuiMaterialName"), Localization.Get(material));
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // The height computed by YE_SizeableItemInfoWindow is exposed as a number string;
                // "descriptiontextheight" derives from the same call.
                case "descriptionheight":
                    value = YE_SizeableItemInfoWindow.ShowDescriptionHeight(__instance, ___itemStack, ___itemClass, ___itemDisplayEntry).ToString();
                    __result = true;
                    return;
                case "hasmodheight":
                    value = YE_SizeableItemInfoWindow.ShowModHeight(__instance, ___itemClass, ___itemStack).ToString();
                    __result = true;
                    return;
                case "onlymaterial":
                    if (___itemClass != null && YE_StatsBool_Visible.HasMaterial(__instance, ___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowMaterial(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowMaterial(___itemClass));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "unlockedByName":
                    if (___itemClass != null)
                    {
                        toReturn = YourEndGlobalSettings.GetUnlockedByName(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Braces give this case its own scope so it and "modqualitysprite" can both
                // declare a local modQuality. Values below 1 count as no mod quality and give an
                // empty string.
                case "modqualitytext":
                    {
                        toReturn = "";
                        if (___itemClass == null)
                        {
                            value = toReturn;
                            __result = true;
                            return;
                        }
                        int modQuality = YourEndGlobalSettings.ModQualityValue(___itemClass);
                        if (modQuality >= 1)
                        {
                            toReturn = modQuality.ToString();
                        }
                        value = toReturn;
                        __result = true;
                        return;
                    }
                // Shares its repair lookup with "hasrepairName", but returns a "Label: tool" line
                // with the tool name localized.
                case "repairName":
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        string repairTool = YourEndGlobalSettings.ShowRepairTools(___itemClass);
                        if (!string.IsNullOrEmpty(repairTool))
                        {
                            toReturn = string.Format("{0}: {1}", Localization.Get("xuiRepairName"), Localization.Get(repairTool));
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "groupsName":
                    if (___itemClass != null)
                    {
                        toReturn = YourEndGlobalSettings.GetGroupName(__instance, ___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "typeName":
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        string typeName = YourEndGlobalSettings.ShowItemType(___itemClass, ___itemStack.itemValue);
                        if (!string.IsNullOrEmpty(typeName))
                        {
                            toReturn = string.Format("{0}: {1}", Localization.Get("xuiTypeName"), typeName);
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "ammoName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasAmmo(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack)))
                    {
                        toReturn = string.Format("{0}: {1}", Localization.Get("xuiAmmoName"), YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "onlyType":
                    if (___itemClass != null && YE_StatsBool_Visible.HasPropertyItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowPropertyItemType(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowPropertyItemType(___itemClass));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Called without an item class check, so GetGroupIcon receives whatever the window
                // holds, null included.
                case "groupsIcon":
                    value = YourEndGlobalSettings.GetGroupIcon(__instance, ___itemClass);
                    __result = true;
                    return;
                // "itemunlock" and "itemlock" are complements for items whose Unlocks property is
                // non-empty: CheckKnown against the local player decides which one reads "true".
                // An empty Unlocks string makes both "false".
                case "itemunlock":
                    toReturn = "false";
                    if (___itemClass != null && ___itemClass.Unlocks != "" && XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, ___itemStack.itemValue.ItemClass, ___itemStack.itemValue))
                    {
                        toReturn = "true";
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "itemlock":
                    toReturn = "false";
                    if (___itemClass != null && ___itemClass.Unlocks != "" && !XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, ___itemStack.itemValue.ItemClass, ___itemStack.itemValue))
                    {
                        toReturn = "true";
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Localizes the repair tool key first and then limits its length, so the limit
                // applies to the translated text.
                case "onlyrepair":
                    if (___itemClass != null && YE_StatsBool_Visible.HasRepairTools(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowRepairTools(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.LimitCharacter(__instance, Localization.Get(YE_TextForDescriptions.ShowRepairTools(___itemClass)));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "onlyammo":
                    if (___itemClass != null && YE_StatsBool_Visible.HasAmmo(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack)))
                    {
                        toReturn = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Binding names are one-based while GetItemMods takes a zero-based slot, so
                // "modslot1" through "modslot8" map to slots 0 through 7; "hasmodslot1" to
                // "hasmodslot8" follow the same mapping.
                case "modslot1":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 0);
                    __result = true;
                    return;
                case "modslot2":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 1);
                    __result = true;
                    return;
                case "modslot3":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 2);
                    __result = true;
                    return;
                case "modslot4":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 3);
                    __result = true;
                    return;
                case "modslot5":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 4);
                    __result = true;
                    return;
                case "modslot6":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 5);
                    __result = true;
                    return;
                case "modslot7":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 6);
                    __result = true;
                    return;
                case "modslot8":
                    value = YourEndGlobalSettings.GetItemMods(__instance, ___itemStack, 7);
                    __result = true;
                    return;
                // Crafting area comes from the stack rather than the class, so the item class
                // check only gates the output, and HasCrafted plus non-empty text decide whether
                // it shows.
                case "craftingAreaName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasCrafted(___itemStack) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowCraftingArea(___itemStack)))
                    {
                        toReturn = string.Format("{0}: {1}", Localization.Get("xuiAreaName"), YE_TextForDescriptions.ShowCraftingArea(___itemStack));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Falls back to the "ui_sprite_empty" sprite name rather than an empty string; a
                // mod quality of 4, for example, gives "QualitySprite_4".
                case "modqualitysprite":
                    {
                        toReturn = "ui_sprite_empty";
                        if (___itemClass == null)
                        {
                            value = toReturn;
                            __result = true;
                            return;
                        }
                        int modQuality = YourEndGlobalSettings.ModQualityValue(___itemClass);
                        if (modQuality >= 1)
                        {
                            toReturn = "QualitySprite_" + modQuality;
                        }
                        value = toReturn;
                        __result = true;
                        return;
                    }
                // Either condition alone turns the flag on: a class that shows a quality bar, or a
                // mod quality of 1 or more.
                case "hasqualitysprite":
                    toReturn = "false";
                    if (___itemClass != null && !___itemStack.IsEmpty())
                    {
                        if (___itemClass.ShowQualityBar)
                        {
                            toReturn = "true";
                        }
                        if (YourEndGlobalSettings.ModQualityValue(___itemClass) >= 1)
                        {
                            toReturn = "true";
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "hasfuelValueName":
                    value = YE_StatsBool_Visible.HasFuelValue(___itemClass, ___itemStack).ToString();
                    __result = true;
                    return;
                case "hasgroupTypeName":
                    value = YE_StatsBool_Visible.HasItemType(___itemClass).ToString();
                    __result = true;
                    return;
                case "onlycraftingArea":
                    if (___itemClass != null && YE_StatsBool_Visible.HasCrafted(___itemStack) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowCraftingArea(___itemStack)))
                    {
                        toReturn = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowCraftingArea(___itemStack));
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Fallback color string used when there is no item class; otherwise
                // ModQualityProperties supplies the color.
                case "modqualitycolor":
                    toReturn = "0,0,0,0";
                    if (___itemClass != null)
                    {
                        toReturn = YourEndGlobalSettings.ModQualityProperties(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "hasmaterialName":
                    toReturn = "false";
                    if (___itemStack != null && !___itemStack.IsEmpty() && ___itemStack.itemValue != null)
                    {
                        toReturn = YE_StatsBool_Visible.HasMaterial(__instance, ___itemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "hasitemTypeName":
                    value = YE_StatsBool_Visible.HasPropertyItemType(___itemClass).ToString();
                    __result = true;
                    return;
                case "tooltiponlyammo":
                    if (___itemClass != null && YE_StatsBool_Visible.HasAmmo(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack)))
                    {
                        toReturn = YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "tooltiponlyType":
                    if (___itemClass != null && YE_StatsBool_Visible.HasPropertyItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowPropertyItemType(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.ShowPropertyItemType(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // The cosmetic slot text is fetched without a visibility check;
                // "hasmodcosmeticslot" and "hasmodcosmeticslotview" carry the visibility flags.
                case "modcosmeticslot":
                    value = YourEndGlobalSettings.GetItemCosmeticMods(__instance, ___itemStack);
                    __result = true;
                    return;
                case "hasmods":
                    value = YE_StatsBool_Visible.HasMods(___itemClass, ___itemStack).ToString();
                    __result = true;
                    return;
                // Falls back to the "ui_sprite_empty" sprite so the background widget always has a
                // sprite name, even for items without a "Center" background texture.
                case "shapebackground":
                    toReturn = "ui_sprite_empty";
                    if (___itemClass != null)
                    {
                        string itemName = ___itemClass.GetItemName();
                        string textureBackground = YE_ItemOthersReturn.GetTextureBackground(itemName, "Center");
                        if (!string.IsNullOrEmpty(textureBackground))
                        {
                            toReturn = textureBackground;
                        }
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "hascraftingAreaName":
                    value = YE_StatsBool_Visible.HasCrafted(___itemStack).ToString();
                    __result = true;
                    return;
                case "tooltiponlymaterial":
                    if (___itemClass != null && YE_StatsBool_Visible.HasMaterial(__instance, ___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowMaterial(___itemClass)))
                    {
                        toReturn = YE_TextForDescriptions.ShowMaterial(___itemClass);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "hasammoName":
                    value = YE_StatsBool_Visible.HasAmmo(___itemClass).ToString();
                    __result = true;
                    return;
                case "hasmodslot1":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 0).ToString();
                    __result = true;
                    return;
                case "hasmodslot2":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 1).ToString();
                    __result = true;
                    return;
                case "hasmodslot3":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 2).ToString();
                    __result = true;
                    return;
                case "hasmodslot4":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 3).ToString();
                    __result = true;
                    return;
                case "hasmodslot5":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 4).ToString();
                    __result = true;
                    return;
                case "hasmodslot6":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 5).ToString();
                    __result = true;
                    return;
                case "hasmodslot7":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 6).ToString();
                    __result = true;
                    return;
                case "hasmodslot8":
                    value = YE_StatsBool_Visible.HasItemMods(___itemStack, 7).ToString();
                    __result = true;
                    return;
                case "hascontainerSizeName":
                    value = YE_StatsBool_Visible.HasContainerSize(___itemClass).ToString();
                    __result = true;
                    return;
                case "tooltiponlycraftingArea":
                    if (___itemClass != null && YE_StatsBool_Visible.HasCrafted(___itemStack) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowCraftingArea(___itemStack)))
                    {
                        toReturn = YE_TextForDescriptions.ShowCraftingArea(___itemStack);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                case "tooltiponlyGroupTypeName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue)))
                    {
                        toReturn = YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue);
                    }
                    value = toReturn;
                    __result = true;
                    return;
                // Braces scope the local height so it cannot clash with locals in other cases.
                case "descriptiontextheight":
                    {
                        // The text area is 10 units shorter than the description block and clamped
                        // at zero, so a block height of 150 gives "140" and a height of 6 gives
                        // "0".
                        int descriptionHeight = YE_SizeableItemInfoWindow.ShowDescriptionHeight(__instance, ___itemStack, ___itemClass, ___itemDisplayEntry) - 10;
                        if (descriptionHeight < 0)
                        {
                            descriptionHeight = 0;
                        }
                        value = descriptionHeight.ToString();
                        __result = true;
                        return;
                    }
                // Equivalent to: the stack has item stats, or the stack is non-null, non-empty,
                // has an item value and the class has YE_Stats_Property stats. This is nearly the
                // opposite of "newshowonlydescription", but not exactly, because of the extra
                // stack checks.
                case "newshowstatanddescription":
                    value = (!(!XUiM_ItemStack.HasItemStats(___itemStack) && (___itemStack == null || ___itemStack.IsEmpty() || ___itemStack.itemValue == null || !YE_Stats_Property.HasStats(___itemClass))) ? "true" : "false");
                    __result = true;
                    return;
            }
            // Handles "itemstat" plus one or two characters: the name must be 9 or 10 characters
            // long, for example "itemstat3" or "itemstat12". The icon and title exclusions keep
            // the longer "itemstaticon…" and "itemstattitle…" names out of this branch, which
            // matters because they share the same prefix.
            if (bindingName.StartsWith("itemstat") && !bindingName.Contains("icon") && !bindingName.Contains("title") && !bindingName.Contains("-") && bindingName.Length > 8 && bindingName.Length < 11)
            {
                if (___itemClass != null)
                {
                    // Stripping the prefix leaves a one-based number that must be decimal digits
                    // for int.Parse; "itemstat3" becomes index 2. The stat value is then recolored
                    // by StatColor before display.
                    int index = int.Parse(bindingName.Replace("itemstat", "")) - 1;
                    toReturn = YE_Method_ReplaceStatColor.StatColor(__instance, YourEndGlobalSettings.GetStatValue(__instance, ___itemDisplayEntry, ___itemStack, index));
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("itemstattitle") && !bindingName.Contains("-"))
            {
                if (___itemClass != null)
                {
                    int index = int.Parse(bindingName.Replace("itemstattitle", "")) - 1;
                    toReturn = YourEndGlobalSettings.GetStatTitle(__instance, ___itemDisplayEntry, index);
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("itemstaticon") && !bindingName.Contains("name") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 12 && bindingName.Length < 15)
            {
                if (___itemClass != null)
                {
                    int index = int.Parse(bindingName.Replace("itemstaticon", "")) - 1;
                    toReturn = YourEndGlobalSettings.GetStatIcon(___itemDisplayEntry, index);
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("itemstaticonname") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 16 && bindingName.Length < 19)
            {
                if (___itemClass != null)
                {
                    int index = int.Parse(bindingName.Replace("itemstaticonname", "")) - 1;
                    toReturn = YourEndGlobalSettings.GetStatName(___itemDisplayEntry, index);
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("hasitemstat") && !bindingName.Contains("-") && bindingName.Length > 11 && bindingName.Length < 14)
            {
                toReturn = "false";
                if (___itemClass != null)
                {
                    int index = int.Parse(bindingName.Replace("hasitemstat", "")) - 1;
                    // A one-based slot exists when the display entry holds more stats than its
                    // zero-based index; with 3 stats, "hasitemstat3" (index 2) is "true" and
                    // "hasitemstat4" is "false".
                    if (YourEndGlobalSettings.StatsCount(___itemDisplayEntry) > index)
                    {
                        toReturn = "true";
                    }
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("xstattitle") && bindingName.Contains("-"))
            {
                toReturn = string.Empty;
                if (___itemClass != null)
                {
                    // SetMoreStats_Text fills YE_Stats_Property's static MoreDisplayStats from
                    // this item class, so it must run before the list is read; every x-stat
                    // binding repeats the call rather than relying on an earlier one.
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats = YE_Stats_Property.MoreDisplayStats;
                    // Replace strips the prefix with its dash, leaving the one-based number;
                    // "xstattitle-2" gives index 1.
                    int index = int.Parse(bindingName.Replace("xstattitle-", "")) - 1;
                    if (!string.IsNullOrEmpty(YE_Stats_Property.GetStatTextTitle(moreDisplayStats, index)))
                    {
                        toReturn = YE_Stats_Property.GetStatTextTitle(moreDisplayStats, index);
                    }
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("xstatvalue") && bindingName.Contains("-"))
            {
                toReturn = string.Empty;
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats = YE_Stats_Property.MoreDisplayStats;
                    int index = int.Parse(bindingName.Replace("xstatvalue-", "")) - 1;
                    if (!string.IsNullOrEmpty(YE_Stats_Property.GetStatTextValue(moreDisplayStats, index)))
                    {
                        toReturn = YE_Stats_Property.GetStatTextValue(moreDisplayStats, index);
                    }
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("xstaticon") && bindingName.Contains("-"))
            {
                toReturn = string.Empty;
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats = YE_Stats_Property.MoreDisplayStats;
                    int index = int.Parse(bindingName.Replace("xstaticon-", "")) - 1;
                    toReturn = YE_Stats_Property.GetStatTextIcon(moreDisplayStats, index);
                }
                value = toReturn;
                __result = true;
            }
            else if (bindingName.StartsWith("hasxstat") && bindingName.Contains("-"))
            {
                toReturn = "false";
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats = YE_Stats_Property.MoreDisplayStats;
                    int index = int.Parse(bindingName.Replace("hasxstat-", "")) - 1;
                    // With 2 extra stats, "hasxstat-2" (index 1) is "true" and "hasxstat-3" (index
                    // 2) is "false".
                    if (YE_Stats_Property.GetStatTextCount(moreDisplayStats) > index)
                    {
                        toReturn = "true";
                    }
                }
                value = toReturn;
                __result = true;
            }
        }
    }
}
