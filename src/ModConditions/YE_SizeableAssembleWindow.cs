/*
 * Computes layout values for an item info window whose stats block grows with the item. Both
 * methods read a per-row height and six row flags from the controller's attributes through
 * YE_Attributes. The base number of stat rows comes from YourEndGlobalSettings.StatsCount. Each
 * optional row counts only when its flag is set and the matching YE_StatsBool_Visible check passes
 * for the item. ShowStatsPos turns the total into a negative offset string, and
 * ShowDescriptionHeight adds it to a base height, so both must apply the same row rules to stay
 * aligned.
 */
using Platform;
using UnityEngine;
using IxvaVan.Controllers;

namespace IxvaVan.ModConditions
{
    internal class YE_SizeableAssembleWindow
    {
        public static string ShowStatsPos(XUiController xUiController, ItemStack itemStack, ItemDisplayEntry itemDisplayEntry)
        {
            // Returned unchanged when there is no item; the default is "0,0".
            string value = YE_Attributes.ShowStringAttributes(xUiController, "min_stats_pos", "0,0");
            bool stat_repair = YE_Attributes.ShowBoolAttributes(xUiController, "stat_repair");
            bool stat_material = YE_Attributes.ShowBoolAttributes(xUiController, "stat_material");
            bool stat_ammo = YE_Attributes.ShowBoolAttributes(xUiController, "stat_ammo");
            bool stat_crafted = YE_Attributes.ShowBoolAttributes(xUiController, "stat_crafted");
            bool stat_group_type = YE_Attributes.ShowBoolAttributes(xUiController, "stat_group_type");
            bool stat_item_type = YE_Attributes.ShowBoolAttributes(xUiController, "stat_item_type");

            if (itemStack != null)
            {
                // Each row is 36 high unless a stat_height attribute says otherwise.
                int stat_height = YE_Attributes.ShowIntAttributes(xUiController, "stat_height", 36);
                int statsCount = YourEndGlobalSettings.StatsCount(itemDisplayEntry);
                // Example: 5 stats at 36 each give 180 before any optional rows.
                int statsHeight = stat_height * statsCount;

                // Each optional block adds one row height only when both its flag and its item
                // check are true. The blocks simply add up, so their order does not matter.
                if (YE_StatsBool_Visible.HasRepairTools(itemStack.itemValue.ItemClass) && stat_repair)
                {
                    statsHeight += stat_height;
                }
                if (YE_StatsBool_Visible.HasMaterial(xUiController, itemStack.itemValue.ItemClass) && stat_material)
                {
                    statsHeight += stat_height;
                }
                if (YE_StatsBool_Visible.HasAmmo(itemStack.itemValue.ItemClass) && stat_ammo)
                {
                    statsHeight += stat_height;
                }
                if (YE_StatsBool_Visible.HasCrafted(itemStack) && stat_crafted)
                {
                    statsHeight += stat_height;
                }
                if (YE_StatsBool_Visible.HasItemType(itemStack.itemValue.ItemClass) && stat_group_type)
                {
                    statsHeight += stat_height;
                }
                if (YE_StatsBool_Visible.HasPropertyItemType(itemStack.itemValue.ItemClass) && stat_item_type)
                {
                    statsHeight += stat_height;
                }

                // Produces a negative vertical offset. For example, 5 stats plus a repair row at
                // 36 each give "0,-216".
                value = string.Format("0,-{0}", statsHeight);
            }

            return value;
        }

        public static int ShowDescriptionHeight(XUiController xUiController, ItemStack itemStack, ItemDisplayEntry itemDisplayEntry)
        {
            // The defaults are a base of 400 and rows of 36. With no item, the base height is
            // returned as is.
            int desc_base_height = YE_Attributes.ShowIntAttributes(xUiController, "desc_base_height", 400);
            int stat_height = YE_Attributes.ShowIntAttributes(xUiController, "stat_height", 36);
            bool stat_repair = YE_Attributes.ShowBoolAttributes(xUiController, "stat_repair");
            bool stat_material = YE_Attributes.ShowBoolAttributes(xUiController, "stat_material");
            bool stat_ammo = YE_Attributes.ShowBoolAttributes(xUiController, "stat_ammo");
            bool stat_crafted = YE_Attributes.ShowBoolAttributes(xUiController, "stat_crafted");
            bool stat_group_type = YE_Attributes.ShowBoolAttributes(xUiController, "stat_group_type");
            bool stat_item_type = YE_Attributes.ShowBoolAttributes(xUiController, "stat_item_type");

            if (itemStack != null) 
            {
                int statsCount = YourEndGlobalSettings.StatsCount(itemDisplayEntry);
                int statsHeight = stat_height * statsCount;
                // Example: 400 + 5 * 36 = 580. Adding ammo and crafted rows would then give 652.
                desc_base_height = desc_base_height + statsHeight;

                // These are the same six checks as in ShowStatsPos, so the height and the offset
                // grow together.
                if (YE_StatsBool_Visible.HasRepairTools(itemStack.itemValue.ItemClass) && stat_repair)
                {
                    desc_base_height += stat_height;
                }
                if (YE_StatsBool_Visible.HasMaterial(xUiController, itemStack.itemValue.ItemClass) && stat_material)
                {
                    desc_base_height += stat_height;
                }
                if (YE_StatsBool_Visible.HasAmmo(itemStack.itemValue.ItemClass) && stat_ammo)
                {
                    desc_base_height += stat_height;
                }
                if (YE_StatsBool_Visible.HasCrafted(itemStack) && stat_crafted)
                {
                    desc_base_height += stat_height;
                }
                if (YE_StatsBool_Visible.HasItemType(itemStack.itemValue.ItemClass) && stat_group_type)
                {
                    desc_base_height += stat_height;
                }
                if (YE_StatsBool_Visible.HasPropertyItemType(itemStack.itemValue.ItemClass) && stat_item_type)
                {
                    desc_base_height += stat_height;
                }
            }

            return desc_base_height;
        }
    }
}
