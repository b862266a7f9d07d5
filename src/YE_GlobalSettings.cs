/*
 * Static helpers that turn game item, block, recipe and quest data into display strings, colour
 * texts, sprite names and flags for XUi bindings. Most methods null-check their input and return
 * an empty string, zero or false, so a binding simply shows nothing. For items that are blocks,
 * they read properties, group names or description keys from the Block instead of the item class.
 * Many take an XUiController so optional attributes read through YE_Attributes can override
 * colours, sprites and limits, each with a default. The only shared state is the cached colour
 * formatter used by ModQualityProperties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVan
{
    internal class YourEndGlobalSettings
    {
        /// <summary>
        /// Shared by all ModQualityProperties calls to format a Color32 as text in the same
        /// comma-separated form as its "0,0,0,0" fallback.
        /// </summary>
        private static readonly CachedStringFormatterXuiRgbaColor durabilitycolorFormatter = new CachedStringFormatterXuiRgbaColor();

        /// <summary>
        /// A null entry counts as 0 stats, so bindings can loop over the result without their own
        /// null check.
        /// </summary>
        public static int StatsCount(ItemDisplayEntry itemDisplayEntry)
        {
            int DisplayStatsCount = 0;
            if (itemDisplayEntry == null) DisplayStatsCount = 0;
            if (itemDisplayEntry != null) DisplayStatsCount = itemDisplayEntry.DisplayStats.Count;
            return DisplayStatsCount;
        }

        /// <summary>
        /// Returns "" for a null entry or an index at or past Count. An icon name exists only for
        /// stats with a TitleOverride; for example, override "Armor" gives "stat_icon_Armor".
        /// </summary>
        public static string GetStatIcon(ItemDisplayEntry itemDisplayEntry, int index)
        {
            if (itemDisplayEntry == null || !(itemDisplayEntry.DisplayStats.Count > index)) return "";
            else
            if (itemDisplayEntry.DisplayStats[index].TitleOverride != null) return ("stat_icon_" + itemDisplayEntry.DisplayStats[index].TitleOverride);
            else
            return "";
        }

        public static string GetStatTitle(XUiController xUiController, ItemDisplayEntry itemDisplayEntry, int index)
        {
            // The "stat_localization" attribute is read before the null check. When it is true,
            // the raw TitleOverride key is shown; when false, that key is passed through
            // Localization.
            bool realname = YE_Attributes.ShowBoolAttributes(xUiController, "stat_localization");
            if (itemDisplayEntry == null || !(itemDisplayEntry.DisplayStats.Count > index)) return "";
            else
            if (itemDisplayEntry.DisplayStats[index].TitleOverride != null)
            {
                // Stats without a TitleOverride fall through to the game's localized name for
                // their StatType.
                if (!realname)return Localization.Get(itemDisplayEntry.DisplayStats[index].TitleOverride);
                else return itemDisplayEntry.DisplayStats[index].TitleOverride;
            }
            else
            return UIDisplayInfoManager.Current.GetLocalizedName(itemDisplayEntry.DisplayStats[index].StatType);
        }

        /// <summary>
        /// Like GetStatIcon, this requires a TitleOverride, but the suffix comes from the
        /// StatType's localized name with every "$" removed. For example, "Damage" gives
        /// "stat_icon_Damage".
        /// </summary>
        public static string GetStatName(ItemDisplayEntry itemDisplayEntry, int index)
        {
            if (itemDisplayEntry == null || !(itemDisplayEntry.DisplayStats.Count > index)) return "";
            else
            if (itemDisplayEntry.DisplayStats[index].TitleOverride != null) return ("stat_icon_" + UIDisplayInfoManager.Current.GetLocalizedName(itemDisplayEntry.DisplayStats[index].StatType).Replace("$", ""));
            else
            return "";
        }


        /// <summary>
        /// Chooses the comparison source in a fixed order. A non-empty CompareStack comes first,
        /// then a non-empty EquippedStack with the first flag set, and otherwise CompareStack with
        /// the second flag set. Both stacks must be non-null because IsEmpty is called on them.
        /// </summary>
        public static string GetStatValue(XUiC_ItemInfoWindow __instance, ItemDisplayEntry itemDisplayEntry, ItemStack itemStack, int index)
        {
            if (itemDisplayEntry == null || !(itemDisplayEntry.DisplayStats.Count > index)) return "";
            else
            {
                DisplayInfoEntry displayInfoEntry = itemDisplayEntry.DisplayStats[index];
                if (!__instance.CompareStack.IsEmpty()) return XUiM_ItemStack.GetStatItemValueTextWithCompareInfo(itemStack, __instance.CompareStack, __instance.xui.playerUI.entityPlayer, displayInfoEntry);
                else
                if (!__instance.EquippedStack.IsEmpty()) return XUiM_ItemStack.GetStatItemValueTextWithCompareInfo(itemStack, __instance.EquippedStack, __instance.xui.playerUI.entityPlayer, displayInfoEntry, true);
                else
                return XUiM_ItemStack.GetStatItemValueTextWithCompareInfo(itemStack, __instance.CompareStack, __instance.xui.playerUI.entityPlayer, displayInfoEntry, false, true);

            }
        }

        /// <summary>
        /// Crafting windows have no separate comparison stack. itemStack is passed as both the item
        /// and the comparison, with the same flag pair as the last branch of the item-info
        /// overload.
        /// </summary>
        public static string GetStatValue(XUiC_CraftingInfoWindow __instance, ItemDisplayEntry itemDisplayEntry, ItemStack itemStack, int index)
        {
            if (itemDisplayEntry == null || !(itemDisplayEntry.DisplayStats.Count > index)) return "";
            else
            {
                DisplayInfoEntry displayInfoEntry = itemDisplayEntry.DisplayStats[index];
                return XUiM_ItemStack.GetStatItemValueTextWithCompareInfo(itemStack, itemStack, __instance.xui.playerUI.entityPlayer, displayInfoEntry, false, true);
            }
        }

        /// <summary>
        /// Reads the window's own ItemStack rather than taking a stack argument, and uses the
        /// mod-info text variant instead of a comparison.
        /// </summary>
        public static string GetStatValue(XUiC_AssembleWindow __instance, ItemDisplayEntry itemDisplayEntry, int index)
        {
            if (itemDisplayEntry == null || !(itemDisplayEntry.DisplayStats.Count > index)) return "";
            else
            {
                DisplayInfoEntry displayInfoEntry = itemDisplayEntry.DisplayStats[index];
                return XUiM_ItemStack.GetStatItemValueTextWithModInfo(__instance.ItemStack, __instance.xui.playerUI.entityPlayer, displayInfoEntry);
            }
        }

        /// <summary>
        /// Block items take their description key from Block.list at the item class Id; other items
        /// use their own DescriptionKey. A missing localization key leaves the text empty rather
        /// than showing the raw key.
        /// </summary>
        public static string ShowItemInfoDescription(ItemClass itemClass)
        {
            string descriptionTextValue = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    string descriptionKey = Block.list[itemClass.Id].DescriptionKey;
                    if (Localization.Exists(descriptionKey))
                    {
                        // The two Replace calls shorten newline runs. Three newlines become one
                        // and two become one, while four become two: the first pass gives three,
                        // then the second pass turns one pair into a single newline and leaves
                        // one.
                        descriptionTextValue = Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                    }
                }
                else
                {
                    string descriptionKey = itemClass.DescriptionKey;
                    if (Localization.Exists(descriptionKey))
                    {
                        descriptionTextValue = Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                    }
                    // When the item names another item in Unlocks, that item's localized
                    // description is appended after a blank line. This text gets no Exists check
                    // and no newline collapsing, and it is appended even when the main description
                    // was empty.
                    if (itemClass.Unlocks != "")
                    {
                        var itemClassUnlock = ItemClass.GetItemClass(itemClass.Unlocks);
                        if (itemClassUnlock != null)
                        {
                            descriptionTextValue += "\n\n" + Localization.Get(itemClassUnlock.DescriptionKey);

                        }
                    }
                }
            }
            return descriptionTextValue;
        }

        //recipes
        public static string ShowCraftingInfoDescription(Recipe recipe)
        {
            // Resolves the output item from the recipe's itemValueType. Blocks use Block.list at
            // that same id and items use GetItemDescriptionKey; unlike ShowItemInfoDescription, no
            // Unlocks text is added.
            string descriptionTextValue = string.Empty;
            if (recipe != null)
            {
                var itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (itemClass.IsBlock())
                    {
                        string descriptionKey = Block.list[recipe.itemValueType].DescriptionKey;
                        if (Localization.Exists(descriptionKey))
                        {
                            descriptionTextValue = Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                    else
                    {
                        string descriptionKey = itemClass.GetItemDescriptionKey();
                        if (Localization.Exists(descriptionKey))
                        {
                            descriptionTextValue = Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                }
            }
            return descriptionTextValue;
        }

        /// <summary>
        /// Same result as ShowItemInfoDescription, except a header is prepended whenever the main
        /// description key exists.
        /// </summary>
        public static string ShowTooltipItemInfoDescription(ItemClass itemClass)
        {
            string descriptionTextValue = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    string descriptionKey = Block.list[itemClass.Id].DescriptionKey;
                    if (Localization.Exists(descriptionKey))
                    {
                        // The header is the localized "xuiHoverCouncil" on its own line, then the
                        // localized "xuiItemDescription" and ": ". Each part is wrapped in a
                        // bracketed hex colour tag closed by [-].
                        var names = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil"), Localization.Get("xuiItemDescription"));
                        descriptionTextValue = names + Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                    }
                }
                else
                {
                    string descriptionKey = itemClass.DescriptionKey;
                    if (Localization.Exists(descriptionKey))
                    {
                        var names = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil"), Localization.Get("xuiItemDescription"));
                        descriptionTextValue = names + Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                    }
                    if (itemClass.Unlocks != "")
                    {
                        var itemClassUnlock = ItemClass.GetItemClass(itemClass.Unlocks);
                        if (itemClassUnlock != null)
                        {
                            descriptionTextValue += "\n\n" + Localization.Get(itemClassUnlock.DescriptionKey);

                        }
                    }
                }
            }
            return descriptionTextValue;
        }

        /// <summary>
        /// Tooltip form of ShowCraftingInfoDescription, with the same coloured header prepended
        /// before the description text.
        /// </summary>
        public static string ShowTooltipCraftingInfoDescription(Recipe recipe)
        {
            string descriptionTextValue = string.Empty;
            if (recipe != null)
            {
                var itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (itemClass.IsBlock())
                    {
                        string descriptionKey = Block.list[recipe.itemValueType].DescriptionKey;
                        if (Localization.Exists(descriptionKey))
                        {
                            var names = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil"), Localization.Get("xuiItemDescription"));
                            descriptionTextValue = names + Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                    else
                    {
                        string descriptionKey = itemClass.GetItemDescriptionKey();
                        if (Localization.Exists(descriptionKey))
                        {
                            var names = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil"), Localization.Get("xuiItemDescription"));
                            descriptionTextValue = names + Localization.Get(descriptionKey).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                }
            }
            return descriptionTextValue;
        }

        //ShowAllAmmoName
        public static string ShowAllAmmoName(ItemClass itemClass)
        {
            // Blocks read the ammo property from their Block's Properties and items from their
            // own. ModQualityValue, GetIsFoundIn, GetItemType and GetUnlockedByName use the same
            // split.
            string types = string.Empty;
            if (itemClass != null)
            {

                if (itemClass.IsBlock())
                {
                    types = YE_DynamicProperties.PropertiesAllAmmoName(itemClass.GetBlock().Properties);
                }
                else
                {
                    types = YE_DynamicProperties.PropertiesAllAmmoName(itemClass.Properties);
                }
            }
            return types;
        }

        //ShowContainerSize
        public static string ShowContainerSize(ItemClass itemClass)
        {
            string name = string.Empty;
            if (itemClass != null && itemClass.IsBlock())
            {
                // Only blocks with a "LootList" property get a size. It is the container's slot
                // count x*y, so an 8 by 9 container gives "72"; items, blocks without the property
                // and unknown lists give "".
                if (itemClass.GetBlock().Properties.Values.ContainsKey("LootList"))
                {
                    string lootlist = itemClass.GetBlock().Properties.Values["LootList"];
                    LootContainer lootContainer = LootContainer.GetLootContainer(lootlist, true);
                    if (lootContainer != null)
                    {
                        name = (lootContainer.size.x * lootContainer.size.y).ToString();
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Returns the material's ForgeCategory, or "" when there is no class, no material or no
        /// category.
        /// </summary>
        public static string ShowMaterial(ItemClass itemClass)
        {
            string name = string.Empty;
            if (itemClass != null && itemClass.MadeOfMaterial != null)
            {
                var fc = itemClass.MadeOfMaterial.ForgeCategory;
                if (!string.IsNullOrEmpty(fc))
                {
                    name = fc;
                }
            }
            return name;
        }

        /// <summary>
        /// Same lookup as ShowMaterial, but it falls back to the "xuiMaterialUnknown" key instead
        /// of "", so the caller always gets a non-empty value.
        /// </summary>
        public static string ShowAlwaysMaterial(ItemClass itemClass)
        {
            string name = "xuiMaterialUnknown";
            if (itemClass != null && itemClass.MadeOfMaterial != null)
            {
                var fc = itemClass.MadeOfMaterial.ForgeCategory;
                if (!string.IsNullOrEmpty(fc))
                {
                    name = fc;
                }
            }
            return name;
        }

        //RepairTools
        public static string ShowRepairTools(ItemClass itemClass)
        {
            // Only the first repair tool's Value is returned; any further entries are ignored.
            string name = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.RepairTools != null && itemClass.RepairTools.Length > 0)
                {
                    name = itemClass.RepairTools[0].Value.ToString();
                }
            }
            return name;
        }

        public static string ShowRecipeItemType(ItemClass itemClass, Recipe recipe)
        {
            // The guard checks the item class's Groups even for blocks, yet blocks then read
            // GroupNames[0] from Block.list at the recipe's itemValueType. That path therefore
            // needs a non-null recipe and a non-empty block group list.
            string name = string.Empty;
            if (itemClass != null && itemClass.Groups.Length != 0)
            {
                string type = itemClass.Groups[0];
                if (itemClass.IsBlock())
                {
                    type = Block.list[recipe.itemValueType].GroupNames[0];
                }
                // Builds the localization key from the group with "/" and spaces removed. For
                // example, "Tools/Traps" looks up "TypeNameToolsTraps".
                name = Localization.Get("TypeName" + type.Replace("/", "").Replace(" ", ""));
            }
            return name;
        }

        /// <summary>
        /// Same as ShowRecipeItemType, but a block's group comes from Block.list at itemValue.type,
        /// which needs a non-null itemValue for blocks.
        /// </summary>
        public static string ShowItemType(ItemClass itemClass, ItemValue itemValue)
        {
            string name = string.Empty;
            if (itemClass != null && itemClass.Groups.Length != 0)
            {
                string type = itemClass.Groups[0];
                if (itemClass.IsBlock())
                {
                    type = Block.list[itemValue.type].GroupNames[0];
                }
                name = Localization.Get("TypeName" + type.Replace("/", "").Replace(" ", ""));
            }
            return name;
        }

        /// <summary>
        /// True only for a stack whose item value has a quality above 0, so unqualified items hide
        /// their quality display.
        /// </summary>
        public static bool ShowQuality(ItemStack itemStack)
        {
            if (itemStack != null && itemStack.itemValue != null && itemStack.itemValue.Quality > 0) return true;
            else
                return false;
        }

        //modquality
        public static int ModQualityValue(ItemClass itemClass)
        {
            // A null class gives 0; otherwise the value comes from the block's or the item's
            // properties.
            int value = 0;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    value = YE_DynamicProperties.PropertiesModQualityValue(itemClass.GetBlock().Properties);
                }
                else
                {
                    value = YE_DynamicProperties.PropertiesModQualityValue(itemClass.Properties);
                }
            }
            return value;
        }

        public static string ModQualityProperties(ItemClass itemClass)
        {
            // Starts as transparent "0,0,0,0", which is returned for a null class or a mod quality
            // of 0 or below.
            string qualityColor = "0,0,0,0";
            int ModQuality = 0;
            Color32 c = Color.white;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    ModQuality = YE_DynamicProperties.PropertiesModQualityValue(itemClass.GetBlock().Properties);
                    c = Color.white;
                    // A quality above zero is mapped to its tier colour by QualityInfo and
                    // formatted as text through the shared formatter.
                    if (ModQuality > 0)
                    {
                        c = QualityInfo.GetTierColor(ModQuality);
                        qualityColor = durabilitycolorFormatter.Format(c);
                    }
                }
                else
                {
                    ModQuality = YE_DynamicProperties.PropertiesModQualityValue(itemClass.Properties);
                    c = Color.white;
                    if (ModQuality > 0)
                    {
                        c = QualityInfo.GetTierColor(ModQuality);
                        qualityColor = durabilitycolorFormatter.Format(c);
                    }
                }
            }
            return qualityColor;
        }

        //GetTrackerCount
        public static string GetTrackerCount(XUiController xUi, int currentCount, int ingredientCount, int craftCount)
        {
            string name = string.Empty;
            // The "reach_for_value" attribute caps the count, with a default of 10000. The loop
            // has no early exit, so every call runs that many iterations.
            int values = YE_Attributes.ShowIntAttributes(xUi, "reach_for_value", 10000);
            // Ends with the largest i where currentCount reaches ingredientCount*craftCount*i.
            // With current 25, ingredient 5 and craft 2, the steps are 10, 20 and 30, so the
            // result is "2"; below one step it stays "".
            for (int i = 1; i <= values; i++)
            {
                if (!(currentCount < (ingredientCount * craftCount * i)))
                {
                    name = i.ToString();
                    // Reaching the cap shows "++" instead of the number. If ingredientCount or
                    // craftCount is 0, every step passes and the result is "++".
                    if (i >= values)
                    {
                        name = "++";
                    }
                }
            }
            return name;
        }

        //findin
        public static string GetIsFoundIn(ItemClass itemClass)
        {
            // A null class gives ""; otherwise the found-in text comes from the block's or the
            // item's properties.
            string name = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    name = YE_DynamicProperties.PropertiesIsFoundIn(itemClass.GetBlock().Properties);
                }
                else
                {
                    name = YE_DynamicProperties.PropertiesIsFoundIn(itemClass.Properties);

                }
            }
            return name;
        }

        public static string GetItemType(ItemClass itemClass)
        {
            // Same block/item property split as GetIsFoundIn, returning the item-type text.
            string name = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    name = YE_DynamicProperties.PropertiesItemType(itemClass.GetBlock().Properties);
                }
                else
                {
                    name = YE_DynamicProperties.PropertiesItemType(itemClass.Properties);

                }
            }
            return name;
        }

        public static string GetUnlockedByName(ItemClass itemClass)
        {
            // Same block/item property split, returning the unlocked-by text.
            string name = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    name = YE_DynamicProperties.PropertiesUnlockedBy(itemClass.GetBlock().Properties);
                }
                else
                {
                    name = YE_DynamicProperties.PropertiesUnlockedBy(itemClass.Properties);

                }
            }
            return name;
        }

        //group
        public static string GetGroupName(XUiController xUi, ItemClass itemClass)
        {
            // Builds "<localized xuiGroupName>: a, b" from the block's GroupNames or the item's
            // Groups. A class with no groups returns "".
            string Groupname = string.Empty;
            // When "group_localization" is true, each group goes through
            // YE_Localization.GroupName; otherwise the raw group name is used.
            bool groupLocalization = YE_Attributes.ShowBoolAttributes(xUi, "group_localization");
            if (itemClass != null)
            {
                var GroupNames = itemClass.IsBlock() ? itemClass.GetBlock().GroupNames : itemClass.Groups;

                for (int i = 0; i < GroupNames.Length; i++)
                {
                    if (GroupNames.Length != 0 && i == 0)
                    {
                        Groupname = string.Format("{0}: {1}", Localization.Get("xuiGroupName"), "");
                    }

                    // Empty entries add no text but still get their separator, so the groups "A",
                    // "" and "B" show as "A, , B" after the label.
                    if (!string.IsNullOrEmpty(GroupNames[i]))
                    {
                        Groupname += !groupLocalization ? GroupNames[i] : YE_Localization.GroupName(GroupNames[i]);
                    }

                    // A separator follows each group except the last.
                    if (GroupNames.Length > 1 && i < GroupNames.Length - 1)
                    {
                        Groupname += ", ";
                    }
                }
            }
            return Groupname;
        }

        //group icon
        public static string GetGroupIcon(XUiController xUiController, ItemClass itemClass)
        {
            // A null class gives "ui_sprite_empty". A class with no groups gets the
            // "group_default_icon" attribute, which defaults to the campfire symbol.
            string IconPath = "ui_sprite_empty";
            if (itemClass != null)
            {
                IconPath = YE_Attributes.ShowStringAttributes(xUiController, "group_default_icon", "ui_game_symbol_campfire");
                var GroupNames = itemClass.IsBlock() ? itemClass.GetBlock().GroupNames : itemClass.Groups;
                if (GroupNames.Length != 0)
                {
                    string Groupicon = YE_Attributes.ShowStringAttributes(xUiController, "group_icon_base_name", "group_icon_");
                    // Uses only the first group, with "/" and spaces removed and the base name
                    // prepended. For example, "Food/Cooking" gives "group_icon_FoodCooking".
                    IconPath = Groupicon + GroupNames[0]
                        .Replace("/", "").Replace(" ", "");
                }
            }
            return IconPath;
        }
        public static string ShowCraftingTools(Recipe recipe)
        {
            string text = "";
            if (recipe != null)
            {
                var itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    // Only recipes with a tool id above 0 get text. The tool comes from
                    // ItemClass.list at that id, and its localized name fills {0} in the
                    // "xuiToolRequired" format.
                    if (recipe.craftingToolType > 0)
                    {
                        ItemClass toolItemClass = ItemClass.list[recipe.craftingToolType];
                        if (toolItemClass != null)
                        {
                            string format = Localization.Get("xuiToolRequired");
                            text = string.Format(format, toolItemClass.GetLocalizedItemName());
                        }
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Returns the internal block name for blocks, looked up from Block.list by Id, or the item
        /// name otherwise. It is not localized, and "" results when the name is empty.
        /// </summary>
        public static string ShowToolsIcon(ItemClass itemClass)
        {
            string icon = string.Empty;
            if (itemClass != null)
            {
                string toolIcon = itemClass.IsBlock() ? Block.list[itemClass.Id].GetBlockName() : itemClass.GetItemName();
                if (!string.IsNullOrEmpty(toolIcon))
                {
                    icon = toolIcon;
                }

            }
            return icon;
        }

        public static string ShowToolCheckColor(XUiController xui, Recipe recipe, XUiC_RecipeList recipeList)
        {
            // Looks up the workstation tool grid in the same window group. Without it, the outside
            // colour is kept.
            XUiC_WorkstationToolGrid child = xui.WindowGroup.Controller.GetChildByType<XUiC_WorkstationToolGrid>();

            string CheckColor = YE_Attributes.ShowStringAttributes(xui, "outside_sprite_color", "255,210,0,255");
            // The decision uses the recipe list's selected entry, not the recipe argument, which
            // is only null-checked. recipeList must be non-null once recipe and grid exist. A tool
            // id of 0 means no tool is needed and keeps the outside colour.
            if (recipe != null && child != null && recipeList.SelectedEntry != null && recipeList.SelectedEntry.Recipe != null && recipeList.SelectedEntry.Recipe.craftingToolType != 0)
            {
                ItemClass toolItemClass = ItemClass.GetForId(recipeList.SelectedEntry.Recipe.craftingToolType);
                if (toolItemClass != null)
                {
                    // Valid or invalid colour depends on whether the grid meets the selected
                    // recipe's tool requirement. Each colour can be overridden by an attribute.
                    if (child.HasRequirement(recipeList.SelectedEntry.Recipe))
                    {
                        CheckColor = YE_Attributes.ShowStringAttributes(xui, "valid_sprite_color", "0,255,145,255");
                    }
                    else
                    {
                        CheckColor = YE_Attributes.ShowStringAttributes(xui, "invalid_sprite_color", "255,0,0,255");
                    }
                }
            }
            return CheckColor;
        }

        public static string ShowToolCheckSprite(XUiController xui, Recipe recipe, XUiC_RecipeList recipeList)
        {
            XUiC_WorkstationToolGrid child = xui.WindowGroup.Controller.GetChildByType<XUiC_WorkstationToolGrid>();

            string CheckSprite = YE_Attributes.ShowStringAttributes(xui, "outside_sprite", string.Empty);
            // Same conditions as ShowToolCheckColor, but returns sprite names. The outside case
            // defaults to "", so no sprite is shown.
            if (recipe != null && child != null && recipeList.SelectedEntry != null && recipeList.SelectedEntry.Recipe != null && recipeList.SelectedEntry.Recipe.craftingToolType != 0)
            {
                ItemClass toolItemClass = ItemClass.GetForId(recipeList.SelectedEntry.Recipe.craftingToolType);
                if (toolItemClass != null)
                {
                    if (child.HasRequirement(recipeList.SelectedEntry.Recipe))
                    {
                        CheckSprite = YE_Attributes.ShowStringAttributes(xui, "valid_sprite", "ui_game_symbol_check");
                    }
                    else
                    {
                        CheckSprite = YE_Attributes.ShowStringAttributes(xui, "invalid_sprite", "ui_game_symbol_x");
                    }
                }
            }
            return CheckSprite;
        }

        public static string ShowCrafting(Recipe recipe, XUiC_RecipeList recipeList, XUiController xui)
        {
            string HasCrafting = "0,0,0,0";

            if (recipe != null)
            {
                // A null recipe gives transparent "0,0,0,0". Otherwise the colour starts as the
                // incorrect-area one, and the list's SelectedEntry must be non-null.
                HasCrafting = YE_Attributes.ShowStringAttributes(xui, "incorrect_area_color", "255,0,0,255");

                // Switches to the correct-area colour only when the selected entry is flagged as
                // the current workstation.
                if (recipeList.SelectedEntry.IsCurrentWorkstation)
                {
                    HasCrafting = YE_Attributes.ShowStringAttributes(xui, "correct_area_color", "0,255,145,255");
                }
            }
            return HasCrafting;
        }

        /// <summary>
        /// The incoming text survives only when the list is empty. Otherwise it is replaced with
        /// "&lt;localized xuiAreaName&gt;: " and each localized area is joined with ", ".
        /// </summary>
        public static string GetCraftArea(string text, List<string> crafting)
        {
            for (int i = 0; i < crafting.Count; i++)
            {
                if (crafting.Count > 0 && i == 0)
                {
                    text = string.Format("{0}: {1}", Localization.Get("xuiAreaName"), "");
                }

                text += Localization.Get(crafting[i]);
                // An empty area entry also appends the localized "Backpack" after its own lookup.
                if (crafting[i] == "")
                {
                    text += Localization.Get("Backpack");
                }

                if (crafting.Count > 1 && i < crafting.Count - 1)
                {
                    text += ", ";
                }
            }
            return text;
        }


        public static string GetOnlyCraftArea(string text, List<string> crafting)
        {
            for (int i = 0; i < crafting.Count; i++)
            {
                if (crafting.Count > 0 && i == 0)
                {
                    // Formatting "" into "{0}" yields "", so this just resets the text before the
                    // areas are appended without a label.
                    text = string.Format("{0}", "");
                }

                text += Localization.Get(crafting[i]);
                if (crafting[i] == "")
                {
                    text += Localization.Get("Backpack");
                }

                if (crafting.Count > 1 && i < crafting.Count - 1)
                {
                    text += ", ";
                }
            }
            return text;
        }

        public static string GetPrefabName(Quest OwnerQuest)
        {
            string poiName;
            // A "POIName" quest variable takes priority. Without it, clients get "" and only the
            // server reads the prefab location name, which also falls back to "" when the quest
            // has no prefab.
            if (OwnerQuest.DataVariables.TryGetValue("POIName", out poiName))
            {
                return poiName;
            }
            if (!SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
            {
                return string.Empty;
            }
            return OwnerQuest.QuestPrefab?.location.Name ?? string.Empty;
        }

        public static string GetItemCosmeticMods(XUiController xUiController, ItemStack itemStack)
        {
            string EmptySlotIcon = string.Empty;
            if (itemStack != null)
            {
                ItemValue[] cosmeticMods = itemStack.itemValue.CosmeticMods;
                if (cosmeticMods != null && cosmeticMods.Length != 0)
                {
                    // Only the first cosmetic slot is checked. A filled slot gets
                    // "mod_slot_background" (default "menu_empty") and an empty one gets the
                    // paint-bucket symbol. An item with no cosmetic slots gives "", and
                    // itemStack.itemValue must be non-null.
                    if (cosmeticMods[0] != null && !cosmeticMods[0].IsEmpty())
                    {
                        EmptySlotIcon = YE_Attributes.ShowStringAttributes(xUiController, "mod_slot_background", "menu_empty");
                    }
                    else
                    {
                        EmptySlotIcon = YE_Attributes.ShowStringAttributes(xUiController, "empty_cosmetic_mod_slot", "ui_game_symbol_paint_bucket");
                    }
                }
            }
            return EmptySlotIcon;
        }

        public static string GetItemMods(XUiController xUiController, ItemStack itemStack, int i)
        {
            string EmptySlotIcon = string.Empty;
            if (itemStack != null)
            {
                ItemValue[] modifications = itemStack.itemValue.Modifications;
                // Checks slot i of the regular modifications. A slot index past the array gives
                // "", a filled slot gets "mod_slot_background", and an empty one gets
                // "empty_mod_slot".
                if (modifications != null && modifications.Length > i)
                {
                    if (modifications[i] != null && !modifications[i].IsEmpty())
                    {
                        EmptySlotIcon = YE_Attributes.ShowStringAttributes(xUiController, "mod_slot_background", "menu_empty");
                    }
                    else
                    {
                        EmptySlotIcon = YE_Attributes.ShowStringAttributes(xUiController, "empty_mod_slot", "ui_game_symbol_modded");
                    }
                }
            }
            return EmptySlotIcon;
        }

        /// <summary>
        /// Writes at most notesMaxLine entries, each followed by a newline, and appends
        /// endtextvalue only when entries were cut. For example, ["a","b","c"] with a max of 2
        /// gives "a\nb\n" plus the end text.
        /// </summary>
        public static string GetArrayToString(string[] array, int notesMaxLine, string endtextvalue)
        {
            string s = string.Empty;
            int count = array.Length;
            bool isover = count > notesMaxLine;
            if (isover)
            {
                count = notesMaxLine;
            }

            for (int i = 0; i < count; i++)
            {
                if (i <= array.Length)
                    s += array[i];

                if (i < count)
                    s += "\n";
            }

            if (isover)
            {
                s += endtextvalue;
            }
            return s;
        }

        public static void Add(List<string> _list, string _names, int _limit)
        {
            // Acts as a rolling buffer. At the limit, the oldest entry at index 0 is dropped
            // before adding, so limit 3 with [a,b,c] plus d gives [b,c,d]. A list already above
            // the limit gets nothing added or removed.
            if (_list.Count == _limit)
            {
                _list.RemoveAt(0);
            }
            if (_list.Count < _limit)
            {
                _list.Add(_names);
            }
        }

        /// <summary>
        /// Same output as GetArrayToString but with no end text. Entries past notesMaxLine are
        /// dropped, so with Add this shows the oldest kept entries first.
        /// </summary>
        public static string GetListToString(List<string> _list, int notesMaxLine)
        {
            string s = string.Empty;
            int count = _list.Count;
            bool isover = count > notesMaxLine;
            if (isover)
            {
                count = notesMaxLine;
            }

            for (int i = 0; i < count; i++)
            {
                if (i <= _list.Count)
                    s += _list[i];

                if (i < count)
                    s += "\n";
            }
            return s;
        }
    }
}
