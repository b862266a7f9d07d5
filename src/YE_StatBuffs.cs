/*
 * Turns buff effect text into title, value and icon triples held in the shared static list
 * _DisplayTextBuffs. Both builders replace the list on each call, so callers read it right after
 * building. StatsInfoFromBuff collects info strings from a notification's buff effects.
 * StatsInfoBuff takes ready text, strips the two tag strings and splits it into lines.
 * GetStatsBuffs splits each line at its first colon.
 */
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVan
{
    class YE_StatBuffs
    {
        /// <summary>
        /// Shared between both builders and readers such as YE_StatsBuffInfoWindow; whichever
        /// builder ran last decides its contents.
        /// </summary>
        public static List<DisplayTextBuffs> _DisplayTextBuffs;

        public static void StatsInfoFromBuff(EntityPlayerLocal _localPlayer, EntityUINotification notification, BuffValue overridenBuff)
        {
            // With no local player, the previous list is left in place.
            if (_localPlayer != null)
            {
                _DisplayTextBuffs = new List<DisplayTextBuffs>();

                BuffValue buffValue =  notification.Buff;
                List<string> stringList = new List<string>();
                if (buffValue.BuffClass != null && buffValue.BuffClass.Effects != null && buffValue.BuffClass.Effects.EffectGroups != null && buffValue.BuffClass.Effects.EffectGroups.Count > 0)
                {
                    for (int groupIndex = 0; groupIndex < buffValue.BuffClass.Effects.EffectGroups.Count; ++groupIndex)
                    {
                        for (int effectIndex = 0; effectIndex < buffValue.BuffClass.Effects.EffectGroups[groupIndex].PassiveEffects.Count; ++effectIndex)
                        {
                            // Every passive effect in every group appends its own lines to
                            // stringList, with the buff duration passed along; null effects are
                            // skipped.
                            buffValue.BuffClass.Effects.EffectGroups[groupIndex].PassiveEffects[effectIndex]?.AddColoredInfoStrings(ref stringList, (float)buffValue.DurationInSeconds);
                        }
                    }
                }
                for(int i = 0; i < stringList.Count; i++)
                {
                    // A line without a colon gives an empty Title and Values and the icon "stat_".
                    // A line with one gets its localized text before the colon.
                    _DisplayTextBuffs.Add(new DisplayTextBuffs() { 
                        Title = !string.IsNullOrEmpty(GetStatsBuffs(stringList[i], true)) ? Localization.Get(GetStatsBuffs(stringList[i], true)) : "",
                        Values = GetStatsBuffs(stringList[i]),
                        Icon = "stat_" + GetStatsBuffs(stringList[i], true)
                    });
                }
            }
        }

        public static void StatsInfoBuff(string buffsValues)
        {
            // Tags are stripped from the whole text before the split; the per-line Replace below
            // then finds none left.
            string replaceText = buffsValues.Replace("[DECEA3]", "").Replace("[-]", "");
            _DisplayTextBuffs = new List<DisplayTextBuffs>();
            List<string> stringList = new List<string>();
            foreach (string line in replaceText.Split('\n'))
            {
                string display_line = line.Replace("[DECEA3]", "").Replace("[-]", "");
                stringList.Add(display_line);
            }
            for (int i = 0; i < stringList.Count; i++)
            {
                // Empty lines, including the one after a trailing newline, produce no entry.
                if(!string.IsNullOrEmpty(stringList[i]))
                {
                    _DisplayTextBuffs.Add(new DisplayTextBuffs()
                    {
                        Title = Localization.Get(GetStatsBuffs(stringList[i], true)),
                        Values = GetStatsBuffs(stringList[i]),
                        Icon = "buff_" + GetStatsBuffs(stringList[i], true)
                    });
                }
            }
        }

        /// <summary>
        /// Splits at the first colon. Example: "Health: +10" gives the title "Health" and the
        /// values " +10" with its leading space, and later colons stay in the values. Returns ""
        /// when there is no colon.
        /// </summary>
        public static string GetStatsBuffs(string name, bool title = false)
        {
            int index = name.IndexOf(":");

            if (index < 0)
                return "";
            if (string.IsNullOrEmpty(name))
                return "";
            return title ? name.Substring(0, index) : name.Substring(index + 1, name.Length - (index + 1));
        }

        /// <summary>
        /// One display row: Title is localized text, Values is the raw text after the colon, and
        /// Icon is a prefixed sprite name built from the unlocalized title.
        /// </summary>
        public struct DisplayTextBuffs
        {
            public string Title { get; set; }
            public string Values { get; set; }
            public string Icon { get; set; }
        }
    }
}
