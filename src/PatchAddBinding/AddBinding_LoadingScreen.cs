using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_LoadingScreen))]
    class AddBinding_LoadingScreen
    {
        /// <summary>
        /// Kept in the same order as the screen's tips list, and both are indexed by
        /// currentTipIndex. Only LoadXml below fills them, in the same loop, so their counts match.
        /// </summary>
        public static List<LoadingTips> loadingTips = new List<LoadingTips>();
        public struct LoadingTips
        {
            public string Title;
            public string Description;
            public string Image;
            public string Icons;
        }

        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        static void Postfix(XUiC_LoadingScreen __instance, ref bool __result, ref string _value, ref string _bindingName)
        {
            // Postfix: the original has already run, and these branches overwrite its value for
            // the names they handle. A currentTipIndex below zero means no tip is shown, so each
            // branch falls back to an empty or false value.
            if (_bindingName != null)
            {
                if (_bindingName == "tipsimage")
                {
                    _value = __instance.currentTipIndex < 0 ? "" : LoadingTipsGetter.GetImage(__instance, loadingTips[__instance.currentTipIndex].Image, XUiC_LoadingScreen.tips[__instance.currentTipIndex], true);
                    __result = true;
                }

                if (_bindingName == "showpreview")
                {
                    _value = __instance.currentTipIndex < 0 ? "false" : LoadingTipsGetter.ShowImage(__instance, XUiC_LoadingScreen.tips[__instance.currentTipIndex], loadingTips[__instance.currentTipIndex].Image).ToString();
                    __result = true;
                }

                if (_bindingName == "!showpreview")
                {
                    _value = __instance.currentTipIndex < 0 ? "false" : (!LoadingTipsGetter.ShowImage(__instance, XUiC_LoadingScreen.tips[__instance.currentTipIndex], loadingTips[__instance.currentTipIndex].Image)).ToString();
                    __result = true;
                }

                if (_bindingName == "titlekeyname")
                {
                    // Shown only when no preview image is displayed. For a tip key "a" it reads
                    // "LTP_a.png". The bracket tags color the label text.
                    _value = __instance.currentTipIndex < 0 ? "" : !LoadingTipsGetter.ShowImage(__instance, XUiC_LoadingScreen.tips[__instance.currentTipIndex], loadingTips[__instance.currentTipIndex].Image) ? "[48FFF3]Required Image Name[-]: LTP_" + XUiC_LoadingScreen.tips[__instance.currentTipIndex] + ".png" : "";
                    __result = true;
                }

                if (_bindingName == "description")
                {
                    _value = __instance.currentTipIndex < 0 ? "" : LoadingTipsGetter.GetDescription(__instance, XUiC_LoadingScreen.tips[__instance.currentTipIndex], loadingTips[__instance.currentTipIndex].Description);
                    __result = true;
                }

                if (_bindingName.StartsWith("itemname"))
                {
                    if (__instance.currentTipIndex < 0)
                        _value = "";
                    else
                    {
                        // The suffix is one-based: "itemname3" gives index 2. int.Parse throws if
                        // the suffix is missing or not a number.
                        int index = int.Parse(_bindingName.Replace("itemname", "")) - 1;
                        _value = LoadingTipsGetter.GetItemName(loadingTips[__instance.currentTipIndex].Icons, index);
                    }

                    __result = true;
                }

                if (_bindingName.StartsWith("typeicon"))
                {
                    if (__instance.currentTipIndex < 0)
                        _value = "";
                    else
                    {
                        int index = int.Parse(_bindingName.Replace("typeicon", "")) - 1;
                        _value = LoadingTipsGetter.GetTypeIcons(loadingTips[__instance.currentTipIndex].Icons, index);
                    }

                    __result = true;
                }

                if (_bindingName.StartsWith("icon"))
                {
                    if (__instance.currentTipIndex < 0)
                        _value = "";
                    else
                    {
                        int index = int.Parse(_bindingName.Replace("icon", "")) - 1;
                        _value = LoadingTipsGetter.GetIcons(__instance, loadingTips[__instance.currentTipIndex].Icons, index, loadingTips[__instance.currentTipIndex].Image, loadingTips[__instance.currentTipIndex].Title);
                    }

                    __result = true;
                }

                if (_bindingName.StartsWith("hasicon"))
                {
                    if (__instance.currentTipIndex < 0)
                        _value = "false";
                    else
                    {
                        int index = int.Parse(_bindingName.Replace("hasicon", "")) - 1;
                        _value = string.IsNullOrEmpty(LoadingTipsGetter.GetIcons(__instance, loadingTips[__instance.currentTipIndex].Icons, index, loadingTips[__instance.currentTipIndex].Image, loadingTips[__instance.currentTipIndex].Title)) ? "false" : "true";
                    }

                    __result = true;
                }

                if (_bindingName.StartsWith("bgcolor"))
                {
                    // Fully transparent when no tip is shown.
                    if (__instance.currentTipIndex < 0)
                        _value = "0,0,0,0";
                    else
                    {
                        int index = int.Parse(_bindingName.Replace("bgcolor", "")) - 1;
                        _value = LoadingTipsGetter.GetIconsBackgroundColor(loadingTips[__instance.currentTipIndex].Icons, index, __instance);
                    }

                    __result = true;
                }
            }
        }

        /// <summary>
        /// Returning false always skips the game's own LoadXml, so the postfix below is the only
        /// loader.
        /// </summary>
        [HarmonyPatch("LoadXml")]
        [HarmonyPrefix]
        public static bool LoadXml(XmlFile _xmlFile, IEnumerator __result, ref List<string> ___backgrounds, ref List<string> ___tips)
        {
            return false;
        }

        /// <summary>
        /// Because this postfix returns IEnumerator and takes __result, Harmony uses its return
        /// value as the method's result, so this coroutine replaces the original one.
        /// </summary>
        [HarmonyPatch("LoadXml")]
        [HarmonyPostfix]
        public static IEnumerator LoadXml(IEnumerator __result, XmlFile _xmlFile, List<string> ___backgrounds, List<string> ___tips)
        {

            // As an iterator, none of this body runs until the caller first advances the
            // enumerator.
            XElement root = _xmlFile.XmlDoc.Root;
            // The lists are cleared before refilling so a repeated load does not duplicate tips or
            // backgrounds.
            ___backgrounds.Clear();
            ___tips.Clear();
            loadingTips.Clear();
            foreach (XElement el in root.Elements())
            {
                if (el.Name == "backgrounds")
                {
                    foreach (XElement element in el.Elements("tex"))
                    {
                        if (!element.HasAttribute("file"))
                            Debug.LogWarning("Backgrounds entry is missing file attribute, skipping.");
                        else
                            ___backgrounds.Add(element.GetAttribute("file"));
                    }
                }
                else
                {
                    // Only "backgrounds" and "tips" elements are read; all other child elements
                    // are ignored.
                    if (!(el.Name == "tips"))
                        continue;
                    foreach (XElement element in el.Elements("tip"))
                    {
                        // A tip with no key is added to neither list, which keeps the two lists
                        // index-aligned.
                        if (!element.HasAttribute("key"))
                            Debug.LogWarning("Loading tips entry is missing file attribute, skipping.");
                        else
                        {
                            loadingTips.Add(new LoadingTips
                            {
                                Title = element.GetAttribute("key"),
                                Description = element.HasAttribute("description") ? element.GetAttribute("description") : "",
                                Image = element.HasAttribute("image") ? element.GetAttribute("image") : "",
                                Icons = element.HasAttribute("icons") ? element.GetAttribute("icons") : ""
                            });

                            ___tips.Add(element.GetAttribute("key"));
                        }
                    }
                }
            }

            yield break;
        }
    }
}
