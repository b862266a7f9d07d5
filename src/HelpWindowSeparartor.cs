using System;
using System.Linq;
using UnityEngine;

namespace IxvaVan
{
    class YE_HelpWindowSeparartor
    {
        public static string GetReplaceKeyColor(string text)
        {
            int i1 = 0;
            while (true)
            {
                int replace01 = text.IndexOf("[");
                int replace02 = text.IndexOf("]", replace01 + 1);
                if (replace01 >= 0 && replace02 >= 0)
                {
                    //取得替換名稱
                    int y1 = replace02 - replace01 + ("]").Length;
                    int y2 = replace02 - replace01 - ("[").Length;
                    string getNameKey = text.Substring(replace01, y1);
                    string replaceKey = text.Substring(replace01 + ("[").Length, y2);
                    string replaceColor = "";
                    //--
                    if (replaceKey == replaceColor)
                    {
                        Console.WriteLine("Failed: Replace Colors");
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(getNameKey, replaceColor); //取代
                    i1 += 1;
                }
                if (i1 >= 50 || replace01 < 0 || replace02 < 0) break;
            }
            return text;
        }
        public static string GetReplaceKeyNames(string text, string texHexColor)
        {
            int i1 = 0;
            while (true)
            {
                int replace01 = text.IndexOf("<<|");
                int replace02 = text.IndexOf("|>>", replace01 + 1);
                if (replace01 >= 0 && replace02 >= 0)
                {
                    //取得替換名稱
                    int y1 = replace02 - replace01 + ("|>>").Length;
                    int y2 = replace02 - replace01 - ("<<|").Length;
                    string getNameKey = text.Substring(replace01, y1);
                    string replaceKey = text.Substring(replace01 + ("<<|").Length, y2);
                    string replaceName = Localization.Get(replaceKey, false);
                    //--
                    if (replaceKey == replaceName)
                    {
                        UnityEngine.Debug.LogWarning("Failed to replace: The name does not exist in Localization.txt");
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(getNameKey, texHexColor + replaceName + "[-]"); //取代
                    i1 += 1;
                }
                if (i1 >= 40 || replace01 < 0 || replace02 < 0) break;
            }
            return text;
        }

        public static string GetReplaceKeyNames(string text)
        {
            int i1 = 0;
            while (true)
            {
                int replace01 = text.IndexOf("<<|");
                int replace02 = text.IndexOf("|>>", replace01 + 1);
                if (replace01 >= 0 && replace02 >= 0)
                {
                    //取得替換名稱
                    int y1 = replace02 - replace01 + ("|>>").Length;
                    int y2 = replace02 - replace01 - ("<<|").Length;
                    string getNameKey = text.Substring(replace01, y1);
                    string replaceKey = text.Substring(replace01 + ("<<|").Length, y2);
                    string replaceName = Localization.Get(replaceKey, false);
                    //--
                    if (replaceKey == replaceName)
                    {
                        UnityEngine.Debug.LogWarning("Failed to replace: '"+ replaceKey +"' The name does not exist in Localization.txt");
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(getNameKey, replaceName); //取代
                    i1 += 1;
                }
                if (i1 >= 40 || replace01 < 0 || replace02 < 0) break;
            }
            return text;
        }

        private static string GetBaseSeparator(string iconSeparator)
        {
            string fixGetIconSeparator = string.Empty;
            string[] iconSeparator_ = iconSeparator.Split(',');
            if(iconSeparator_.Length >= 1)
            {
                for(int i = 0; i<iconSeparator_.Length; i++)
                {
                    fixGetIconSeparator += iconSeparator_[i].Contains("-") ? iconSeparator_[i] : iconSeparator_[i] + "-0";
                    if (iconSeparator_.Length > 1 && i < iconSeparator_.Length - 1)
                    {
                        fixGetIconSeparator += ",";
                    }
                }
            }
            return fixGetIconSeparator;
        }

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
