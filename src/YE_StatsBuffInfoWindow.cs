/*
 * Reads rows from the buff list built by YE_StatBuffs and sizes the buff info panel to fit. The
 * accessors return "" instead of throwing for a null list or an index past the end, so a panel can
 * bind more slots than there are rows. BuffDescriptionHeight subtracts one stat row per buff, up
 * to stat_count_max.
 */
using InControl;
using System.Collections.Generic;

namespace IxvaVan
{
    class YE_StatsBuffInfoWindow
    {
        /// <summary>
        /// A null list counts as 0 rows.
        /// </summary>
        public static int GetStatBuffCount(List<YE_StatBuffs.DisplayTextBuffs> _DisplayStats)
        {
            int iReturn = 0;

            if (_DisplayStats == null)
            {
                iReturn = 0;
            }
            if (_DisplayStats != null)
            {
                iReturn = _DisplayStats.Count;
            }

            return iReturn;
        }

        public static string GetStatBuffTextTitle(List<YE_StatBuffs.DisplayTextBuffs> _DisplayStats, int index)
        {
            if (_DisplayStats == null || _DisplayStats.Count <= index)
                return "";
            if (_DisplayStats[index].Title != null)
                return _DisplayStats[index].Title;
            return "";
        }
        public static string GetStatBuffTextIcon(List<YE_StatBuffs.DisplayTextBuffs> _DisplayStats, int index)
        {
            if (_DisplayStats == null || _DisplayStats.Count <= index)
                return "";
            if (_DisplayStats[index].Icon != null)
                return _DisplayStats[index].Icon;
            return "";
        }
        public static string GetStatBuffTextValue(XUiController xUiController, List<YE_StatBuffs.DisplayTextBuffs> _DisplayStats, int index)
        {
            if (_DisplayStats == null || _DisplayStats.Count <= index)
                return "";
            // Values pass through YE_Method_ReplaceStatColor.StatBuffColor with this controller
            // before being shown; titles and icons do not.
            if (_DisplayStats[index].Values != null)
                return YE_Method_ReplaceStatColor.StatBuffColor(xUiController, _DisplayStats[index].Values);
            return "";
        }

        public static int BuffDescriptionHeight(XUiController xUiController, List<YE_StatBuffs.DisplayTextBuffs> _DisplayStats)
        {
            int desc_base_height = YE_Attributes.ShowIntAttributes(xUiController, "desc_base_height", 400);
            int stat_height = YE_Attributes.ShowIntAttributes(xUiController, "stat_height", 36);
            int iStatCountMax = YE_Attributes.ShowIntAttributes(xUiController, "stat_count_max", 10);

            // Rows beyond the cap take no space. Example: 12 buffs with stat_count_max 10 and
            // stat_height 36 give 400 - 360 = 40.
            int count = YE_StatsBuffInfoWindow.GetStatBuffCount(_DisplayStats) > iStatCountMax ? iStatCountMax : YE_StatsBuffInfoWindow.GetStatBuffCount(_DisplayStats);
            int stat_multi = stat_height * count;

            desc_base_height -= stat_multi;

            if (xUiController.CustomAttributes.ContainsKey("reduced_desc_height"))
            {
                desc_base_height -= int.Parse(xUiController.CustomAttributes["reduced_desc_height"]);
            }

            // There is no clamp at zero here, so a large reduced_desc_height can make the result
            // negative.
            return desc_base_height;
        }
    }
}
