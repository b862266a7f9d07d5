/*
 * Computes layout values for an item info panel from the item's class, its stack and the panel
 * controller's attributes. HasModsPos and ShowModHeight adjust position and background when the
 * stack has mod slots. ShowDescriptionHeight starts from a base height and subtracts one row for
 * each visible stat: first the count from YourEndGlobalSettings.StatsCount, then each
 * YE_StatsBool_Visible predicate combined with its stat_ attribute, then an optional "more stats"
 * block. The result is clamped at zero.
 */
using System.Collections.Generic;
using UnityEngine;
using static IxvaVan.YE_Stats_Property;

namespace IxvaVan
{
    class YE_SizeableItemInfoWindow
    {
        public static string HasModsPos(XUiController xUiController, ItemClass itemClass, ItemStack itemStack)
        {
            string sHasModPos = "0,0";
            if (itemClass != null)
            {
                // Counts slots, not installed mods: a stack with any cosmetic or modification
                // slot, filled or empty, gets the has_mod_pos offset. itemStack must be non-null
                // once itemClass is.
                if (itemStack.itemValue.CosmeticMods.Length + itemStack.itemValue.Modifications.Length > 0)
                {
                    sHasModPos = YE_Attributes.ShowStringAttributes(xUiController, "has_mod_pos", "0,0");
                }
            }

            return sHasModPos;
        }
        
        public static int ShowModHeight(XUiController xUiController, ItemClass itemClass, ItemStack itemStack)
        {
            // With both defaults at 330, a stack with mod slots gives 330 - 330 = 0 unless the
            // attributes set different values.
            int bg_base_height = YE_Attributes.ShowIntAttributes(xUiController, "background_height", 330);
            if (itemClass != null)
            {
                if (YE_StatsBool_Visible.HasMods(itemClass, itemStack))
                {
                    bg_base_height -= YE_Attributes.ShowIntAttributes(xUiController, "hasmod_background_height", 330);
                }
            }

            return bg_base_height;
        }

        public static int ShowDescriptionHeight(XUiController xUiController, ItemStack itemStack, ItemClass itemClass, ItemDisplayEntry itemDisplayEntry)
        {
            // Example: base 400, stat_height 36 and StatsCount 3 give 400 - 108 = 292, before any
            // predicate rows are taken off.
            int desc_base_height = YE_Attributes.ShowIntAttributes(xUiController, "desc_base_height", 400);
            int stat_height = YE_Attributes.ShowIntAttributes(xUiController, "stat_height", 36);
            // The mod row uses its own height, which defaults to 0, so it reduces nothing until
            // the attribute is set.
            int stat_mod_height = YE_Attributes.ShowIntAttributes(xUiController, "stat_mod_height", 0);

            bool bStatMod = YE_Attributes.ShowBoolAttributes(xUiController, "stat_mod");
            bool bStatRepair = YE_Attributes.ShowBoolAttributes(xUiController, "stat_repair");
            bool bStatFuel = YE_Attributes.ShowBoolAttributes(xUiController, "stat_fuel");
            bool bStatContainer = YE_Attributes.ShowBoolAttributes(xUiController, "stat_container");
            bool bStatMaterial = YE_Attributes.ShowBoolAttributes(xUiController, "stat_material");
            bool bStatAmmo = YE_Attributes.ShowBoolAttributes(xUiController, "stat_ammo");
            bool bStatCrafted = YE_Attributes.ShowBoolAttributes(xUiController, "stat_crafted");
            bool bStatGroupType = YE_Attributes.ShowBoolAttributes(xUiController, "stat_group_type");
            bool bStatItemType = YE_Attributes.ShowBoolAttributes(xUiController, "stat_item_type");
            // The default false turns the extra stats block off unless the panel enables it.
            bool bMoreStats = YE_Attributes.ShowBoolAttributes(xUiController, "more_stats", false);

            if (itemClass != null)
            {
                // Stats counted here come from the display entry; the predicates below cover rows
                // outside that list.
                int stats_count = YourEndGlobalSettings.StatsCount(itemDisplayEntry);
                int stats_multi = stat_height * stats_count;

                desc_base_height -= stats_multi;

                if (YE_StatsBool_Visible.HasMods(itemClass, itemStack) && bStatMod)
                {
                    desc_base_height -= stat_mod_height;
                }
                if (YE_StatsBool_Visible.HasRepairTools(itemClass) && bStatRepair)
                {
                    desc_base_height -= stat_height;
                }
                if (YE_StatsBool_Visible.HasFuelValue(itemClass, itemStack) && bStatFuel)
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
                if (YE_StatsBool_Visible.HasAmmo(itemClass) && bStatAmmo)
                {
                    desc_base_height -= stat_height;
                }
                if (YE_StatsBool_Visible.HasCrafted(itemStack) && bStatCrafted)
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
                if(xUiController.CustomAttributes.ContainsKey("reduced_desc_height"))
                {
                    // Extra fixed reduction; int.Parse throws if the attribute text is not an
                    // integer.
                    desc_base_height -= int.Parse(xUiController.CustomAttributes["reduced_desc_height"]);
                }
                if(bMoreStats)
                {
                    // SetMoreStats_Text must run before MoreDisplayStats is read, because it
                    // refills that shared list for this item class.
                    YE_Stats_Property.SetMoreStats_Text(itemClass);
                    List<DisplayStatsText> list = YE_Stats_Property.MoreDisplayStats;
                    int statCount = YE_Stats_Property.GetStatTextCount(list);
                    int multi = stat_height * statCount;
                    desc_base_height -= multi;
                }
                // The clamp only applies when itemClass is non-null; with a null class the base
                // height is returned untouched.
                if (desc_base_height < 0)
                {
                    desc_base_height = 0;
                }
            }

            return desc_base_height;
        }
    }
}
