using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Security.Policy;
using UnityEngine;

namespace IxvaVan
{
    class YE_QuestPreviewHelpers
    {
        //============================================
        //Get.
        public static string GetTier(string text)
        {
            //GALMEVO note: 只回傳層級階級.
            if (!string.IsNullOrEmpty(text))
            {
                string xuiTier = Localization.Get("xuiTier", false).ToUpper();
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);
                string[] rom = { "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };
                for (int i = 0; i < rom.Length; i++)
                {
                    if (text.Contains("[" + xuiTier + " " + rom[i] + "]"))
                    {
                        return xuiTier + " " + rom[i];
                    }
                }
            }
            return "";
        }
        public static string GetDistance(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty).Replace("（", "(").Replace("）", ")");
                string GetInsideReplace = GetRemoveInsideText(text, "<<|", "|>>");
                if (GetInsideReplace.Contains("("))
                {
                    return GetInsideText(GetInsideReplace, "(", ")");
                }
                else
                {
                    string yesFunction_01 = "\\d*\\W*\\d+\\s+\\w+\\s+\\w+";
                    Match m = Regex.Match(GetInsideReplace, yesFunction_01);
                    return m.Value.ToString();
                }
            }
            return "";
        }
        public static string GetBiomeName(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty).Replace("（", "(").Replace("）", ")");
                //GALMEVO note:回傳 i18n語言的戰場名稱: 93-94
                return GetInsideText(text, "<||", "||>");
            }
            return "";
        }
        public static string GetNightOnly(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);
                string GetInsideReplace = GetRemoveInsideText(text, "<<|", "|>>");
                string xuiNightOnly = Localization.Get("xuiQuestNightOnly", false);
                if (GetInsideReplace.Contains(xuiNightOnly))
                {
                    return xuiNightOnly;
                }
                else
                {
                    return "";
                }
            }
            return "";
        }
        public static string GetWorkName(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty).Replace("（", "[").Replace("）", "]").Replace("(", "[").Replace(")", "]");
                string GetInsideReplace = GetRemoveInsideText(text, "<<|", "|>>");
                string GetInsideReplace2 = GetRemoveInsideText(GetInsideReplace, "[", "]");
                if (!string.IsNullOrEmpty(GetDistance(GetInsideReplace2)))
                {
                    return GetInsideReplace2.Replace(GetDistance(GetInsideReplace2), "").Trim();
                }
                else
                {
                    return GetInsideReplace2.Trim();
                }
            }
            return "";
        }
        //prefab

        public static void ComvertPrefabImage(string _prefabLocation)
        {
            string text = _prefabLocation;
            if (!string.IsNullOrEmpty(text))
            {
                string image = Path.GetFileName(text).Replace(".jpg", "")+".png";
                if (!YE_FindDirectories.HasPrefab(image))
                {
                    if(File.Exists(text))
                    {
                        using (Bitmap imagedef = new Bitmap(text))
                        {
                            imagedef.Save(ModManager.GetModForAssembly(Assembly.GetExecutingAssembly()).Path + "/UIAtlases/PrefabImages/" + image, ImageFormat.Png);
                        }
                    }
                }
            }
        }
        public static bool HasPrefabImage(string _prefabLocation)
        {
            string text = _prefabLocation;
            if (!string.IsNullOrEmpty(text))
            {
                string image = text + ".png";
                if (YE_FindDirectories.HasPrefab(image))
                {
                    return true;
                }
            }
            return false;
        }
        public static string GetPrefabName(string poiLocation)
        {
            if (string.IsNullOrEmpty(poiLocation))
            {
                return "";
            }
            return Path.GetFileName(poiLocation).Replace(".jpg", "");
        }
        public static string GetPrefabLocation(string name)
        {
            
            int StartReplace = name.IndexOf("<<|");
            int EndReplace = name.IndexOf("|>>");

            if (StartReplace < 0 || EndReplace < 0)
            {
                return "";
            }

            //取得詞頻
            int times01 = EndReplace - StartReplace - ("<<|").Length;
            string getNameKey = name.Substring(StartReplace + ("<<|").Length, times01);

            return getNameKey;
        }
        //Replace Text.
        public static string GetReplaceDialogText(string text)
        {

            text = GetRemoveInsideText(text, "<||", "||>");

            int i = 0;
            while (true)
            {
                int replace01 = text.IndexOf("<<|");
                int replace02 = text.IndexOf("|>>");
                if (replace01 >= 0 && replace02 >= 0)
                {
                    //取得替換名稱
                    int times01 = replace02 - replace01 + ("|>>").Length;
                    int times02 = replace02 - replace01 - ("<<|").Length;
                    string getNameKey = text.Substring(replace01, times01);
                    string replaceKey = text.Substring(replace01 + ("<<|").Length, times02);
                    string replaceValue = "";
                    //--
                    if (replaceKey == replaceValue)
                    {
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(getNameKey, replaceValue); //取代
                    i += 1;
                }
                if (i >= 3 || replace01 < 0 || replace02 < 0) break;
            }
            return text;
        }

        //icon
        public static string GetResponsesIcon(string icon)
        {
            if (icon == Localization.Get("dialog_trader_response_shop", false))
            {
                return "YE_PrefabSymbolShop";
            }
            else if (icon == Localization.Get("dialog_trader_response_jobshave", false))
            {
                return "YE_PrefabSymbolWork";
            }
            else if (icon == Localization.Get("dialog_trader_response_jobsnone", false))
            {
                return "YE_PrefabSymbolWorkNone";
            }
            else if (icon == Localization.Get("dialog_trader_response_specialjobshave", false))
            {
                return "YE_PrefabSymbolFindTrader";
            }
            else if (icon == Localization.Get("dialog_trader_statement_admin", false))
            {
                return "YE_PrefabSymbolAdmin";
            }
            else if (icon == Localization.Get("dialog_trader_response_nexttier", false))
            {
                return "YE_PrefabSymbolNext";
            }
            else if (icon == Localization.Get("dialog_trader_response_prevtier", false))
            {
                return "YE_PrefabSymbolPrev";
            }
            else if (icon == Localization.Get("dialog_trader_response_resetquests", false))
            {
                return "YE_PrefabSymbolRefresh";
            }
            else if (icon == Localization.Get("dialog_trader_response_restock", false))
            {
                return "YE_PrefabSymbolRefresh";
            }
            else if (icon == Localization.Get("dialog_trader_response_nevermind", false))
            {
                return "YE_PrefabSymbolNevermind";
            }
            else if (icon == Localization.Get("dialog_trader_response_background", false))
            {
                return "YE_ui_empty";
            }
            else if (icon == Localization.Get("dialog_trader_response_cassadores", false))
            {
                return "YE_ui_empty";
            }
            else if (icon == Localization.Get("dialog_trader_response_navezgane", false))
            {
                return "YE_ui_empty";
            }
            else if (icon == Localization.Get("dialog_trader_response_noah", false))
            {
                return "YE_ui_empty";
            }
            else if (icon == Localization.Get("dialog_trader_response_theduke", false))
            {
                return "YE_ui_empty";
            }
            else if (icon == Localization.Get("dialog_trader_response_whiteriveroutposts", false))
            {
                return "YE_ui_empty";
            }
            else if (icon == "[" + Localization.Get("xuiNext", false) + "]")
            {
                return "YE_PrefabSymbolNext";
            }
            else if (icon == Localization.Get("dialog_drone_command_follow", false))
            {
                return "YE_PrefabSymbolFollow";
            }
            else if (icon == Localization.Get("dialog_drone_command_heal", false))
            {
                return "YE_PrefabSymbolHeal";
            }
            else if (icon == Localization.Get("dialog_drone_command_stay", false))
            {
                return "YE_PrefabSymbolStay";
            }
            else if (icon == Localization.Get("entitycommand_drone_heal_allies", false))
            {
                return "YE_PrefabSymbolHealAllies";
            }
            else if (icon == Localization.Get("entitycommand_drone_dont_heal_allies", false))
            {
                return "YE_PrefabSymbolHeal";
            }
            else
            {
                return "YE_ui_nothing";
            }
        }

        //===================================
        //Join Text.
        public static string GetRemoveInsideText(string text, string start, string ended)
        {
            int i = 0;
            while (true)
            {
                int replace01 = text.IndexOf(start);
                int replace02 = text.IndexOf(ended, replace01 + 1);
                if (replace01 >= 0 && replace02 >= 0)
                {
                    //取得替換名稱
                    int times01 = replace02 - replace01 + (ended).Length;
                    int times02 = replace02 - replace01 - (start).Length;
                    string getNameKey = text.Substring(replace01, times01);
                    string replaceKey = text.Substring(replace01 + (start).Length, times02);
                    string replaceValue = "";
                    //--
                    if (replaceKey == replaceValue)
                    {
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(getNameKey, replaceValue); //取代
                    i += 1;
                }
                if (i >= 3 || replace01 < 0 || replace02 < 0) break;
            }
            return text;
        }
        public static string GetInsideText(string name, string start, string ended)
        {
            int StartReplace = name.IndexOf(start);
            int EndReplace = name.IndexOf(ended, StartReplace + 1);

            if (StartReplace < 0 || EndReplace < 0)
            {
                return "";
            }

            //取得詞頻
            int times01 = EndReplace - StartReplace - (start).Length;
            string getNameKey = name.Substring(StartReplace + (start).Length, times01);

            return getNameKey;
        }
        //===================================
        //Quest Biome.

        public static string GetBiomeQuest(BiomeDefinition _biomeDef)
        {
            string Biiome = "";
            if (_biomeDef != null)
            {
                if (_biomeDef.m_sBiomeName == "burnt_forest")
                {
                    Biiome = "[965757]" + Localization.Get("biome_burnt_forest", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "desert")
                {
                    Biiome = "[FFC659]" + Localization.Get("biome_desert", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "pine_forest"|| _biomeDef.m_sBiomeName == "forest")
                {
                    Biiome = "[00FF7C]" + Localization.Get("biome_pine_forest", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "snow")
                {
                    Biiome = "[FFFFFF]" + Localization.Get("biome_snow", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "wasteland")
                {
                    Biiome = "[FFE4C9]" + Localization.Get("biome_wasteland", false) + "[-]";
                }
            }
            return Biiome;
        }
    }

}
