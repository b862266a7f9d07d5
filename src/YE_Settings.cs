/*
 * Loads mod options from an XML settings file into a name-to-string dictionary, then turns
 * selected entries into two static flags. StartModInstance must run first: it fills _ModValues,
 * and GetValuesInstance reads the flags from it through GetBoolValue. Any exception during loading
 * or parsing leaves both flags false.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace IxvaVan
{
    class YE_Settings
    {
        #region Variables

        /// <summary>
        /// Resolved once, when the class is first used; a null path skips loading, and both flags
        /// then read as false.
        /// </summary>
        static string pathMod = YE_FindDirectories.GetXSettingFile("GALMEVOSettings.xml");

        /// <summary>
        /// Keyed by each root child element's name, holding that element's "value" attribute.
        /// </summary>
        static Dictionary<string, string> _ModValues = new Dictionary<string, string>();

        public static bool SkipNews = false;
        public static bool MenuMusic = false;

        #endregion

        #region Instance Information

        public static void StartModInstance()
        {
            try
            {
                if (pathMod != null)
                {
                    if (SdFile.Exists(pathMod))
                    {
                        XDocument xDocMod = XDocument.Load(pathMod);
                        IEnumerable<XElement> propertiesMod = xDocMod.Root.Elements();
                        foreach (XElement propertyMod in propertiesMod)
                        {
                            // Add throws on a repeated element name, and the catch below then
                            // resets both flags.
                            _ModValues.Add(propertyMod.Name.ToString(), propertyMod.GetAttribute("value"));
                        }
                    }
                }
                GetValuesInstance();
            }
            catch
            {
                Debug.LogWarning("The Catch: ");
                SkipNews = false;
                MenuMusic = false;
            }
        }

        public static void GetValuesInstance()
        {
            SkipNews = GetBoolValue("SkipNews");
            // The flag MenuMusic is read from the XML key "ChangeMusic", not from a key named
            // after the field.
            MenuMusic = GetBoolValue("ChangeMusic");
        }

        /// <summary>
        /// Returns false when the key is absent or its text does not parse as a bool, so a missing
        /// file and a bad entry look the same to callers.
        /// </summary>
        public static bool GetBoolValue(string _Name)
        {
            bool bValue = false;
            if (_ModValues.ContainsKey(_Name))
            {
                if (_ModValues.TryGetValue(_Name, out var value))
                {
                    try { bValue = StringParsers.ParseBool(value); } catch { bValue = false; }
                }
            }
            return bValue;
        }

        #endregion
    }
}
