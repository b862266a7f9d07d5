/*
 * Computes layout values for a recipe info panel whose height depends on which rows it shows. Each
 * value starts from a default that an XUi controller attribute can override. For a recipe the
 * player has not unlocked, GetUnlockedBy sizes the block of unlock rows. ShowUnlockedPos moves
 * content down by that block's height, and ShowDescriptionHeight shrinks the description by the
 * same amount. The description then loses one stat_height for each YE_StatsBool_Visible predicate
 * that is true and whose stat_ attribute is also on, so those checks must match the rows the panel
 * really shows.
 */
using InControl;
using UnityEngine;

namespace IxvaVan
{
    class YE_SizeableCraftingInfoWindow
    {
        /// <summary>
        /// Returns the index of the last entry with a non-empty name among the first five unlock
        /// entries. An item class reads the list from itself, and a block from its Block. Example:
        /// names "a", "", "b" give 2. Returns 0 when the list is null, empty or has no named
        /// entries, and also when only the first entry has a name.
        /// </summary>
        public static int GetUnlockedBy(ItemClass itemClass)
        {
            int lastUnlockIndex = 0;
            RecipeUnlockData[] unlockedBy = (!itemClass.IsBlock()) ? itemClass.UnlockedBy : itemClass.GetBlock().UnlockedBy;
            if (unlockedBy != null)
            {
                // Capped at five, so entries beyond index 4 never count, even when the array is
                // longer.
                for (int i = 0; i < 5; i++)
                {
                    if (i < unlockedBy.Length)
                    {
                        if (unlockedBy[i].GetName().Length > 0)
                        {
                            lastUnlockIndex = i;
                        }
                    }
                }
            }
            return lastUnlockIndex;
        }

        public static string ShowUnlockedPos(XUiController xUiController, Recipe recipe)
        {
            // Unlocked recipes and a null recipe keep the default position.
            string unlockedPos = YE_Attributes.ShowStringAttributes(xUiController, "unlock_default_pos", "0,0");
            int unlockHeight = YE_Attributes.ShowIntAttributes(xUiController, "unlock_height", 28);
            if (recipe != null)
            {
                if (!XUiM_Recipes.GetRecipeIsUnlocked(xUiController.xui, recipe))
                {
                    var ic = ItemClass.GetForId(recipe.itemValueType);
                    if (ic != null)
                    {
                        int unlockCount = GetUnlockedBy(ic);
                        // One row per counted index plus one more. Example: unlockHeight 28 and
                        // unlockCount 2 give 28*2+28 = 84, so the result is "0,-84".
                        int offset = unlockHeight * unlockCount + unlockHeight;
                        unlockedPos = $"0,-{offset}";
                    }
                }

            }
            return unlockedPos;
        }

        /// <summary>
        /// Starts from desc_base_height (default 281) and subtracts the height of every visible
        /// row. Example: a locked recipe with unlock index 1 and two shown stats, with stat_height
        /// 28, gives 281 - 56 - 56 = 169. With a null recipe the base is returned unchanged.
        /// </summary>
        public static int ShowDescriptionHeight(XUiController xUiController, Recipe recipe, ItemDisplayEntry itemDisplayEntry)
        {
            int desc_base_height = YE_Attributes.ShowIntAttributes(xUiController, "desc_base_height", 281);
            int stat_height = YE_Attributes.ShowIntAttributes(xUiController, "stat_height", 28);

            // Each flag switches whether its stat row counts toward the height; the row's
            // predicate must also hold.
            bool bStatRepair = YE_Attributes.ShowBoolAttributes(xUiController, "stat_repair");
            bool bStatContainer = YE_Attributes.ShowBoolAttributes(xUiController, "stat_container");
            bool bStatMaterial = YE_Attributes.ShowBoolAttributes(xUiController, "stat_material");
            bool bStatAmmo = YE_Attributes.ShowBoolAttributes(xUiController, "stat_ammo");
            bool bStatCrafted = YE_Attributes.ShowBoolAttributes(xUiController, "stat_crafted");
            bool bStatOutput = YE_Attributes.ShowBoolAttributes(xUiController, "stat_output");
            bool bStatTool = YE_Attributes.ShowBoolAttributes(xUiController, "stat_tool");
            bool bStatGroupType = YE_Attributes.ShowBoolAttributes(xUiController, "stat_group_type");
            bool bStatItemType = YE_Attributes.ShowBoolAttributes(xUiController, "stat_item_type");

            if (recipe != null)
            {
                if (!XUiM_Recipes.GetRecipeIsUnlocked(xUiController.xui, recipe))
                {
                    var ic = ItemClass.GetForId(recipe.itemValueType);
                    if (ic != null)
                    {
                        int unlockCount = GetUnlockedBy(ic);
                        // Same unlock block height as ShowUnlockedPos, so the description shrinks
                        // by exactly the amount the content moved down.
                        desc_base_height -= (stat_height * unlockCount + stat_height);
                    }
                }
                var itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (YE_StatsBool_Visible.HasRepairTools(itemClass) && bStatRepair)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasContainerSize(itemClass) && bStatContainer)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasMaterial(xUiController, itemClass) && bStatMaterial)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasAmmo(recipe) && bStatAmmo)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasCrafted(recipe) && bStatCrafted)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasOutputCount(recipe) && bStatOutput)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasItemType(itemClass) && bStatGroupType)
                    {
                        desc_base_height -= stat_height;
                    }
                    if (YE_StatsBool_Visible.HasPropertyItemType(itemClass) && bStatItemType)
                    {
                        desc_base_height -= stat_height;
                    }
                    // An extra fixed reduction; int.Parse throws if the attribute text is not an
                    // integer.
                    if (xUiController.CustomAttributes.ContainsKey("reduced_desc_height"))
                    {
                        desc_base_height -= int.Parse(xUiController.CustomAttributes["reduced_desc_height"]);
                    }
                    // A tool row is counted when the recipe names a tool type above 0 and
                    // ItemClass.list has an entry there.
                    if (recipe.craftingToolType > 0)
                    {
                        var toolClass = ItemClass.list[recipe.craftingToolType];
                        if (toolClass != null && bStatTool)
                        {
                            desc_base_height -= stat_height;
                        }
                    }
                    // The clamp sits inside the itemClass check, so if the item class cannot be
                    // found, an unlock reduction above can leave the value negative.
                    if (desc_base_height < 0)
                    {
                        desc_base_height = 0;
                    }
                }
            }
            return desc_base_height;
        }
    }
}
