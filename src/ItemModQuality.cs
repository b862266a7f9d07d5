/*
 * Reads an item class's "ModQuality" property, expected as "T1" to "T7", and turns it into a tier
 * number or a tier color string. A second property, "ModViewQuality", is parsed as a flag. A null
 * item, a missing property or an unmatched value falls back to 0, "0,0,0,0" and true. One static
 * color formatter is shared by all calls.
 */
using UnityEngine;

namespace IxvaVan
{
    class YE_ItemModQuality
    {
        private static readonly CachedStringFormatterXuiRgbaColor durabilitycolorFormatter = new CachedStringFormatterXuiRgbaColor();
        /// <summary>
        /// Compares the value with "T1" through "T7" in turn. "T3" gives 3, while "T8", "t3" or "
        /// T3" give 0.
        /// </summary>
        public static int ModQualityValue(ItemClass itemClass)
        {
            int values = 0;
            int ModQualityMax = 7;
            if (itemClass != null)
            {
                if (itemClass.Properties.Values.ContainsKey("ModQuality"))
                {
                    string getItemQualityNumber = itemClass.Properties.Values["ModQuality"];
                    for (int tier = 1; tier <= ModQualityMax; tier++)
                    {
                        if (getItemQualityNumber == "T" + tier.ToString())
                        {
                            values = tier;
                        }
                    }
                }
            }
            return values;
        }
        public static string HasProperties(ItemClass itemClass)
        {
            string values = "0,0,0,0";
            int ModQualityMax = 7;
            if (itemClass != null)
            {
                if (itemClass.Properties.Values.ContainsKey("ModQuality"))
                {
                    string getItemQualityNumber = itemClass.Properties.Values["ModQuality"];
                    for (int tier = 1; tier <= ModQualityMax; tier++)
                    {
                        Color32 color = Color.white;
                        if (getItemQualityNumber == "T" + tier.ToString())
                        {
                            color = QualityInfo.GetTierColor(tier);
                            values = durabilitycolorFormatter.Format(color);
                        }
                    }
                }
            }
            return values;
        }
        public static bool HasViewProperties(ItemClass itemClass)
        {
            bool values = true;
            if (itemClass != null)
            {
                if (itemClass.Properties.Values.ContainsKey("ModViewQuality"))
                {
                    // bool.Parse accepts only "true" or "false", ignoring case and surrounding
                    // whitespace. Any other value throws FormatException.
                    values = bool.Parse(itemClass.Properties.Values["ModViewQuality"]);
                }
            }
            return values;
        }
    }
}
