/*
 * Rewrites help-window text in two ways. Three tag loops each find the first delimited marker and
 * swap every copy of that exact marker for new text. They repeat until no marker pair is left, an
 * empty marker is met, or a cap on rounds is reached. The icon helpers take a comma list of
 * "name-type" entries: GetBaseSeparator fills in a missing type, GetIconSeparator keeps the names,
 * and GetTypeIconSeparator keeps the type codes and maps them through GetTypeIconReturn. All
 * members are static and keep no state between calls.
 */
using System;
using System.Linq;
using UnityEngine;

namespace IxvaVan
{
    class YE_HelpWindowSeparartor
    {
        /// <summary>
        /// Strips square-bracket tags. Each round takes the first "[" and the next "]" after it and
        /// deletes every copy of that exact tag, so "[FF0000]Hot[-] x[-]" loses "[FF0000]" in round
        /// one and both "[-]" in round two, giving "Hot x". An empty "[]" logs a failure and
        /// returns the text with only the earlier rounds applied.
        /// </summary>
        public static string GetReplaceKeyColor(string text)
        {
            int replaceCount = 0;
            while (true)
            {
                int startIndex = text.IndexOf("[");
                // The search for "]" starts one past "[", so a "]" before the first "[" is
                // skipped. With no "[" the pair test below fails, whatever this search finds.
                int endIndex = text.IndexOf("]", startIndex + 1);
                if (startIndex >= 0 && endIndex >= 0)
                {
                    //取得替換名稱
                    int markedLength = endIndex - startIndex + ("]").Length;
                    int innerLength = endIndex - startIndex - ("[").Length;
                    string markedText = text.Substring(startIndex, markedLength);
                    string innerText = text.Substring(startIndex + ("[").Length, innerLength);
                    string replaceColor = "";
                    //--
                    if (innerText == replaceColor)
                    {
                        Console.WriteLine("Failed: Replace Colors");
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(markedText, replaceColor); //取代
                    replaceCount += 1;
                }
                // Rounds count distinct tags, not removed copies, so 50 rounds can clear far more
                // than 50 tags.
                if (replaceCount >= 50 || startIndex < 0 || endIndex < 0) break;
            }
            return text;
        }
        /// <summary>
        /// Replaces each "&lt;&lt;|key|&gt;&gt;" with texHexColor, then the localized text for key,
        /// then "[-]". A lookup that returns the key itself counts as missing: a warning is logged
        /// and the text is returned with only the earlier rounds applied. At most 40 distinct
        /// markers are handled.
        /// </summary>
        public static string GetReplaceKeyNames(string text, string texHexColor)
        {
            int replaceCount = 0;
            while (true)
            {
                int startIndex = text.IndexOf("<<|");
                int endIndex = text.IndexOf("|>>", startIndex + 1);
                if (startIndex >= 0 && endIndex >= 0)
                {
                    //取得替換名稱
                    int markedLength = endIndex - startIndex + ("|>>").Length;
                    int innerLength = endIndex - startIndex - ("<<|").Length;
                    string markedText = text.Substring(startIndex, markedLength);
                    string innerText = text.Substring(startIndex + ("<<|").Length, innerLength);
                    string replaceName = Localization.Get(innerText, false);
                    //--
                    if (innerText == replaceName)
                    {
                        UnityEngine.Debug.LogWarning("Failed to replace: The name does not exist in Localization.txt");
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(markedText, texHexColor + replaceName + "[-]"); //取代
                    replaceCount += 1;
                }
                if (replaceCount >= 40 || startIndex < 0 || endIndex < 0) break;
            }
            return text;
        }

        /// <summary>
        /// Same scan as the colored overload, but the localized text is inserted with no color
        /// wrapper, and the warning names the missing key.
        /// </summary>
        public static string GetReplaceKeyNames(string text)
        {
            int replaceCount = 0;
            while (true)
            {
                int startIndex = text.IndexOf("<<|");
                int endIndex = text.IndexOf("|>>", startIndex + 1);
                if (startIndex >= 0 && endIndex >= 0)
                {
                    //取得替換名稱
                    int markedLength = endIndex - startIndex + ("|>>").Length;
                    int innerLength = endIndex - startIndex - ("<<|").Length;
                    string markedText = text.Substring(startIndex, markedLength);
                    string innerText = text.Substring(startIndex + ("<<|").Length, innerLength);
                    string replaceName = Localization.Get(innerText, false);
                    //--
                    if (innerText == replaceName)
                    {
                        UnityEngine.Debug.LogWarning("Failed to replace: '"+ innerText +"' The name does not exist in Localization.txt");
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(markedText, replaceName); //取代
                    replaceCount += 1;
                }
                if (replaceCount >= 40 || startIndex < 0 || endIndex < 0) break;
            }
            return text;
        }

        /// <summary>
        /// Makes every entry carry a "-type" part, e.g. "UGS_book,forge-5" becomes
        /// "UGS_book-0,forge-5". An entry containing "-" anywhere is left as it is. Commas are
        /// placed only between entries.
        /// </summary>
        private static string GetBaseSeparator(string iconSeparator)
        {
            string fixGetIconSeparator = string.Empty;
            string[] iconEntries = iconSeparator.Split(',');
            if(iconEntries.Length >= 1)
            {
                for(int i = 0; i<iconEntries.Length; i++)
                {
                    fixGetIconSeparator += iconEntries[i].Contains("-") ? iconEntries[i] : iconEntries[i] + "-0";
                    if (iconEntries.Length > 1 && i < iconEntries.Length - 1)
                    {
                        fixGetIconSeparator += ",";
                    }
                }
            }
            return fixGetIconSeparator;
        }

        /// <summary>
        /// Keeps the text before the first "-" of each entry and turns a leading "UGS_" into
        /// "ui_game_symbol_", so "UGS_book-1,forge" gives "ui_game_symbol_book,forge".
        /// </summary>
        public static string GetIconSeparator(string icon)
        {
            string getIcon = string.Empty;
            string[] iconSeparator = GetBaseSeparator(icon).Split(',');
            if (iconSeparator.Length >= 1)
            {
                for (int i = 0; i < iconSeparator.Length; i++)
                {
                    string[] parameter = iconSeparator[i].Split('-');
                    getIcon += parameter[0].StartsWith("UGS_") ? parameter[0].Replace("UGS_", "ui_game_symbol_") : parameter[0];
                    if (iconSeparator.Length > 1 && i < iconSeparator.Length - 1)
                    {
                        getIcon += ",";
                    }
                }
            }
            return getIcon;
        }

        /// <summary>
        /// Takes the segment between the first and second "-" of each entry as a type code and maps
        /// it to a sprite. "UGS_book-1,forge-5" gives codes "1,5", then
        /// "ui_game_symbol_book,ui_game_symbol_forge". An entry with no type becomes code "0",
        /// which maps to an empty name, so "a,b-3" gives ",ui_game_symbol_cement".
        /// </summary>
        public static string GetTypeIconSeparator(string icon)
        {
            string icons = string.Empty;
            string getIcon = string.Empty;
            string[] iconSeparator = GetBaseSeparator(icon).Split(',');
            if (iconSeparator.Length >= 1)
            {
                for (int i = 0; i < iconSeparator.Length; i++)
                {
                    string[] parameter = iconSeparator[i].Split('-');
                    icons += parameter[1];
                    if (iconSeparator.Length > 1 && i < iconSeparator.Length - 1)
                    {
                        icons += ",";
                    }
                }
                // The codes come from comma-split entries and contain no commas, so this split
                // gives one code per entry, matching the entry count used for comma placement
                // below.
                string[] iconReturn = icons.Split(',');
                for (int ti = 0; ti < iconReturn.Length; ti++)
                {
                    getIcon += GetTypeIconReturn(iconReturn[ti]);
                    if (iconSeparator.Length > 1 && ti < iconSeparator.Length - 1)
                    {
                        getIcon += ",";
                    }
                }
            }
            return getIcon;
        }
        /// <summary>
        /// Unknown codes pass through unchanged, with a leading "UGS_" expanded the same way as in
        /// GetIconSeparator.
        /// </summary>
        public static string GetTypeIconReturn(string icon)
        {
            switch (icon)
            {
                case "0": return "";
                case "1": return "ui_game_symbol_book";
                case "2": return "ui_game_symbol_book_read";
                case "3": return "ui_game_symbol_assemble";
                case "4": return "ui_game_symbol_campfire";
                case "5": return "ui_game_symbol_forge";
                case "6": return "ui_game_symbol_cement";
                case "7": return "ui_game_symbol_workbench";
                case "8": return "ui_game_symbol_chemistry";
                case "9": return "ui_game_symbol_cement";
                case "10": return "ui_game_symbol_bundle";
                case "11": return "ui_game_symbol_all_blocks";
                case "12": return "ui_game_symbol_misc_crafting";
                case "13": return "ui_game_symbol_gunsmithing";
                case "14": return "ui_game_symbol_tool_smithing";
                default:
                    if (icon.StartsWith("UGS_"))
                    {
                        return icon.Replace("UGS_", "ui_game_symbol_");
                    }
                    else return icon;
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive. Any string not listed gives false.
        /// </summary>
        public static bool GetArrows(string arrow)
        {
            switch (arrow)
            {
                case "ArrowTop":
                case "ArrowRight":
                case "ArrowLeft":
                case "ArrowDown":
                case "ArrowRightTop":
                case "ArrowLeftTop":
                case "ArrowRightDown":
                case "ArrowLeftDown":
                case "Split":
                case "S":
                    return true;
            }
            return false;
        }
    }
}
