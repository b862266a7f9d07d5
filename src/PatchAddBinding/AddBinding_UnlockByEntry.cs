/*
 * Harmony postfix on XUiC_UnlockByEntry.GetBindingValue that adds extra binding names after the
 * game's own method has run. For each name it handles, it overwrites value and sets the result to
 * true; other names keep whatever the original produced. Most bindings call UnlockData.GetLevel
 * for the local player and the recipe's output item and treat "--" as no level. They then reshape
 * the string by stripping bracketed text and color tags, adding a localized label, or trimming the
 * unlock name. Missing UnlockData yields an empty string, or "false" for hasentry.
 */
using HarmonyLib;
using System;
using IxvaVan;
using IxvaVan.ModConditions;


namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_UnlockByEntry))]
    internal class AddBinding_UnlockByEntry
    {
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        static void Postfix(XUiC_UnlockByEntry __instance, ref bool __result, ref string value, ref string bindingName)
        {
            // A null binding name leaves the original output untouched.
            if (bindingName != null)
            {
                bool hasData = __instance.UnlockData != null;
                string valueReturn = string.Empty;

                if (bindingName == "level")
                {
                    if (hasData)
                    {
                        string level =  __instance.UnlockData.GetLevel(__instance.xui.playerUI.entityPlayer, __instance.Recipe.GetOutputItemClass().Name);

                        if (level != "--")
                        {
                            // Passes the level through GetRemoveInsideText with parenthesis
                            // delimiters, then strips the listed color tags.
                            valueReturn = YE_QuestPreviewHelpers.GetRemoveInsideText(level, "(", ")").Replace("[FF2400]", "").Replace("[00FF91]", "").Replace("[-]", "");
                        }
                        else
                        {
                            valueReturn = "";
                        }
                    }
                    else
                    {
                        valueReturn = "";
                    }

                    value = valueReturn;
                    __result = true;
                }

                if (bindingName == "improvedlevel")
                {
                    if (hasData)
                    {
                        // Unlike "level", this binding keeps the raw level string, including any
                        // tags and parentheses.
                        string level = __instance.UnlockData.GetLevel(__instance.xui.playerUI.entityPlayer, __instance.Recipe.GetOutputItemClass().Name);                        

                        if (level != "--")
                        {
                            valueReturn = level;
                        }
                        else
                        {
                            valueReturn = "";
                        }
                    }
                    else
                    {
                        valueReturn = "";
                    }

                    value = valueReturn;
                    __result = true;
                }

                if (bindingName == "onlylevel")
                {
                    if (hasData)
                    {
                        string level = __instance.UnlockData.GetLevel(__instance.xui.playerUI.entityPlayer, __instance.Recipe.GetOutputItemClass().Name);

                        if (level != "--")
                        {
                            // Starts with a newline and a tinted localized label, so the text can
                            // follow other tooltip lines.
                            valueReturn = string.Format("\n[759FA5]{0}[-]: {1}", Localization.Get("YELEVEL"), level);

                            if (level.Contains("("))
                            {
                                // Inserts the localized requirement label before each "(" and the
                                // books label after each ")". For example, "5 (2)" becomes "5,
                                // <requirement> (2) <books>".
                                valueReturn = string.Format("\n[759FA5]{0}[-]: {1}", Localization.Get("YELEVEL"), level.Replace("(", ", " + Localization.Get("xuiUnlocksRequirement") +" (").Replace(")", ") " + Localization.Get("xuiRequiredBooks")));
                            }
                        }
                        else
                        {
                            valueReturn = "";
                        }
                    }
                    else
                    {
                        valueReturn = "";
                    }

                    value = valueReturn;
                    __result = true;
                }

                if (bindingName == "tooltipname")
                {
                    if (hasData)
                    {
                        // A tinted, localized "unlocked by" prefix followed by the unlock name.
                        string label = "[7DDFE0]" + Localization.Get("xuiUnlockedBy") + "[-]: ";

                        valueReturn = label + __instance.UnlockData.GetName();
                    }
                    else
                    {
                        valueReturn = "";
                    }

                    value = valueReturn;
                    __result = true;
                }

                if (bindingName == "onlyname")
                {
                    if (hasData)
                    {
                        string level = __instance.UnlockData.GetLevel(__instance.xui.playerUI.entityPlayer, __instance.Recipe.GetOutputItemClass().Name);
                        string unlockName = __instance.UnlockData.GetName();

                        if (level != "--")
                        {
                            valueReturn = unlockName;
                        }
                        else
                        {
                            // The name is truncated only when no level is shown. For example, a
                            // 40-character name becomes its first 35 characters plus "...".
                            valueReturn = unlockName.Length > 35 ? unlockName.Substring(0, 35) + "..." : unlockName;
                        }                       
                    }
                    else
                    {
                        valueReturn = "";
                    }

                    value = valueReturn;
                    __result = true;
                }

                if (bindingName == "hasentry")
                {
                    // Yields "True" only for a non-empty unlock name, from the bool's ToString.
                    // The no-data path yields lowercase "false".
                    valueReturn = hasData ? (__instance.UnlockData.GetName().Length > 0).ToString() : "false";

                    value = valueReturn;
                    __result = true;
                }
            }
        }
    }

    /// <summary>
    /// Empty subclass of XUiC_HUDStatBar with no members of its own.
    /// </summary>
    internal class FileName : XUiC_HUDStatBar
    {

    }
}
