/*
 * Splits quest text into the parts a preview shows: tier, distance, biome, night-only phrase, job
 * name and prefab location. It also maps dialog responses to sprite names, converts prefab jpgs to
 * PNGs and colors biome names. Two markers run through the text: "<<|...|>>" holds a prefab path,
 * which GetPrefabLocation extracts and GetPrefabName cuts to a file name, and "<||...||>" holds
 * the biome name. Most parsers first drop the "[DECEA3]" and "[-]" color tags and then build on
 * GetRemoveInsideText and GetInsideText.
 */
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
                // Looks for "[" + the upper-cased localized tier word + " " + a roman numeral +
                // "]" and returns it without brackets. With tier word "Tier", "[TIER III]" gives
                // "TIER III". The text is not upper-cased, so only an upper-case tag matches. The
                // empty first numeral matches "[TIER ]" and returns the word with a trailing
                // space.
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
        /// <summary>
        /// After dropping color tags, folding full-width parentheses to ASCII and removing the
        /// location marker, returns what sits inside the first parentheses. With no "(", it falls
        /// back to a number followed by two words.
        /// </summary>
        public static string GetDistance(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty).Replace("（", "(").Replace("）", ")");
                string withoutLocation = GetRemoveInsideText(text, "<<|", "|>>");
                if (withoutLocation.Contains("("))
                {
                    return GetInsideText(withoutLocation, "(", ")");
                }
                else
                {
                    // For "1.5 km away", the pattern takes "1", then ".", then "5", then "km" and
                    // "away". With no match, Value is an empty string.
                    string distancePattern = "\\d*\\W*\\d+\\s+\\w+\\s+\\w+";
                    Match m = Regex.Match(withoutLocation, distancePattern);
                    return m.Value.ToString();
                }
            }
            return "";
        }
        public static string GetBiomeName(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Full-width parentheses are folded here too, though the marker search below does
                // not use them.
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
                // Removing the location marker first means a path that happens to contain the
                // night-only phrase is not counted.
                string withoutLocation = GetRemoveInsideText(text, "<<|", "|>>");
                string xuiNightOnly = Localization.Get("xuiQuestNightOnly", false);
                if (withoutLocation.Contains(xuiNightOnly))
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
                // Folds every parenthesis into square brackets, so one removal pass clears them
                // along with leftover tags; only three distinct bracket groups are removed. "Clear
                // (TIER II) 1.5 km away" becomes "Clear [TIER II] 1.5 km away", then "Clear  1.5
                // km away", and dropping "1.5 km away" and trimming leaves "Clear".
                text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty).Replace("（", "[").Replace("）", "]").Replace("(", "[").Replace(")", "]");
                string withoutLocation = GetRemoveInsideText(text, "<<|", "|>>");
                string withoutBrackets = GetRemoveInsideText(withoutLocation, "[", "]");
                // No "(" survives the folding, so GetDistance always takes its pattern branch
                // here.
                if (!string.IsNullOrEmpty(GetDistance(withoutBrackets)))
                {
                    return withoutBrackets.Replace(GetDistance(withoutBrackets), "").Trim();
                }
                else
                {
                    return withoutBrackets.Trim();
                }
            }
            return "";
        }
        //prefab

        public static void ComvertPrefabImage(string _prefabLocation)
        {
            // Writes a PNG copy of a prefab's ".jpg" image into the mod's UIAtlases/PrefabImages
            // folder, named after the file: ".../house.jpg" becomes "house.png". Nothing is
            // written when HasPrefab already reports that name or the source file is missing.
            if (!string.IsNullOrEmpty(_prefabLocation))
            {
                string image = Path.GetFileName(_prefabLocation).Replace(".jpg", "")+".png";
                if (!YE_FindDirectories.HasPrefab(image))
                {
                    if(File.Exists(_prefabLocation))
                    {
                        // System.Drawing decodes the jpg, and the using block disposes the bitmap
                        // after saving.
                        using (Bitmap imagedef = new Bitmap(_prefabLocation))
                        {
                            imagedef.Save(ModManager.GetModForAssembly(Assembly.GetExecutingAssembly()).Path + "/UIAtlases/PrefabImages/" + image, ImageFormat.Png);
                        }
                    }
                }
            }
        }
        public static bool HasPrefabImage(string _prefabLocation)
        {
            if (!string.IsNullOrEmpty(_prefabLocation))
            {
                // Expects a bare name such as GetPrefabName returns; ".png" is added before asking
                // HasPrefab.
                string image = _prefabLocation + ".png";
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
            // Keeps only the file name and deletes every ".jpg" in it.
            return Path.GetFileName(poiLocation).Replace(".jpg", "");
        }
        public static string GetPrefabLocation(string name)
        {
            
            // Returns the text between the first "<<|" and the first "|>>", or "" when either is
            // missing.
            int startIndex = name.IndexOf("<<|");
            int endIndex = name.IndexOf("|>>");

            if (startIndex < 0 || endIndex < 0)
            {
                return "";
            }

            //取得詞頻
            int innerLength = endIndex - startIndex - ("<<|").Length;
            return name.Substring(startIndex + ("<<|").Length, innerLength);
        }
        //Replace Text.
        public static string GetReplaceDialogText(string text)
        {

            // Removes every biome marker first. Then up to three distinct "<<|...|>>" markers are
            // removed, each with all its copies. An empty "<<||>>" stops the loop and returns the
            // text so far.
            text = GetRemoveInsideText(text, "<||", "||>");

            int i = 0;
            while (true)
            {
                int startIndex = text.IndexOf("<<|");
                int endIndex = text.IndexOf("|>>");
                if (startIndex >= 0 && endIndex >= 0)
                {
                    //取得替換名稱
                    int markedLength = endIndex - startIndex + ("|>>").Length;
                    int innerLength = endIndex - startIndex - ("<<|").Length;
                    string markedText = text.Substring(startIndex, markedLength);
                    string innerText = text.Substring(startIndex + ("<<|").Length, innerLength);
                    string replaceValue = "";
                    //--
                    if (innerText == replaceValue)
                    {
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(markedText, replaceValue); //取代
                    i += 1;
                }
                if (i >= 3 || startIndex < 0 || endIndex < 0) break;
            }
            return text;
        }

        //icon
        public static string GetResponsesIcon(string icon)
        {
            // Compares a response label with localized response texts in order. The first equal
            // one picks the sprite, and anything else gets "YE_ui_nothing". A lookup runs for each
            // branch tried. Restock and quest reset share a sprite, as do both heal commands, and
            // the background response and the five after it all give "YE_ui_empty".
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
            // Each round takes the first start delimiter and the first end delimiter found from
            // one character past it, then deletes every copy of that whole marker.
            // "a<<|x|>>b<<|y|>>c" becomes "ab<<|y|>>c", then "abc". At most three rounds run, and
            // an empty marker returns the text as it stands.
            int i = 0;
            while (true)
            {
                int startIndex = text.IndexOf(start);
                int endIndex = text.IndexOf(ended, startIndex + 1);
                if (startIndex >= 0 && endIndex >= 0)
                {
                    //取得替換名稱
                    int markedLength = endIndex - startIndex + (ended).Length;
                    int innerLength = endIndex - startIndex - (start).Length;
                    string markedText = text.Substring(startIndex, markedLength);
                    string innerText = text.Substring(startIndex + (start).Length, innerLength);
                    string replaceValue = "";
                    //--
                    if (innerText == replaceValue)
                    {
                        return text;
                    }
                    //取代名稱
                    text = text.Replace(markedText, replaceValue); //取代
                    i += 1;
                }
                if (i >= 3 || startIndex < 0 || endIndex < 0) break;
            }
            return text;
        }
        /// <summary>
        /// Searches for the end delimiter from one character past the start. "a (2 km) b" with "("
        /// and ")" gives "2 km". A missing delimiter gives "".
        /// </summary>
        public static string GetInsideText(string name, string start, string ended)
        {
            int startIndex = name.IndexOf(start);
            int endIndex = name.IndexOf(ended, startIndex + 1);

            if (startIndex < 0 || endIndex < 0)
            {
                return "";
            }

            //取得詞頻
            int innerLength = endIndex - startIndex - (start).Length;
            return name.Substring(startIndex + (start).Length, innerLength);
        }
        //===================================
        //Quest Biome.

        public static string GetBiomeQuest(BiomeDefinition _biomeDef)
        {
            // Wraps the localized biome name in that biome's color tag. "forest" and "pine_forest"
            // share the pine forest text. A null definition or any other biome gives "".
            string biomeName = "";
            if (_biomeDef != null)
            {
                if (_biomeDef.m_sBiomeName == "burnt_forest")
                {
                    biomeName = "[965757]" + Localization.Get("biome_burnt_forest", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "desert")
                {
                    biomeName = "[FFC659]" + Localization.Get("biome_desert", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "pine_forest"|| _biomeDef.m_sBiomeName == "forest")
                {
                    biomeName = "[00FF7C]" + Localization.Get("biome_pine_forest", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "snow")
                {
                    biomeName = "[FFFFFF]" + Localization.Get("biome_snow", false) + "[-]";
                }
                else if (_biomeDef.m_sBiomeName == "wasteland")
                {
                    biomeName = "[FFE4C9]" + Localization.Get("biome_wasteland", false) + "[-]";
                }
            }
            return biomeName;
        }
    }

}
