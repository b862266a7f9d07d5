/*
 * Collects an item's custom properties whose keys start with "stat_" into a static list of name,
 * value and icon records. It also exposes count and per-index getters for UI bindings. The getters
 * take the list as an argument, such as MoreDisplayStats after SetMoreStats_Text has filled it.
 * HasStats checks for any such key without building records.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IxvaVan
{
    internal class YE_Stats_Property
    {
        public struct DisplayStatsText
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public string Icon { get; set; }
        }

        /// <summary>
        /// Shared static state. It is null until SetMoreStats_Text first runs with a class, and
        /// each such call replaces it rather than merging. A null class leaves the previous list in
        /// place.
        /// </summary>
        public static List<DisplayStatsText> MoreDisplayStats;
        public static void SetMoreStats_Text(ItemClass itemClass)
        {
            if (itemClass != null)
            {
                MoreDisplayStats = new List<DisplayStatsText>();
                List<string> statProperties = new List<string>();
                // Keys are copied to a list and then filtered by the "stat_" prefix, so only these
                // properties become records.
                itemClass.Properties.Values.Dict.Keys.ToList().ForEach(delegate (string p)
                {
                    if (p.StartsWith("stat_")) statProperties.Add(p);
                });

                foreach (string stats in statProperties)
                {
                    if (itemClass.Properties.Contains(stats))
                    {
                        // Name is the localized key, Value is the property text, localized unless
                        // Params1 says otherwise, and Icon is the raw key. For example,
                        // "stat_weight" gives Icon "stat_weight".
                        MoreDisplayStats.Add(new DisplayStatsText
                        {
                            Name = Localization.Get(stats),
                            Value = GetValueString(itemClass.Properties, stats, true),
                            Icon = stats
                        });
                    }
                }
            }
        }

        public static bool HasStats(ItemClass itemClass)
        {
            if (itemClass != null)
            {
                List<string> statProperties = new List<string>();
                itemClass.Properties.Values.Dict.Keys.ToList().ForEach(delegate (string p)
                {
                    if (p.StartsWith("stat_")) statProperties.Add(p);
                });
                // True as soon as at least one "stat_" key exists; no records are built.
                if (statProperties.Count > 0)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// A Params1 entry for the property overrides defaultValue through bool.Parse. "true" or
        /// "false" is accepted in any case, while other text throws FormatException. When the
        /// result is false, the raw value text is returned; when true, the localized string is
        /// returned.
        /// </summary>
        public static string GetValueString(DynamicProperties dynamicProperties, string stringProperty, bool defaultValue)
        {
            if (dynamicProperties.Params1.ContainsKey(stringProperty))
            {
                defaultValue = bool.Parse(dynamicProperties.Params1[stringProperty]);
            }
            if (!defaultValue)
            {
                return dynamicProperties.Values[stringProperty];
            }
            return dynamicProperties.GetLocalizedString(stringProperty);
        }

        /// <summary>
        /// A null list counts as 0 entries.
        /// </summary>
        public static int GetStatTextCount(List<DisplayStatsText> _DisplayStats)
        {
            int StatCount = 0;
            if (_DisplayStats == null) StatCount = 0;

            if (_DisplayStats != null) StatCount = _DisplayStats.Count;

            return StatCount;
        }

        /// <summary>
        /// Returns "" for a null list, an index at or past Count, or a null field; the value and
        /// icon getters below follow the same rule.
        /// </summary>
        public static string GetStatTextTitle(List<DisplayStatsText> _DisplayStats, int index)
        {
            if (_DisplayStats == null || !(_DisplayStats.Count > index)) return "";
            else
            if (_DisplayStats[index].Name != null) return _DisplayStats[index].Name;
            else
            return "";
        }

        public static string GetStatTextValue(List<DisplayStatsText> _DisplayStats, int index)
        {
            if (_DisplayStats == null || !(_DisplayStats.Count > index)) return "";
            else
            if (_DisplayStats[index].Value != null) return _DisplayStats[index].Value;
            else
            return "";
        }

        public static string GetStatTextIcon(List<DisplayStatsText> _DisplayStats, int index)
        {
            if (_DisplayStats == null || !(_DisplayStats.Count > index)) return "";
            else
            if (_DisplayStats[index].Icon != null) return _DisplayStats[index].Icon;
            else
            return "";
        }
    }
}
