/*
 * Colors a stat string using three colors and a flag read from the controller's attributes, each
 * color call given a hex fallback. When the flag is set, the text is returned untouched. Otherwise
 * StatColor recolors signed parts inside parentheses, and StatBuffColor recolors bare signs.
 */
using System;
using System.Linq;
using UnityEngine;

namespace IxvaVan
{
	class YE_Method_ReplaceStatColor
	{
        //=====================================================
        public static string StatColor(XUiController controller, string stat)
		{
            string Value = string.Empty;

            string stat_base_color = YE_Attributes.ShowColorToHexAttributes(controller, "stat_base_color", "[DECEA3]");
            string stat_increase_color = YE_Attributes.ShowColorToHexAttributes(controller, "stat_increase_color", "[00FF00]");
            string stat_decrease_color = YE_Attributes.ShowColorToHexAttributes(controller, "stat_decrease_color", "[FF0000]");
            bool default_stat_value_color = YE_Attributes.ShowBoolAttributes(controller, "default_stat_value_color");

            if (default_stat_value_color)
            {
                Value = stat;
            }
            else
            {
                // With the fallback colors, "10 (+2)" becomes "[DECEA3]10
                // [DECEA3]([00FF00]+2[DECEA3])". Every ")" in the text is recolored, and "(+" wins
                // over "(-" when both appear.
                if (stat.Contains("(+"))
                {
                    Value = stat_base_color + stat.Replace("(+", stat_base_color + "(" + stat_increase_color + "+").Replace(")", stat_base_color + ")");
                }
                else if (stat.Contains("(-"))
                {
                    Value = stat_base_color + stat.Replace("(-", stat_base_color + "(" + stat_decrease_color + "-").Replace(")", stat_base_color + ")");
                }
                else
                {
                    Value = stat_base_color + stat;
                }
            }
            return Value;
        }
        //--

        public static string StatBuffColor(XUiController controller, string stat)
        {
            string Value = string.Empty;

            string stat_base_color = YE_Attributes.ShowColorToHexAttributes(controller, "stat_base_color", "[DECEA3]");
            string stat_increase_color = YE_Attributes.ShowColorToHexAttributes(controller, "stat_increase_color", "[00FF00]");
            string stat_decrease_color = YE_Attributes.ShowColorToHexAttributes(controller, "stat_decrease_color", "[FF0000]");
            bool default_stat_value_color = YE_Attributes.ShowBoolAttributes(controller, "default_stat_value_color");

            if (default_stat_value_color)
            {
                Value = stat;
            }
            else
            {
                // Every "+" gets the increase color in front of it, so "+10%" gives
                // "[00FF00]+10%". "-" is only checked when there is no "+", and neither sign
                // branch adds the base color prefix.
                if (stat.Contains("+"))
                {
                    Value = stat.Replace("+", stat_increase_color + "+");
                }
                else if (stat.Contains("-"))
                {
                    Value = stat.Replace("-", stat_decrease_color + "-");
                }
                else
                {
                    Value = stat_base_color + stat;
                }
            }
            return Value;
        }
    }
}
