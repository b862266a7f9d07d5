/*
 * Caches localized label text and formats it as colored headings. Each label is read from
 * Localization once, into a static readonly field when the class's static fields are initialized,
 * and keeps that text from then on. Most fields have a Get property that wraps the label in the
 * "[00DEFF]" color tag, closes it with "[-]" and appends ": ", building a new string on each read.
 * A few fields have no wrapper and are read raw. UnlockName and GroupName instead resolve a key at
 * call time, trying several key forms in order.
 */
using System;
using UnityEngine;

namespace IxvaVan
{
    class YE_Localization
    {
        //Localization: 'xuiIsFoundIn'
        public static readonly string IsFoundInName = Localization.Get("xuiIsFoundIn", false);
        /// <summary>
        /// Shared pattern for every wrapper below: a label "Found in" comes out as "[00DEFF]Found
        /// in[-]: ", with the value meant to follow on the same line.
        /// </summary>
        public static string GetIsFoundInName
        {
            // Nothing formatted is cached. Only the label inside comes from the field.
            get
            {
                return "[00DEFF]" + IsFoundInName + "[-]: ";
            }
        }
        //Localization: 'xuiUseTools'
        public static readonly string IsUseToolsName = Localization.Get("xuiUseTools", false);
        public static string GetIsUseToolsName
        {
            get
            {
                return "[00DEFF]" + IsUseToolsName + "[-]: ";
            }
        }
        //Localization: 'xuiUseItIn'
        public static readonly string IsUseItInName = Localization.Get("xuiUseItIn", false);
        public static string GetIsUseItInName
        {
            get
            {
                return "[00DEFF]" + IsUseItInName + "[-]: ";
            }
        }
        //Localization: 'xuiUnlockedByDescription'
        public static readonly string IsUnlockedByName = Localization.Get("xuiUnlockedByDescription", false);
        //--YE_Calculate_1.cs
        //Localization: 'xuiUnlocksRequirementSkill'
        public static readonly string IsUnlockedByLevel = Localization.Get("xuiUnlocksRequirementSkill", false);
        //Localization: 'xuiGroupName'
        public static readonly string IsGroupName = Localization.Get("xuiGroupName", false);
        public static string GetIsGroupName
        {
            get
            {
                return "[00DEFF]" + IsGroupName + "[-]: ";
            }
        }
        //Localization: 'xuiContainerSizeName'
        public static readonly string IsContainerSizeName = Localization.Get("xuiContainerSizeName", false);
        public static string GetIsContainerSizeName
        {
            get
            {
                return "[00DEFF]" + IsContainerSizeName + "[-]: ";
            }
        }
        //Localization: 'xuiFuelValue'
        public static readonly string IsFuelValueName = Localization.Get("xuiFuelValue", false);
        public static string GetIsFuelValueName
        {
            get
            {
                return "[00DEFF]" + IsFuelValueName + "[-]: ";
            }
        }
        //Localization: 'xuiTimeSeconds'
        public static readonly string IsTimeSecondsName = Localization.Get("xuiTimeSeconds", false);
        //Localization: 'xuiTypeName'
        public static readonly string IsItemTypeName = Localization.Get("xuiTypeName", false);
        public static string GetIsItemTypeName
        {
            get
            {
                return "[00DEFF]" + IsItemTypeName + "[-]: ";
            }
        }
        //Localization: 'xuiAmmoName'
        public static readonly string IsAmmoName = Localization.Get("xuiAmmoName", false);
        public static string GetIsAmmoName
        {
            get
            {
                return "[00DEFF]" + IsAmmoName + "[-]: ";
            }
        }
        //Localization: 'xuiMaterialName'
        public static readonly string IsMaterialName = Localization.Get("xuiMaterialName", false);
        public static string GetIsMaterialName
        {
            get
            {
                return "[00DEFF]" + IsMaterialName + "[-]: ";
            }
        }
        //Localization: 'xuiRepairName'
        public static readonly string IsRepairName = Localization.Get("xuiRepairName", false);
        public static string GetIsRepairName
        {
            get
            {
                return "[00DEFF]" + IsRepairName + "[-]: ";
            }
        }
        //Localization: 'xuiQualityName'
        public static readonly string IsQualityName = Localization.Get("xuiQualityName", false);
        public static string GetIsQualityName
        {
            get
            {
                return "[00DEFF]" + IsQualityName + "[-]: ";
            }
        }
        //Localization: 'xuiCraftOutput'
        public static readonly string IsCraftOutputName = Localization.Get("xuiCraftOutput", false);
        public static string GetIsCraftOutputName
        {
            get
            {
                return "[00DEFF]" + IsCraftOutputName + "[-]: ";
            }
        }
        //Localization: 'xuiToolRequiredName'
        public static readonly string IsToolRequiredName = Localization.Get("xuiToolRequiredName", false);
        public static string GetIsToolRequiredName
        {
            get
            {
                return "[00DEFF]" + IsToolRequiredName + "[-]: ";
            }
        }
        //Localization: 'xuiCraftingArea'
        public static readonly string IsCraftingAreaName = Localization.Get("xuiCraftingArea", false);
        public static string GetIsCraftingAreaName
        {
            get
            {
                return "[00DEFF]" + IsCraftingAreaName + "[-]: ";
            }
        }
        //Localization: 'xuiModsCountName'
        public static readonly string IsModSlotCountName = Localization.Get("xuiModsCountName", false);
        public static string GetIsModSlotCountName
        {
            get
            {
                return "[00DEFF]" + IsModSlotCountName + "[-]: ";
            }
        }
        //Localization: 'xuiUnlocksByLevelRequired'
        public static readonly string IsUnlockedByLevelName = Localization.Get("xuiUnlocksByLevelRequired", false);
        public static string GetIsUnlockedByLevelName
        {
            get
            {
                return "[00DEFF]" + IsUnlockedByLevelName + "[-]: ";
            }
        }
        //Localization: 'xuiScrapTo'
        public static readonly string IsScrapTo = Localization.Get("xuiScrapTo", false);
        public static string GetIsScrapTo
        {
            get
            {
                return "[00DEFF]" + IsScrapTo + "[-]: ";
            }
        }
        //Localization: 'xuiMagazineLevel'
        public static readonly string IsMagazineLevel = Localization.Get("xuiMagazineLevel", false);
        public static string GetIsMagazineLevel
        {
            get
            {
                return "[00DEFF]" + IsMagazineLevel + "[-]: ";
            }
        }
        //Localization: 'xuiYEPrefabName'
        public static readonly string IsPrefabName = Localization.Get("xuiYEPrefabName", false);
        public static string GetIsPrefabName
        {
            get
            {
                return "[00DEFF]" + IsPrefabName + "[-]: ";
            }
        }
        //Localization: 'xuiYEPrefabDistance'
        public static readonly string IsPrefabDistance = Localization.Get("xuiYEPrefabDistance", false);
        public static string GetIsPrefabDistance
        {
            get
            {
                return "[00DEFF]" + IsPrefabDistance + "[-]: ";
            }
        }
        /// <summary>
        /// Resolves a display name for an unlock key in three tries. The first is the key plus
        /// "Name". The second is the key with every "perk" turned into "book". The last is the key
        /// itself. For "perkX" it checks "perkXName", then "bookX", and otherwise returns whatever
        /// Localization.Get gives for "perkX". The last try runs without an Exists check.
        /// </summary>
        public static string UnlockName(string unlock)
        {
            string name = string.Empty;
            if (Localization.Exists(unlock + "Name", false))
            {
                name = Localization.Get(unlock + "Name", false);
            }
            //Update v111.1.7  Fix 'Repair konk' it is 'book' type, but not have "Name" localization.
            else if (Localization.Exists(unlock.Replace("perk", "book"), false))
            {
                name = Localization.Get(unlock.Replace("perk", "book"), false);
            }
            else
            {
                name = Localization.Get(unlock, false);
            }
            return name;
        }
        /// <summary>
        /// Strips every "/" and space from the group, then prefers a "group"-prefixed key.
        /// "Tools/Traps" checks "groupToolsTraps" and falls back to "ToolsTraps". The fallback uses
        /// the stripped text, not the raw group.
        /// </summary>
        public static string GroupName(string group)
        {
            string name = string.Empty;
            if (Localization.Exists("group" + group.Replace("/", "").Replace(" ", ""), false))
            {
                name = Localization.Get("group" + group.Replace("/", "").Replace(" ", ""), false);
            }
            else
            {
                name = Localization.Get(group.Replace("/", "").Replace(" ", ""), false);
            }
            return name;
        }
    }
}
