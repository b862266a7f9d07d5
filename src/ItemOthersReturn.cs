/*
 * Lookup tables from in-game names to display text. Each method switches on an item, block or
 * container name and returns localized text, a texture name or a size, and null for any name it
 * does not list. Where localization is used, the lookups run on every call before the switch,
 * whether or not the name matches.
 */
using System;
using UnityEngine;

namespace IxvaVan
{
    class YE_ItemOthersReturn
    {
        /// <summary>
        /// Only "resourceRepairKit" has an entry.
        /// </summary>
        public static string GetDescriptionNew(string name)
        {
            string GetIsFoundIn = Localization.Get("xuiFoundInTrader", false);

            switch (name)
            {
                case "resourceRepairKit": return GetIsFoundIn;
                default: return null;
            }
        }
        /// <summary>
        /// Three station names get a list. Each list joins three localized tool names with ", " and
        /// ends with a period.
        /// </summary>
        public static string GetUsedTools(string name)
        {
            string GetIsUsedCookingPot = Localization.Get("toolCookingPot", false);
            string GetIsUsedCampfire = Localization.Get("toolCookingGrill", false);
            string GetIsUsedBeaker = Localization.Get("toolBeaker", false);
            string GetIsUsedBellows = Localization.Get("toolBellows", false);
            string GetIsUsedAnvil = Localization.Get("toolAnvil", false);
            string GetIsUsedForgeCrucible = Localization.Get("toolForgeCrucible", false);
            string GetIsUsedDewCollector = Localization.Get("toolDewGatherer", false);
            string GetIsUsedDewCollectorTarp = Localization.Get("toolDewTarp", false);
            string GetIsUsedDewCollectorDewFilter = Localization.Get("toolDewFilter", false);
            switch (name)
            {
                case "forge": return GetIsUsedBellows + ", " + GetIsUsedAnvil + ", " + GetIsUsedForgeCrucible + ".";
                case "campfire": return GetIsUsedCookingPot + ", " + GetIsUsedCampfire + ", " + GetIsUsedBeaker + ".";
                case "cntDewCollector": return GetIsUsedDewCollector + ", " + GetIsUsedDewCollectorTarp + ", " + GetIsUsedDewCollectorDewFilter + ".";
                default: return null;
            }
        }
        /// <summary>
        /// Builds eight texture names by putting replace in place of "Center" in
        /// "YE_Bg_ShapeCenter_N", then picks one by material. With replace "Grid",
        /// "brickShapes:VariantHelper" gives "YE_Bg_ShapeGrid_2". The number runs from frame at 0
        /// to Adamantium at 7.
        /// </summary>
        public static string GetTextureBackground(string name, string replace)
        {
            //Background texture
            string YEBgGridCenter0 = "YE_Bg_ShapeCenter_0".Replace("Center", replace);
            string YEBgGridCenter1 = "YE_Bg_ShapeCenter_1".Replace("Center", replace);
            string YEBgGridCenter2 = "YE_Bg_ShapeCenter_2".Replace("Center", replace);
            string YEBgGridCenter3 = "YE_Bg_ShapeCenter_3".Replace("Center", replace);
            string YEBgGridCenter4 = "YE_Bg_ShapeCenter_4".Replace("Center", replace);
            string YEBgGridCenter5 = "YE_Bg_ShapeCenter_5".Replace("Center", replace);
            string YEBgGridCenter6 = "YE_Bg_ShapeCenter_6".Replace("Center", replace);
            string YEBgGridCenter7 = "YE_Bg_ShapeCenter_7".Replace("Center", replace);

            switch (name)
            {
                //沒有控制設定, 只顯示簡易物品方塊, 搭配視覺參數.
                case "frameShapes:VariantHelper": return YEBgGridCenter0;
                case "woodShapes:VariantHelper": return YEBgGridCenter1;
                case "brickShapes:VariantHelper": return YEBgGridCenter2;
                case "cobblestoneShapes:VariantHelper": return YEBgGridCenter3;
                case "concreteShapes:VariantHelper": return YEBgGridCenter4;
                case "reinConcreteShapes:VariantHelper": return YEBgGridCenter5;
                case "steelShapes:VariantHelper": return YEBgGridCenter6;
                case "AdamantiumShapes:VariantHelper": return YEBgGridCenter7;
                default: return null;
            }
        }


        /// <summary>
        /// Sizes come back as strings, not numbers. Any other container gives null.
        /// </summary>
        public static string GetLootContainerSize(string name)
        {
            //Update v111.1.7
            switch (name)
            {
                case "cntWoodWritableCrate": return "48";
                case "cntIronWritableCrate": return "64";
                case "cntSteelWritableCrate": return "80";
                default: return null;
            }
        }
    }
}
