using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{

    /// <summary>
    /// Postfix on XUiC_CharacterFrameWindow.GetBindingValue that adds the numbered bindings
    /// playerstattitleN and playerstatN. Other names keep the original's output.
    /// </summary>
    internal class AddBinding_CharacterFrameWindow
    {
        [HarmonyPatch(typeof(XUiC_CharacterFrameWindow))]
        [HarmonyPatch("GetBindingValue")]
        private class CharacterFrameWindow
        {
            public static void Postfix(XUiC_CharacterFrameWindow __instance, ref bool __result, ref string value, ref string bindingName, ref EntityPlayer ___player, ref List<DisplayInfoEntry> ___displayInfoEntries)
            {
                if (bindingName != null)
                {
                    if (bindingName.StartsWith("playerstattitle") && !bindingName.Contains("-"))
                    {
                        if (___player != null)
                        {
                            // Writes a fresh display-info list into the window's private field
                            // through the ___ reference before indexing. The stat list is
                            // therefore current for this lookup.
                            ___displayInfoEntries = UIDisplayInfoManager.Current.GetCharacterDisplayInfo();
                            // The suffix is 1-based: "playerstattitle1" gives index 0.
                            // Convert.ToInt32 throws if the suffix is not numeric.
                            int index = Convert.ToInt32(bindingName.Replace("playerstattitle", "")) - 1;
                            value = YE_StatsCharacterFrameWindow.GetStatTitle(__instance, ___displayInfoEntries, index);
                        }
                        else
                        {
                            value = string.Empty;
                        }

                        __result = true;
                    }

                    // playerstattitleN also starts with "playerstat". Excluding "title" keeps this
                    // block from trying to parse "title1" as a number.
                    if (bindingName.StartsWith("playerstat") && !bindingName.Contains("title") && !bindingName.Contains("-"))
                    {
                        if (___player != null)
                        {
                            ___displayInfoEntries = UIDisplayInfoManager.Current.GetCharacterDisplayInfo();
                            int index = Convert.ToInt32(bindingName.Replace("playerstat", "")) - 1;
                            value = YE_StatsCharacterFrameWindow.GetStatValue(__instance, ___displayInfoEntries, index);
                        }
                        else
                        {
                            value = "";
                        }

                        __result = true;
                    }
                }
            }

        }
    }
}
