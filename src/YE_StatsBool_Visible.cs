/*
 * Holds the visibility predicates for item, recipe, quest and buff info panels. Each returns true
 * when a given row has data to show, and false on a null argument. Sizing code such as
 * YE_SizeableItemInfoWindow and YE_SizeableCraftingInfoWindow subtracts one row height for each
 * predicate that holds when its stat_ attribute is also on, so changing a predicate changes both
 * what is shown and the computed panel height. For blocks, most property checks read the Block's
 * Properties rather than the item class's.
 */
using System.Collections.Generic;

namespace IxvaVan
{
    public class YE_StatsBool_Visible
    {
        /// <summary>
        /// True when a ShapeTexture property is declared, on the block for block items or on the
        /// item class otherwise.
        /// </summary>
        public static bool HasTextureBackground(ItemClass itemClass)
        {
            bool bHasTexture = false;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    if (itemClass.GetBlock().Properties.Values.ContainsKey("ShapeTexture"))
                    {
                        bHasTexture = true;
                    }
                }
                else
                {
                    if (itemClass.Properties.Values.ContainsKey("ShapeTexture"))
                    {
                        bHasTexture = true;
                    }
                }
            }
            return bHasTexture;
        }

        public static bool HasCraftingSkillBook(XUiC_ItemInfoWindow __instance)
        {
            bool bHasSkillBook = false;
            // Only the property's presence in the player's progression is checked, not its level.
            if (__instance.itemClass != null && __instance.itemClass.Unlocks != "")
            {
                ProgressionValue progressionValue = __instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.itemClass.Unlocks);
                if (progressionValue != null)
                {
                    bHasSkillBook = true;
                }
            }
            return bHasSkillBook;
        }

        public static bool HasMaterial(XUiController xUiController, ItemClass itemClass)
        {
            // The visible_material_always attribute can force true even when the item has no forge
            // category.
            bool bHasMaterial = YE_Attributes.ShowBoolAttributes(xUiController, "visible_material_always", false);
            if (itemClass != null && itemClass.MadeOfMaterial != null)
            {
                string forgeCategory = itemClass.MadeOfMaterial.ForgeCategory;
                if (!string.IsNullOrEmpty(forgeCategory))
                {
                    bHasMaterial = true;
                }
            }
            return bHasMaterial;
        }

        public static bool HasItemType(ItemClass itemClass)
        {
            bool bHasItemType = false;
            // Any group at all counts, regardless of which one.
            if (itemClass != null && itemClass.Groups.Length != 0)
            {
                bHasItemType = true;
            }
            return bHasItemType;
        }

        /// <summary>
        /// Checks whether an ItemType property is declared, not what its value is.
        /// </summary>
        public static bool HasPropertyItemType(ItemClass itemClass)
        {
            bool bHasItemType = false;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    if (itemClass.GetBlock().Properties.Values.ContainsKey("ItemType"))
                    {
                        bHasItemType = true;
                    }
                }
                else
                {
                    if (itemClass.Properties.Values.ContainsKey("ItemType"))
                    {
                        bHasItemType = true;
                    }
                }
            }
            return bHasItemType;
        }

        public static bool HasRepairTools(ItemClass itemClass)
        {
            bool bHasRepairTools = false;
            if (itemClass != null)
            {
                if (itemClass.RepairTools != null && itemClass.RepairTools.Length > 0)
                {
                    bHasRepairTools = true;
                }
            }
            return bHasRepairTools;
        }

        public static bool HasAmmo(ItemClass itemClass)
        {
            bool bHasAmmo = false;
            if (itemClass != null)
            {
                // Only the first action is checked: a ranged action with magazine names gives
                // true, and otherwise a launcher action is checked the same way. Actions must have
                // at least one element here.
                ItemActionRanged actionRanged = itemClass.Actions[0] as ItemActionRanged;
                if (actionRanged != null)
                {
                    if (actionRanged.MagazineItemNames != null && actionRanged.MagazineItemNames.Length != 0)
                    {
                        bHasAmmo = true;
                    }
                }
                else
                {
                    ItemActionLauncher actionLauncher = itemClass.Actions[0] as ItemActionLauncher;
                    if (actionLauncher != null)
                    {
                        if (actionLauncher.MagazineItemNames != null && actionLauncher.MagazineItemNames.Length != 0)
                        {
                            bHasAmmo = true;
                        }
                    }
                }
            }
            return bHasAmmo;
        }

        /// <summary>
        /// The recipe overload checks only the ranged-action case and reads the output item's first
        /// action; an item class with no actions gives false.
        /// </summary>
        public static bool HasAmmo(Recipe recipe)
        {
            bool bHasAmmo = false;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass.Actions.Length != 0)
                {
                    ItemValue itemValue = new ItemValue(recipe.itemValueType, false);
                    ItemActionRanged actionRanged = itemValue.ItemClass.Actions[0] as ItemActionRanged;
                    if (actionRanged != null)
                    {
                        if (actionRanged.MagazineItemNames != null && actionRanged.MagazineItemNames.Length != 0)
                        {
                            bHasAmmo = true;
                        }
                    }
                }
            }
            return bHasAmmo;
        }

        /// <summary>
        /// True when any recipe that produces this stack's item type has a non-null crafting area
        /// and is not a wildcard forge-category recipe.
        /// </summary>
        public static bool HasCrafted(ItemStack itemStack)
        {
            bool bHasCrafted = false;
            if (itemStack != null && !itemStack.IsEmpty() && itemStack.itemValue != null)
            {
                List<string> craftingAreas = new List<string>();
                foreach (Recipe recipe in XUiM_Recipes.GetRecipes())
                {
                    if (recipe.craftingArea != null && recipe.itemValueType == itemStack.itemValue.type && !recipe.wildcardForgeCategory && !craftingAreas.Contains(recipe.craftingArea))
                    {
                        bHasCrafted = true;
                    }
                }
            }
            return bHasCrafted;
        }

        /// <summary>
        /// Only blocks qualify: either their LootList resolves to a loot container, or, without a
        /// LootList, YE_ItemOthersReturn has a size for the item name.
        /// </summary>
        public static bool HasContainerSize(ItemClass itemClass)
        {
            bool bHasContainer = false;
            if (itemClass != null && itemClass.IsBlock())
            {
                string itemName = itemClass.GetItemName();
                if (itemClass.GetBlock().Properties.Values.ContainsKey("LootList"))
                {
                    string lootList = itemClass.GetBlock().Properties.Values["LootList"];
                    LootContainer lootContainer = LootContainer.GetLootContainer(lootList, true);
                    if (lootContainer != null)
                    {
                        bHasContainer = true;
                    }
                }
                else if (YE_ItemOthersReturn.GetLootContainerSize(itemName) != null)
                {
                    bHasContainer = true;
                }
            }
            return bHasContainer;
        }

        public static bool HasFuelValue(ItemClass itemClass, ItemStack itemStack)
        {
            bool bHasFuel = false;
            if (itemClass != null)
            {
                // The fuel value is read from a fresh ItemValue of the stack's type, so it
                // reflects the type rather than this stack's own value; itemStack must be
                // non-null.
                ItemValue itemValue = new ItemValue(itemStack.itemValue.type, false);
                int fuelValue = ItemClass.GetFuelValue(itemValue);
                if (fuelValue > 0)
                {
                    bHasFuel = true;
                }
            }
            return bHasFuel;
        }

        public static bool HasMods(ItemClass itemClass, ItemStack itemStack)
        {
            bool bHasMods = false;
            if (itemClass != null)
            {
                // Counts slots, not installed mods, so an item with only empty slots still counts.
                if (itemStack.itemValue.CosmeticMods.Length + itemStack.itemValue.Modifications.Length > 0)
                {
                    bHasMods = true;
                }
            }
            return bHasMods;
        }

        /// <summary>
        /// Both branches give true, so the result is true whenever craftingArea is non-null, empty
        /// string included, and the output item class resolves.
        /// </summary>
        public static bool HasCrafted(Recipe recipe)
        {
            bool bHasCrafted = false;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (recipe.craftingArea != null)
                    {
                        if (recipe.craftingArea.Length > 0)
                        {
                            bHasCrafted = true;
                        }
                        else
                        {
                            if (recipe.craftingArea == "")
                            {
                                bHasCrafted = true;
                            }
                        }
                    }
                }
            }
            return bHasCrafted;
        }

        public static bool HasOutputCount(Recipe recipe)
        {
            bool bHasOutput = false;
            // A recipe that makes exactly one item shows no output row.
            if (recipe != null && recipe.count > 1)
            {
                bHasOutput = true;
            }
            return bHasOutput;
        }

        /// <summary>
        /// Matches the tool check in YE_SizeableCraftingInfoWindow.ShowDescriptionHeight, minus
        /// that method's stat_tool flag.
        /// </summary>
        public static bool HasRequiredToolVisible(Recipe recipe)
        {
            bool bHasTool = false;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (recipe.craftingToolType > 0)
                    {
                        ItemClass toolClass = ItemClass.list[recipe.craftingToolType];
                        if (toolClass != null)
                        {
                            bHasTool = true;
                        }
                    }
                }
            }
            return bHasTool;
        }

        /// <summary>
        /// True as soon as any objective is an ObjectiveRandomPOIGoto; quests with no objectives
        /// give false.
        /// </summary>
        public static bool HasQuestPreview(Quest quest)
        {
            if (quest == null)
                return false;
            for (int i = 0; i < quest.Objectives.Count; i++)
            {
                if (quest.Objectives[i] is ObjectiveRandomPOIGoto)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the first cosmetic slot exists but is null or empty, that is, an open slot.
        /// Only index 0 is inspected.
        /// </summary>
        public static bool HasItemCosmeticMods(ItemStack itemStack)
        {
            bool bHasCosmetic = false;
            if (itemStack != null)
            {
                ItemValue[] cosmeticMods = itemStack.itemValue.CosmeticMods;
                if (cosmeticMods != null && cosmeticMods.Length != 0)
                {
                    if (cosmeticMods[0] != null && !cosmeticMods[0].IsEmpty())
                    {
                        bHasCosmetic = false;
                    }
                    else
                    {
                        bHasCosmetic = true;
                    }
                }
            }
            return bHasCosmetic;
        }

        /// <summary>
        /// The reverse of HasItemCosmeticMods: true only when the first cosmetic slot holds a
        /// non-empty mod. A stack with no cosmetic slots gives false for both.
        /// </summary>
        public static bool HasViewItemCosmeticMods(ItemStack itemStack)
        {
            bool bHasCosmetic = false;
            if (itemStack != null)
            {
                ItemValue[] cosmeticMods = itemStack.itemValue.CosmeticMods;
                if (cosmeticMods != null && cosmeticMods.Length != 0)
                {
                    if (cosmeticMods[0] != null && !cosmeticMods[0].IsEmpty())
                    {
                        bHasCosmetic = true;
                    }
                    else
                    {
                        bHasCosmetic = false;
                    }
                }
            }
            return bHasCosmetic;
        }

        /// <summary>
        /// Both branches give true, so this only tests that index i is inside the Modifications
        /// array, whether that slot is filled or not.
        /// </summary>
        public static bool HasItemMods(ItemStack itemStack, int i)
        {
            bool bHasMods = false;
            if (itemStack != null)
            {
                ItemValue[] modifications = itemStack.itemValue.Modifications;
                if (modifications != null && modifications.Length > i)
                {
                    if (modifications[i] != null && !modifications[i].IsEmpty())
                    {
                        bHasMods = true;
                    }
                    else
                    {
                        bHasMods = true;
                    }
                }
            }
            return bHasMods;
        }

        public static bool HasQualityName(ItemStack itemStack)
        {
            bool bHasQuality = false;
            // The inner check repeats the outer one; quality 0 or below gives false.
            if (itemStack != null && itemStack.itemValue.Quality > 0)
            {
                int quality = itemStack.itemValue.Quality;
                if (quality >= 1)
                {
                    bHasQuality = true;
                }
            }
            return bHasQuality;
        }

        public static bool HasQualityName(Recipe recipe)
        {
            bool bHasQuality = false;
            // Decided by the output item class's ShowQualityBar, not by any quality value;
            // GetOutputItemClass must return non-null.
            if (recipe != null && recipe.GetOutputItemClass().ShowQualityBar)
            {
                bHasQuality = true;
            }
            return bHasQuality;
        }

        public static bool HasModQualityName(ItemStack itemStack, ItemClass itemClass)
        {
            bool bHasModQuality = false;
            if (itemStack != null && !itemStack.IsEmpty())
            {
                // The value comes from the item class alone; the stack only needs to be non-null
                // and non-empty.
                int modQuality = YE_ItemModQuality.ModQualityValue(itemClass);
                if (modQuality >= 1)
                {
                    bHasModQuality = true;
                }
            }
            return bHasModQuality;
        }

        public static bool HasModQualityName(Recipe recipe)
        {
            bool bHasModQuality = false;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    int modQuality = YE_ItemModQuality.ModQualityValue(itemClass);
                    if (modQuality >= 1)
                    {
                        bHasModQuality = true;
                    }
                }
            }
            return bHasModQuality;
        }

        /// <summary>
        /// The item class is only null-checked; the lookup uses the name that is passed in.
        /// </summary>
        public static bool HasIsFoundIn(ItemClass itemClass, string itemname)
        {
            bool bHasFoundIn = false;
            if (itemClass != null)
            {
                if (YE_ItemOthersReturn.GetDescriptionNew(itemname) != null)
                {
                    bHasFoundIn = true;
                }
            }
            return bHasFoundIn;
        }

        /// <summary>
        /// True when YE_DynamicProperties.PropertiesIsFoundIn yields non-empty text from the
        /// block's or item's properties.
        /// </summary>
        public static bool HasIsFoundIn(ItemClass itemClass)
        {
            bool bHasFoundIn = false;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    if (!string.IsNullOrEmpty(YE_DynamicProperties.PropertiesIsFoundIn(itemClass.GetBlock().Properties)))
                    {
                        bHasFoundIn = true;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(YE_DynamicProperties.PropertiesIsFoundIn(itemClass.Properties)))
                    {
                        bHasFoundIn = true;
                    }
                }
            }
            return bHasFoundIn;
        }

        public static bool HasUseTools(ItemClass itemClass, string itemname)
        {
            bool bHasUseTools = false;
            if (itemClass != null)
            {
                if (YE_ItemOthersReturn.GetUsedTools(itemname) != null)
                {
                    bHasUseTools = true;
                }
            }
            return bHasUseTools;
        }

        /// <summary>
        /// True only for a locked recipe whose item has unlock-by-skill text; unlocked recipes give
        /// false.
        /// </summary>
        public static bool HasUnlockedByLevel(XUiController xUiController, Recipe recipe)
        {
            bool bHasUnlocked = false;
            if (recipe != null)
            {
                if (recipe != null && !XUiM_Recipes.GetRecipeIsUnlocked(xUiController.xui, recipe))
                {
                    ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                    if (itemClass != null)
                    {
                        string unlockedBySkill = YE_TextForDescriptions.ShowUnlockedBySkill(itemClass);
                        if (!string.IsNullOrEmpty(unlockedBySkill))
                        {
                            bHasUnlocked = true;
                        }
                    }
                }
            }
            return bHasUnlocked;
        }

        /// <summary>
        /// Tests that the array has slots, not that any mod is installed.
        /// </summary>
        public static bool HasItemModsCount(ItemStack itemStack)
        {
            bool bHasModsCount = false;
            if (itemStack != null)
            {
                if (itemStack.itemValue.Modifications.Length != 0)
                {
                    bHasModsCount = true;
                }
            }
            return bHasModsCount;
        }

        /// <summary>
        /// True when ModSlotCount is declared at all, whatever its value.
        /// </summary>
        public static bool HasItemPropertyModsCount(ItemClass itemClass)
        {
            bool bHasModsCount = false;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    if (itemClass.GetBlock().Properties.Values.ContainsKey("ModSlotCount"))
                    {
                        bHasModsCount = true;
                    }
                }
                else
                {
                    if (itemClass.Properties.Values.ContainsKey("ModSlotCount"))
                    {
                        bHasModsCount = true;
                    }
                }
            }
            return bHasModsCount;
        }
    }
}
