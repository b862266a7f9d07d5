/*
 * Supplies values for custom binding names in the assemble window, as a Harmony postfix that runs
 * after the game's own GetBindingValue. Each recognized name overwrites value and sets __result to
 * true, so the UI treats the binding as resolved. Names it does not recognize keep whatever the
 * original produced. Item stat text, icons and titles are picked by a numeric suffix in the name,
 * layout numbers come from YE_SizeableAssembleWindow, visibility flags from YE_StatsBool_Visible
 * and labels from YourEndGlobalSettings. The blocks are separate if statements, not an else-if
 * chain, so only their guards keep one name from matching two blocks.
 */
using HarmonyLib;
using System.Collections.Generic;
using IxvaVan.ModConditions;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_AssembleWindow))]
    class AddBinding_AssembleWindow
    {
        /// <summary>
        /// ___itemDisplayEntry is the window's private itemDisplayEntry field, injected by Harmony
        /// through the triple-underscore naming; it is handed to the stat helpers together with the
        /// window.
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        public static void Postfix(XUiC_AssembleWindow __instance, ref bool __result, ref string value, ref string bindingName, ref ItemDisplayEntry ___itemDisplayEntry)
        {
            // A null name matches nothing here, so the original result is kept.
            if (bindingName != null)
            {
                // Empty string is the fallback for text bindings when no item is shown; the flag
                // bindings below replace it with "false" before use.
                string toReturn = string.Empty;
                // Computed once and reused by every block; it calls ItemStack.IsEmpty() directly,
                // so ItemStack is expected to be set whenever this postfix runs.
                bool hasItem = !__instance.ItemStack.IsEmpty();
                // Matches itemstat plus one or two characters: "itemstat" is 8 long, so the name
                // must be 9 or 10 long. The icon, title and hyphen exclusions keep itemstaticon…,
                // itemstattitle… and hyphenated names out, e.g. "itemstat1" passes while
                // "itemstattitle1" fails on both title and length.
                if (bindingName.StartsWith("itemstat") && !bindingName.Contains("icon") && !bindingName.Contains("title") && !bindingName.Contains("-") && bindingName.Length > 8 && bindingName.Length < 11)
                {
                    if (hasItem)
                    {
                        // The suffix is one-based in the name and zero-based here: "itemstat3"
                        // gives index 2. int.Parse needs the remaining suffix to be digits only.
                        int index = int.Parse(bindingName.Replace("itemstat", "")) - 1;
                        // The stat value from GetStatValue goes through StatColor, which also gets
                        // the window, before it is bound.
                        toReturn = YE_Method_ReplaceStatColor.StatColor(__instance, YourEndGlobalSettings.GetStatValue(__instance, ___itemDisplayEntry, index));
                    }
                    // Assigned even with no item, so an empty slot binds a blank value instead of
                    // keeping the original result.
                    value = toReturn;
                    __result = true;
                }

                // No length limit here: "itemstattitle" is 13 long and any numeric suffix is
                // accepted, e.g. "itemstattitle12" gives index 11.
                if (bindingName.StartsWith("itemstattitle") && !bindingName.Contains("-"))
                {
                    if (hasItem)
                    {
                        int index = int.Parse(bindingName.Replace("itemstattitle", "")) - 1;
                        toReturn = YourEndGlobalSettings.GetStatTitle(__instance, ___itemDisplayEntry, index);
                    }
                    value = toReturn;
                    __result = true;
                }

                // "itemstaticon" is 12 long, so one or two suffix characters pass (length 13 or
                // 14); excluding "name" hands itemstaticonname… names to the next block even
                // though they also start with itemstaticon.
                if (bindingName.StartsWith("itemstaticon") && !bindingName.Contains("name") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 12 && bindingName.Length < 15)
                {
                    if (hasItem)
                    {
                        int index = int.Parse(bindingName.Replace("itemstaticon", "")) - 1;
                        toReturn = YourEndGlobalSettings.GetStatIcon(___itemDisplayEntry, index);
                    }
                    value = toReturn;
                    __result = true;
                }

                // "itemstaticonname" is 16 long, so the name must be 17 or 18 characters, e.g.
                // "itemstaticonname2" gives index 1.
                if (bindingName.StartsWith("itemstaticonname") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 16 && bindingName.Length < 19)
                {
                    if (hasItem)
                    {
                        int index = int.Parse(bindingName.Replace("itemstaticonname", "")) - 1;
                        toReturn = YourEndGlobalSettings.GetStatName(___itemDisplayEntry, index);
                    }
                    value = toReturn;
                    __result = true;
                }

                // Flags whether a stat row exists: with StatsCount 3, "hasitemstat3" (index 2)
                // gives "true" and "hasitemstat4" (index 3) stays "false"; "hasitemstat" is 11
                // long, so one or two suffix characters are accepted.
                if (bindingName.StartsWith("hasitemstat") && !bindingName.Contains("-") && bindingName.Length > 11 && bindingName.Length < 14)
                {
                    toReturn = "false";
                    if (hasItem)
                    {
                        int index = int.Parse(bindingName.Replace("hasitemstat", "")) - 1;
                        if (YourEndGlobalSettings.StatsCount(___itemDisplayEntry) > index)
                        {
                            toReturn = "true";
                        }
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "backgroundheight")
                {
                    if (hasItem)
                    {
                        // The computed description height is bound in string form; with no item
                        // the binding is empty.
                        toReturn = YE_SizeableAssembleWindow.ShowDescriptionHeight(__instance, __instance.ItemStack, ___itemDisplayEntry).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "cornerpos")
                {
                    if (hasItem)
                    {
                        // Negative offset four units less than the description height, e.g. a
                        // height of 300 gives "-296"; the interpolated string has no format items,
                        // so string.Format returns it as is.
                        toReturn = string.Format($"-{YE_SizeableAssembleWindow.ShowDescriptionHeight(__instance, __instance.ItemStack, ___itemDisplayEntry) - 4}");
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "hasstatspos")
                {
                    if (hasItem)
                    {
                        toReturn = YE_SizeableAssembleWindow.ShowStatsPos(__instance, __instance.ItemStack, ___itemDisplayEntry);
                    }
                    value = toReturn;
                    __result = true;
                }

                // These flag blocks start from lowercase "false", while bool.ToString() yields
                // "True" or "False", so the capitalization of the bound value depends on which
                // path ran.
                if (bindingName == "hasmaterialName")
                {
                    toReturn = "false";
                    if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty() && __instance.ItemStack.itemValue != null)
                    {
                        // HasMaterial receives both the window and the item's class.
                        toReturn = YE_StatsBool_Visible.HasMaterial(__instance, __instance.ItemStack.itemValue.ItemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "hasrepairName")
                {
                    toReturn = "false";
                    if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty())
                    {
                        toReturn = YE_StatsBool_Visible.HasRepairTools(__instance.ItemStack.itemValue.ItemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "hascraftingAreaName")
                {
                    toReturn = "false";
                    if (hasItem)
                    {
                        // Unlike the other flags, HasCrafted receives the whole ItemStack rather
                        // than its ItemClass.
                        toReturn = YE_StatsBool_Visible.HasCrafted(__instance.ItemStack).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                // hasammoName, hasgroupTypeName and hasitemTypeName each ask a
                // YE_StatsBool_Visible helper about the item's class and stay "false" for an empty
                // slot.
                if (bindingName == "hasammoName")
                {
                    toReturn = "false";
                    if (hasItem)
                    {
                        toReturn = YE_StatsBool_Visible.HasAmmo(__instance.ItemStack.itemValue.ItemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "hasgroupTypeName")
                {
                    toReturn = "false";
                    if (hasItem)
                    {
                        toReturn = YE_StatsBool_Visible.HasItemType(__instance.ItemStack.itemValue.ItemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                if (bindingName == "hasitemTypeName")
                {
                    toReturn = "false";
                    if (hasItem)
                    {
                        toReturn = YE_StatsBool_Visible.HasPropertyItemType(__instance.ItemStack.itemValue.ItemClass).ToString();
                    }
                    value = toReturn;
                    __result = true;
                }

                // Shows the item's always-shown material, localized and cut to the window's
                // stat_max_char attribute, which defaults to 20.
                if (bindingName == "onlymaterial")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty() && __instance.ItemStack.itemValue != null)
                        {
                            string onlyMaterial = YourEndGlobalSettings.ShowAlwaysMaterial(__instance.ItemStack.itemValue.ItemClass);
                            if (!string.IsNullOrEmpty(onlyMaterial))
                            {
                                // Example: a 26-character localized name with the default limit
                                // becomes its first 20 characters plus "...", 23 characters in
                                // all; a name of exactly 20 is kept whole.
                                int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                                string material = Localization.Get(onlyMaterial);
                                if (material.Length > cutStats_Max_Char)
                                {
                                    toReturn = material.Substring(0, cutStats_Max_Char) + "...";
                                }
                                else
                                {
                                    toReturn = material;
                                }
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Tooltip form of onlymaterial: the same localized text without truncation, so the
                // full name is available where the label is cut.
                if (bindingName == "tooltiponlymaterial")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty() && __instance.ItemStack.itemValue != null)
                        {
                            string onlyMaterial = YourEndGlobalSettings.ShowAlwaysMaterial(__instance.ItemStack.itemValue.ItemClass);
                            if (!string.IsNullOrEmpty(onlyMaterial))
                            {
                                toReturn = Localization.Get(onlyMaterial);
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Same localize-and-truncate steps as onlymaterial, applied to the text from
                // ShowRepairTools.
                if (bindingName == "onlyrepair")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty())
                        {
                            string onlyRepair = YourEndGlobalSettings.ShowRepairTools(__instance.ItemStack.itemValue.ItemClass);
                            if (!string.IsNullOrEmpty(onlyRepair))
                            {
                                int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                                string repair = Localization.Get(onlyRepair);
                                if (repair.Length > cutStats_Max_Char)
                                {
                                    toReturn = repair.Substring(0, cutStats_Max_Char) + "...";
                                }
                                else
                                {
                                    toReturn = repair;
                                }
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Untruncated tooltip form of onlyrepair.
                if (bindingName == "tooltiponlyrepair")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty())
                        {
                            string onlyRepair = YourEndGlobalSettings.ShowRepairTools(__instance.ItemStack.itemValue.ItemClass);
                            if (!string.IsNullOrEmpty(onlyRepair))
                            {
                                toReturn = Localization.Get(onlyRepair);
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Builds the list of crafting areas that can make this item by scanning the full
                // recipe list.
                if (bindingName == "onlycraftingArea")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty() && __instance.ItemStack.itemValue != null)
                        {
                            List<string> craftAreasFound = new List<string>();
                            foreach (Recipe recipe in XUiM_Recipes.GetRecipes())
                            {
                                // A recipe counts when it has an area, produces this item's type
                                // and is not a wildcard forge category recipe; the Contains check
                                // keeps each area once, so two recipes at the same station add one
                                // entry.
                                if (recipe.craftingArea != null && recipe.itemValueType == __instance.ItemStack.itemValue.type && !recipe.wildcardForgeCategory && !craftAreasFound.Contains(recipe.craftingArea))
                                {
                                    craftAreasFound.Add(recipe.craftingArea);
                                }
                            }
                            // toReturn is still the empty string when passed to GetOnlyCraftArea;
                            // the returned text then goes through the same stat_max_char
                            // truncation as the other labels.
                            string onlyCraftingArea = YourEndGlobalSettings.GetOnlyCraftArea(toReturn, craftAreasFound);
                            int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                            if (onlyCraftingArea.Length > cutStats_Max_Char)
                            {
                                toReturn = onlyCraftingArea.Substring(0, cutStats_Max_Char) + "...";
                            }
                            else
                            {
                                toReturn = onlyCraftingArea;
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Same area collection as onlycraftingArea, bound without truncation.
                if (bindingName == "tooltiponlycraftingArea")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty() && __instance.ItemStack.itemValue != null)
                        {
                            List<string> craftAreasFound = new List<string>();
                            foreach (Recipe recipe in XUiM_Recipes.GetRecipes())
                            {
                                if (recipe.craftingArea != null && recipe.itemValueType == __instance.ItemStack.itemValue.type && !recipe.wildcardForgeCategory && !craftAreasFound.Contains(recipe.craftingArea))
                                {
                                    craftAreasFound.Add(recipe.craftingArea);
                                }
                            }
                            toReturn = YourEndGlobalSettings.GetOnlyCraftArea(toReturn, craftAreasFound);
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Names the ammo currently selected for the item's first action.
                if (bindingName == "onlyammo")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack.itemValue.ItemClass != null)
                        {
                            // Only Actions[0] is inspected; when it does not cast to
                            // ItemActionRanged, the else branch tries ItemActionLauncher instead.
                            ItemActionRanged firingAction = __instance.ItemStack.itemValue.ItemClass.Actions[0] as ItemActionRanged;
                            if (firingAction != null)
                            {
                                if (firingAction.MagazineItemNames != null && firingAction.MagazineItemNames.Length != 0)
                                {
                                    // SelectedAmmoTypeIndex picks the entry in MagazineItemNames,
                                    // e.g. index 1 on an item with two magazine types selects the
                                    // second name; that class's localized name is then passed
                                    // through Localization.Get.
                                    ItemClass itemClass = ItemClass.GetItemClass(firingAction.MagazineItemNames[__instance.ItemStack.itemValue.SelectedAmmoTypeIndex], false);
                                    string onlyAmmo = Localization.Get(itemClass.GetLocalizedItemName());

                                    // Truncated by the same stat_max_char rule as the other
                                    // labels.
                                    int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                                    if (onlyAmmo.Length > cutStats_Max_Char)
                                    {
                                        toReturn = onlyAmmo.Substring(0, cutStats_Max_Char) + "...";
                                    }
                                    else
                                    {
                                        toReturn = onlyAmmo;
                                    }
                                }
                            }
                            else
                            {
                                // Launcher path: same magazine lookup and truncation as the ranged
                                // path, reached only when the first action is not an
                                // ItemActionRanged.
                                ItemActionLauncher launcherAction = __instance.ItemStack.itemValue.ItemClass.Actions[0] as ItemActionLauncher;

                                if (launcherAction != null)
                                {
                                    if (launcherAction.MagazineItemNames != null && launcherAction.MagazineItemNames.Length != 0)
                                    {
                                        ItemClass itemClass = ItemClass.GetItemClass(launcherAction.MagazineItemNames[__instance.ItemStack.itemValue.SelectedAmmoTypeIndex], false);
                                        string onlyAmmo = Localization.Get(itemClass.GetLocalizedItemName());

                                        int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                                        if (onlyAmmo.Length > cutStats_Max_Char)
                                        {
                                            toReturn = onlyAmmo.Substring(0, cutStats_Max_Char) + "...";
                                        }
                                        else
                                        {
                                            toReturn = onlyAmmo;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Tooltip form of onlyammo: the same ranged-then-launcher lookup, without
                // truncation.
                if (bindingName == "tooltiponlyammo")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack.itemValue.ItemClass != null)
                        {
                            ItemActionRanged firingAction = __instance.ItemStack.itemValue.ItemClass.Actions[0] as ItemActionRanged;
                            if (firingAction != null)
                            {
                                if (firingAction.MagazineItemNames != null && firingAction.MagazineItemNames.Length != 0)
                                {
                                    ItemClass itemClass = ItemClass.GetItemClass(firingAction.MagazineItemNames[__instance.ItemStack.itemValue.SelectedAmmoTypeIndex], false);
                                    toReturn = Localization.Get(itemClass.GetLocalizedItemName());
                                }
                            }
                            else
                            {
                                ItemActionLauncher launcherAction = __instance.ItemStack.itemValue.ItemClass.Actions[0] as ItemActionLauncher;

                                if (launcherAction != null)
                                {
                                    if (launcherAction.MagazineItemNames != null && launcherAction.MagazineItemNames.Length != 0)
                                    {
                                        ItemClass itemClass = ItemClass.GetItemClass(launcherAction.MagazineItemNames[__instance.ItemStack.itemValue.SelectedAmmoTypeIndex], false);
                                        toReturn = Localization.Get(itemClass.GetLocalizedItemName());
                                    }
                                }
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Group type text from ShowItemType, which receives both the class and the item
                // value, truncated to stat_max_char.
                if (bindingName == "onlyGroupTypeName")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty())
                        {
                            string onlyGroupType = YourEndGlobalSettings.ShowItemType(__instance.ItemStack.itemValue.ItemClass, __instance.ItemStack.itemValue);
                            if (!string.IsNullOrEmpty(onlyGroupType))
                            {
                                int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                                if (onlyGroupType.Length > cutStats_Max_Char)
                                {
                                    toReturn = onlyGroupType.Substring(0, cutStats_Max_Char) + "...";
                                }
                                else
                                {
                                    toReturn = onlyGroupType;
                                }
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Untruncated tooltip form of onlyGroupTypeName.
                if (bindingName == "tooltiponlyGroupTypeName")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty())
                        {
                            string onlyGroupType = YourEndGlobalSettings.ShowItemType(__instance.ItemStack.itemValue.ItemClass, __instance.ItemStack.itemValue);
                            if (!string.IsNullOrEmpty(onlyGroupType))
                            {
                                toReturn = onlyGroupType;
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Item type text from GetItemType for the item's class, truncated to
                // stat_max_char; unlike the group type block, this one checks ItemClass for null
                // first.
                if (bindingName == "onlyType")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack.itemValue.ItemClass != null)
                        {
                            string onlyType = YourEndGlobalSettings.GetItemType(__instance.ItemStack.itemValue.ItemClass);
                            if (!string.IsNullOrEmpty(onlyType))
                            {
                                int cutStats_Max_Char = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
                                if (onlyType.Length > cutStats_Max_Char)
                                {
                                    toReturn = onlyType.Substring(0, cutStats_Max_Char) + "...";
                                }
                                else
                                {
                                    toReturn = onlyType;
                                }
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }

                // Untruncated tooltip form of onlyType.
                if (bindingName == "tooltiponlyType")
                {
                    if (hasItem)
                    {
                        if (__instance.ItemStack.itemValue.ItemClass != null)
                        {
                            string onlyType = YourEndGlobalSettings.GetItemType(__instance.ItemStack.itemValue.ItemClass);
                            if (!string.IsNullOrEmpty(onlyType))
                            {
                                toReturn = onlyType;
                            }
                        }
                    }

                    value = toReturn;
                    __result = true;
                }
            }
        }
    }
}
