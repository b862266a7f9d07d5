using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static IxvaVan.YourEndGlobalSettings;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_ItemInfoWindow))]
    internal class AddBinding_ItemInfoWindow
    {
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        private static void Postfix(XUiC_ItemInfoWindow __instance, ref bool __result, ref string value, ref string bindingName, ref ItemClass ___itemClass, ref ItemStack ___itemStack, ref CachedStringFormatterInt ___durabilitytextFormatter, ref ItemDisplayEntry ___itemDisplayEntry)
        {
            string empty = string.Empty;
            switch (bindingName)
            {
                case "newitemdescription":
                    value = ShowItemInfoDescription(___itemClass);
                    __result = true;
                    return;
                case "hasmodcosmeticslot":
                    value = YE_StatsBool_Visible.HasViewItemCosmeticMods(___itemStack).ToString();
                    __result = true;
                    return;
                case "hasshapebackground":
                    empty = "false";
                    if (___itemClass != null)
                    {
                        string itemName = ___itemClass.GetItemName();
                        string textureBackground = YE_ItemOthersReturn.GetTextureBackground(itemName, "Center");
                        if (!string.IsNullOrEmpty(textureBackground))
                        {
                            empty = "true";
                        }
                    }
                    value = empty;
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
                case "newshowonlydescription":
                    value = ((!XUiM_ItemStack.HasItemStats(___itemStack) && ___itemClass != null && !YE_Stats_Property.HasStats(___itemClass)) ? "true" : "false");
                    __result = true;
                    return;
                case "containerSizeName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasContainerSize(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowContainerSize(___itemClass)))
                    {
                        empty = string.Format("{0}: {1}", Localization.Get("xuiContainerSizeName"), YE_TextForDescriptions.ShowContainerSize(___itemClass));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "tooltiponlyrepair":
                    if (___itemClass != null && YE_StatsBool_Visible.HasRepairTools(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowRepairTools(___itemClass)))
                    {
                        empty = Localization.Get(YE_TextForDescriptions.ShowRepairTools(___itemClass));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "onlycontainersize":
                    if (___itemClass != null && YE_StatsBool_Visible.HasContainerSize(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowContainerSize(___itemClass)))
                    {
                        empty = YE_TextForDescriptions.ShowContainerSize(___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "onlyGroupTypeName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue)))
                    {
                        empty = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "isFoundIn":
                    if (YE_StatsBool_Visible.HasIsFoundIn(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowIsFoundIn(___itemClass)))
                    {
                        empty = YE_TextForDescriptions.ShowIsFoundIn(___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "itemcount":
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        if (___itemStack.itemValue.ItemClass.Stacknumber == 1 || ___itemStack.itemValue.HasQuality || ___itemStack.itemValue.HasModSlots || ___itemStack.itemValue.IsMod || ___itemStack.itemValue.MaxUseTimes > 0)
                        {
                            empty = string.Empty;
                        }
                        else
                        {
                            empty = ___durabilitytextFormatter.Format(___itemStack.count);
                        }
                    }
                    value = empty;
                    __result = true;
                    return;
                case "hasmodpos":
                    value = YE_SizeableItemInfoWindow.HasModsPos(__instance, ___itemClass, ___itemStack).ToString();
                    __result = true;
                    return;
                case "isAllAmmoName":
                    if (___itemClass != null)
                    {
                        empty = ShowAllAmmoName(___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "fuelValueName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasFuelValue(___itemClass, ___itemStack))
                    {
                        empty = string.Format("{0}: {1}", Localization.Get("xuiFuelValue"), YE_TextForDescriptions.ShowFuelValue(___itemClass, ___itemStack));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "qualitysprite":
                    if (___itemStack != null && ___itemStack.itemValue.Quality > 0)
                    {
                        empty = "QualitySprite_" + ___itemStack.itemValue.Quality;
                    }
                    value = empty;
                    __result = true;
                    return;
                case "hasrepairName":
                    empty = "false";
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        empty = YE_StatsBool_Visible.HasRepairTools(___itemClass).ToString();
                    }
                    value = empty;
                    __result = true;
                    return;
                case "onlyfuelValue":
                    if (___itemClass != null && YE_StatsBool_Visible.HasFuelValue(___itemClass, ___itemStack))
                    {
                        empty = YE_TextForDescriptions.ShowFuelValue(___itemClass, ___itemStack);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "itemTypeName":
                    if (___itemClass != null)
                    {
                        string itemType = YourEndGlobalSettings.GetItemType(___itemClass);
                        if (!string.IsNullOrEmpty(itemType))
                        {
                            empty = string.Format("{0}: {1}", Localization.Get("xuiItemType"), itemType);
                        }
                    }
                    value = empty;
                    __result = true;
                    return;
                case "materialName":
                    if (___itemStack != null && !___itemStack.IsEmpty() && ___itemStack.itemValue != null)
                    {
                        string text2 = YourEndGlobalSettings.ShowMaterial(___itemClass);
                        if (!string.IsNullOrEmpty(text2))
                        {
                            empty = string.Format("{0}: {1}", Localization.Get("xuiMaterialName"), Localization.Get(text2));
                        }
                    }
                    value = empty;
                    __result = true;
                    return;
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
                        empty = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowMaterial(___itemClass));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "unlockedByName":
                    if (___itemClass != null)
                    {
                        empty = YourEndGlobalSettings.GetUnlockedByName(___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "modqualitytext":
                    {
                        empty = "";
                        if (___itemClass == null)
                        {
                            value = empty;
                            __result = true;
                            return;
                        }
                        int num = YourEndGlobalSettings.ModQualityValue(___itemClass);
                        if (num >= 1)
                        {
                            empty = num.ToString();
                        }
                        value = empty;
                        __result = true;
                        return;
                    }
                case "repairName":
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        string text3 = YourEndGlobalSettings.ShowRepairTools(___itemClass);
                        if (!string.IsNullOrEmpty(text3))
                        {
                            empty = string.Format("{0}: {1}", Localization.Get("xuiRepairName"), Localization.Get(text3));
                        }
                    }
                    value = empty;
                    __result = true;
                    return;
                case "groupsName":
                    if (___itemClass != null)
                    {
                        empty = YourEndGlobalSettings.GetGroupName(__instance, ___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "typeName":
                    if (___itemStack != null && !___itemStack.IsEmpty())
                    {
                        string text4 = YourEndGlobalSettings.ShowItemType(___itemClass, ___itemStack.itemValue);
                        if (!string.IsNullOrEmpty(text4))
                        {
                            empty = string.Format("{0}: {1}", Localization.Get("xuiTypeName"), text4);
                        }
                    }
                    value = empty;
                    __result = true;
                    return;
                case "ammoName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasAmmo(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack)))
                    {
                        empty = string.Format("{0}: {1}", Localization.Get("xuiAmmoName"), YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "onlyType":
                    if (___itemClass != null && YE_StatsBool_Visible.HasPropertyItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowPropertyItemType(___itemClass)))
                    {
                        empty = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowPropertyItemType(___itemClass));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "groupsIcon":
                    value = YourEndGlobalSettings.GetGroupIcon(__instance, ___itemClass);
                    __result = true;
                    return;
                case "itemunlock":
                    empty = "false";
                    if (___itemClass != null && ___itemClass.Unlocks != "" && XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, ___itemStack.itemValue.ItemClass, ___itemStack.itemValue))
                    {
                        empty = "true";
                    }
                    value = empty;
                    __result = true;
                    return;
                case "itemlock":
                    empty = "false";
                    if (___itemClass != null && ___itemClass.Unlocks != "" && !XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, ___itemStack.itemValue.ItemClass, ___itemStack.itemValue))
                    {
                        empty = "true";
                    }
                    value = empty;
                    __result = true;
                    return;
                case "onlyrepair":
                    if (___itemClass != null && YE_StatsBool_Visible.HasRepairTools(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowRepairTools(___itemClass)))
                    {
                        empty = YE_TextForDescriptions.LimitCharacter(__instance, Localization.Get(YE_TextForDescriptions.ShowRepairTools(___itemClass)));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "onlyammo":
                    if (___itemClass != null && YE_StatsBool_Visible.HasAmmo(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack)))
                    {
                        empty = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack));
                    }
                    value = empty;
                    __result = true;
                    return;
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
                case "craftingAreaName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasCrafted(___itemStack) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowCraftingArea(___itemStack)))
                    {
                        empty = string.Format("{0}: {1}", Localization.Get("xuiAreaName"), YE_TextForDescriptions.ShowCraftingArea(___itemStack));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "modqualitysprite":
                    {
                        empty = "ui_sprite_empty";
                        if (___itemClass == null)
                        {
                            value = empty;
                            __result = true;
                            return;
                        }
                        int num2 = YourEndGlobalSettings.ModQualityValue(___itemClass);
                        if (num2 >= 1)
                        {
                            empty = "QualitySprite_" + num2;
                        }
                        value = empty;
                        __result = true;
                        return;
                    }
                case "hasqualitysprite":
                    empty = "false";
                    if (___itemClass != null && !___itemStack.IsEmpty())
                    {
                        if (___itemClass.ShowQualityBar)
                        {
                            empty = "true";
                        }
                        if (YourEndGlobalSettings.ModQualityValue(___itemClass) >= 1)
                        {
                            empty = "true";
                        }
                    }
                    value = empty;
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
                        empty = YE_TextForDescriptions.LimitCharacter(__instance, YE_TextForDescriptions.ShowCraftingArea(___itemStack));
                    }
                    value = empty;
                    __result = true;
                    return;
                case "modqualitycolor":
                    empty = "0,0,0,0";
                    if (___itemClass != null)
                    {
                        empty = YourEndGlobalSettings.ModQualityProperties(___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "hasmaterialName":
                    empty = "false";
                    if (___itemStack != null && !___itemStack.IsEmpty() && ___itemStack.itemValue != null)
                    {
                        empty = YE_StatsBool_Visible.HasMaterial(__instance, ___itemClass).ToString();
                    }
                    value = empty;
                    __result = true;
                    return;
                case "hasitemTypeName":
                    value = YE_StatsBool_Visible.HasPropertyItemType(___itemClass).ToString();
                    __result = true;
                    return;
                case "tooltiponlyammo":
                    if (___itemClass != null && YE_StatsBool_Visible.HasAmmo(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack)))
                    {
                        empty = YE_TextForDescriptions.ShowItemAmmo(___itemClass, ___itemStack);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "tooltiponlyType":
                    if (___itemClass != null && YE_StatsBool_Visible.HasPropertyItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowPropertyItemType(___itemClass)))
                    {
                        empty = YE_TextForDescriptions.ShowPropertyItemType(___itemClass);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "modcosmeticslot":
                    value = YourEndGlobalSettings.GetItemCosmeticMods(__instance, ___itemStack);
                    __result = true;
                    return;
                case "hasmods":
                    value = YE_StatsBool_Visible.HasMods(___itemClass, ___itemStack).ToString();
                    __result = true;
                    return;
                case "shapebackground":
                    empty = "ui_sprite_empty";
                    if (___itemClass != null)
                    {
                        string itemName2 = ___itemClass.GetItemName();
                        string textureBackground2 = YE_ItemOthersReturn.GetTextureBackground(itemName2, "Center");
                        if (!string.IsNullOrEmpty(textureBackground2))
                        {
                            empty = textureBackground2;
                        }
                    }
                    value = empty;
                    __result = true;
                    return;
                case "hascraftingAreaName":
                    value = YE_StatsBool_Visible.HasCrafted(___itemStack).ToString();
                    __result = true;
                    return;
                case "tooltiponlymaterial":
                    if (___itemClass != null && YE_StatsBool_Visible.HasMaterial(__instance, ___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowMaterial(___itemClass)))
                    {
                        empty = YE_TextForDescriptions.ShowMaterial(___itemClass);
                    }
                    value = empty;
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
                        empty = YE_TextForDescriptions.ShowCraftingArea(___itemStack);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "tooltiponlyGroupTypeName":
                    if (___itemClass != null && YE_StatsBool_Visible.HasItemType(___itemClass) && !string.IsNullOrEmpty(YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue)))
                    {
                        empty = YE_TextForDescriptions.ShowItemType(___itemClass, ___itemStack.itemValue);
                    }
                    value = empty;
                    __result = true;
                    return;
                case "descriptiontextheight":
                    {
                        int num3 = YE_SizeableItemInfoWindow.ShowDescriptionHeight(__instance, ___itemStack, ___itemClass, ___itemDisplayEntry) - 10;
                        if (num3 < 0)
                        {
                            num3 = 0;
                        }
                        value = num3.ToString();
                        __result = true;
                        return;
                    }
                case "newshowstatanddescription":
                    value = (!(!XUiM_ItemStack.HasItemStats(___itemStack) && (___itemStack == null || ___itemStack.IsEmpty() || ___itemStack.itemValue == null || !YE_Stats_Property.HasStats(___itemClass))) ? "true" : "false");
                    __result = true;
                    return;
            }
            if (bindingName.StartsWith("itemstat") && !bindingName.Contains("icon") && !bindingName.Contains("title") && !bindingName.Contains("-") && bindingName.Length > 8 && bindingName.Length < 11)
            {
                if (___itemClass != null)
                {
                    int index = int.Parse(bindingName.Replace("itemstat", "")) - 1;
                    empty = YE_Method_ReplaceStatColor.StatColor(__instance, YourEndGlobalSettings.GetStatValue(__instance, ___itemDisplayEntry, ___itemStack, index));
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("itemstattitle") && !bindingName.Contains("-"))
            {
                if (___itemClass != null)
                {
                    int num4 = int.Parse(bindingName.Replace("itemstattitle", "")) - 1;
                    empty = YourEndGlobalSettings.GetStatTitle(__instance, ___itemDisplayEntry, num4);
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("itemstaticon") && !bindingName.Contains("name") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 12 && bindingName.Length < 15)
            {
                if (___itemClass != null)
                {
                    int num5 = int.Parse(bindingName.Replace("itemstaticon", "")) - 1;
                    empty = YourEndGlobalSettings.GetStatIcon(___itemDisplayEntry, num5);
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("itemstaticonname") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 16 && bindingName.Length < 19)
            {
                if (___itemClass != null)
                {
                    int num6 = int.Parse(bindingName.Replace("itemstaticonname", "")) - 1;
                    empty = YourEndGlobalSettings.GetStatName(___itemDisplayEntry, num6);
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("hasitemstat") && !bindingName.Contains("-") && bindingName.Length > 11 && bindingName.Length < 14)
            {
                empty = "false";
                if (___itemClass != null)
                {
                    int num7 = int.Parse(bindingName.Replace("hasitemstat", "")) - 1;
                    if (YourEndGlobalSettings.StatsCount(___itemDisplayEntry) > num7)
                    {
                        empty = "true";
                    }
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("xstattitle") && bindingName.Contains("-"))
            {
                empty = string.Empty;
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats = YE_Stats_Property.MoreDisplayStats;
                    int num8 = int.Parse(bindingName.Replace("xstattitle-", "")) - 1;
                    if (!string.IsNullOrEmpty(YE_Stats_Property.GetStatTextTitle(moreDisplayStats, num8)))
                    {
                        empty = YE_Stats_Property.GetStatTextTitle(moreDisplayStats, num8);
                    }
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("xstatvalue") && bindingName.Contains("-"))
            {
                empty = string.Empty;
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats2 = YE_Stats_Property.MoreDisplayStats;
                    int num9 = int.Parse(bindingName.Replace("xstatvalue-", "")) - 1;
                    if (!string.IsNullOrEmpty(YE_Stats_Property.GetStatTextValue(moreDisplayStats2, num9)))
                    {
                        empty = YE_Stats_Property.GetStatTextValue(moreDisplayStats2, num9);
                    }
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("xstaticon") && bindingName.Contains("-"))
            {
                empty = string.Empty;
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats3 = YE_Stats_Property.MoreDisplayStats;
                    int num10 = int.Parse(bindingName.Replace("xstaticon-", "")) - 1;
                    empty = YE_Stats_Property.GetStatTextIcon(moreDisplayStats3, num10);
                }
                value = empty;
                __result = true;
            }
            else if (bindingName.StartsWith("hasxstat") && bindingName.Contains("-"))
            {
                empty = "false";
                if (___itemClass != null)
                {
                    YE_Stats_Property.SetMoreStats_Text(___itemClass);
                    List<YE_Stats_Property.DisplayStatsText> moreDisplayStats4 = YE_Stats_Property.MoreDisplayStats;
                    int num11 = int.Parse(bindingName.Replace("hasxstat-", "")) - 1;
                    if (YE_Stats_Property.GetStatTextCount(moreDisplayStats4) > num11)
                    {
                        empty = "true";
                    }
                }
                value = empty;
                __result = true;
            }
        }
    }
}
