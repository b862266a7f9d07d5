using HarmonyLib;
using System;

namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// Prefix that fully answers each binding it recognises and returns false, so the original
    /// GetBindingValue is skipped. Unrecognised names reach the final return true and are left to
    /// the original.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_ChallengeEntryDescriptionWindow), "GetBindingValue")]
    class AddBinding_ChallengeEntryDescriptionWindow
    {
        [HarmonyPrefix]
        static bool GetBindingValue(XUiC_ChallengeEntryDescriptionWindow __instance, ref string value, ref string bindingName, ref bool __result)
        {
            String text = String.Empty;
            switch (bindingName)
            {
                case "entryimage":
                    if (__instance.CurrentChallengeEntry != null)
                    {
                        // Any exception from the attribute reads or the file lookup is caught
                        // here. The binding then gets the "CP_NotFileExistsCatch" image name and
                        // is still marked as handled.
                        try
                        {
                            String challengeName = __instance.challengeClass.Name;
                            String imageBaseName = YE_Attributes.ShowStringAttributes(__instance, "challenge_image_base_name", "CP_");
                            Boolean showMessageLogs = YE_Attributes.ShowBoolAttributes(__instance, "show_message_on_console", true);

                            // The image name is the configured prefix plus the challenge name,
                            // with "CP_" as the default. A non-null lookup result means a preview
                            // file exists.
                            if (YE_FindDirectories.ChallengeView(challengeName, imageBaseName) != null)
                                text = imageBaseName + challengeName;
                            else
                            {
                                text = "CP_NotFileExists";
                                if (showMessageLogs) UnityEngine.Debug.LogWarning(imageBaseName + challengeName + ".png preview image not found");
                            }

                        }
                        catch (Exception ex)
                        {
                            text = "CP_NotFileExistsCatch";
                            UnityEngine.Debug.Log("Is showing the image of te Catch: "+ex);
                        }
                    }

                    // With no current entry, the image name stays empty.
                    value = text;
                    __result = true;
                    return false;

                // showpreview and !showpreview are opposites only while an entry is selected. With
                // no entry, both report "false".
                case "showpreview":
                    text = "false";
                    if (__instance.CurrentChallengeEntry != null)
                    {
                        String challengeName = __instance.challengeClass.Name;
                        String imageBaseName = YE_Attributes.ShowStringAttributes(__instance, "challenge_image_base_name", "CP_");
                        if (YE_FindDirectories.ChallengeView(challengeName, imageBaseName) != null)
                            text = "true";
                    }

                    value = text;
                    __result = true;
                    return false;

                case "!showpreview":
                    text = "false";
                    if (__instance.CurrentChallengeEntry != null)
                    {
                        String challengeName = __instance.challengeClass.Name;
                        String imageBaseName = YE_Attributes.ShowStringAttributes(__instance, "challenge_image_base_name", "CP_");
                        if (YE_FindDirectories.ChallengeView(challengeName, imageBaseName) == null)
                            text = "true";
                    }

                    value = text;
                    __result = true;
                    return false;

                // Text appears only when the preview is missing, naming the file that is expected.
                // With the default prefix that is "CP_" + challenge name + ".png".
                case "requiredimagename":
                    text = "";
                    if (__instance.CurrentChallengeEntry != null)
                    {
                        String challengeName = __instance.challengeClass.Name;
                        String imageBaseName = YE_Attributes.ShowStringAttributes(__instance, "challenge_image_base_name", "CP_");
                        if (YE_FindDirectories.ChallengeView(challengeName, imageBaseName) == null)
                            text = "[48FFF3]Required Image Name[-]: "+imageBaseName + challengeName + ".png";
                    }

                    value = text;
                    __result = true;
                    return false;

                // Only the first objective's description feeds this title. An empty objective list
                // gives an empty string.
                case "allobjetivetitle":
                    if (__instance.CurrentChallengeEntry != null)
                    {
                        if (__instance.CurrentChallengeEntry.ObjectiveList.Count > 0)
                            text = YE_TextForDescriptions.GetObjetive(__instance.CurrentChallengeEntry.ObjectiveList[0].DescriptionText);
                        else
                            text = "";

                    }

                    value = text;
                    __result = true;
                    return false;

                // Height is desc_height minus challenge_height for each objective. With the
                // defaults and 3 objectives: 196 - 40 * 3 = 76. With 5 objectives it is -4.
                // desc_height must be integer text for int.Parse.
                case "descriptiomheight":
                    text = YE_Attributes.ShowStringAttributes(__instance, "desc_height", "196");
                    if (__instance.CurrentChallengeEntry != null)
                    {
                        int objectiveHeight = YE_Attributes.ShowIntAttributes(__instance, "challenge_height", 40);
                        int objectiveCount = __instance.CurrentChallengeEntry.ObjectiveList.Count;
                        text = (int.Parse(text) - (objectiveHeight * objectiveCount)).ToString();
                    }

                    value = text;
                    __result = true;
                    return false;
            }

            // Numbered bindings use a 1-based suffix: "objectivetitle2" reads ObjectiveList[1].
            // The suffix must parse as an integer. Names containing "-" skip all these checks and
            // go to the original.
            if (bindingName.StartsWith("objectivetitle") && !bindingName.Contains("-"))
            {
                text = "";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("objectivetitle", "")) - 1;
                    if (__instance.CurrentChallengeEntry.ObjectiveList.Count > index)
                        text = __instance.CurrentChallengeEntry.ObjectiveList[index].DescriptionText;
                    else
                        text = "";

                }

                value = text;
                __result = true;
                return false;
            }
            // Same 1-based suffix as objectivetitle, but this reads StatusText.
            if (bindingName.StartsWith("objectivevalue") && !bindingName.Contains("-"))
            {
                text = "";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("objectivevalue", "")) - 1;
                    if (__instance.CurrentChallengeEntry.ObjectiveList.Count > index)
                        text = __instance.CurrentChallengeEntry.ObjectiveList[index].StatusText;
                    else
                        text = "";

                }

                value = text;
                __result = true;
                return false;
            }
            // Same 1-based suffix, mapped to an item icon through the objective's description
            // text.
            if (bindingName.StartsWith("objectiveicon") && !bindingName.Contains("-"))
            {
                text = "";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("objectiveicon", "")) - 1;
                    if (__instance.CurrentChallengeEntry.ObjectiveList.Count > index)
                        text = YE_TextForDescriptions.GetItemIcon(__instance.CurrentChallengeEntry.ObjectiveList[index].DescriptionText);
                    else
                        text = "";

                }

                value = text;
                __result = true;
                return false;
            }
            // Every other objective binding also starts with "objective". This catch-all therefore
            // excludes fill, title, value and icon, so "objective3" alone reads ObjectiveText at
            // index 2.
            if (bindingName.StartsWith("objective") && !bindingName.Contains("-") && !bindingName.Contains("fill") && !bindingName.Contains("title") && !bindingName.Contains("value") && !bindingName.Contains("icon"))
            {
                text = "";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("objective", "")) - 1;
                    if (__instance.CurrentChallengeEntry.ObjectiveList.Count > index)
                        text = __instance.CurrentChallengeEntry.ObjectiveList[index].ObjectiveText;
                    else
                        text = "";
                }

                value = text;
                __result = true;
                return false;
            }
            // "hasobjective2" is true when there are at least 2 objectives. bool.ToString yields
            // "True"/"False" here, while the no-entry default is lowercase "false".
            if (bindingName.StartsWith("hasobjective") && !bindingName.Contains("-"))
            {
                text = "false";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("hasobjective", "")) - 1;
                    text = (__instance.CurrentChallengeEntry.ObjectiveList.Count > index).ToString();
                }

                value = text;
                __result = true;
                return false;
            }
            // Unlike the other numbered bindings, this suffix is not 1-based. "hasequalobjective3"
            // is true only when there are exactly 3 objectives.
            if (bindingName.StartsWith("hasequalobjective") && !bindingName.Contains("-"))
            {
                text = "false";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("hasequalobjective", ""));
                    text = (__instance.CurrentChallengeEntry.ObjectiveList.Count == index).ToString();
                }

                value = text;
                __result = true;
                return false;
            }
            // FillAmount is turned into text with the default ToString. With no entry or too few
            // objectives the value is "0".
            if (bindingName.StartsWith("objectivefill") && !bindingName.Contains("-"))
            {
                text = "0";
                if (__instance.CurrentChallengeEntry != null)
                {
                    int index = int.Parse(bindingName.Replace("objectivefill", "")) - 1;
                    if (__instance.CurrentChallengeEntry.ObjectiveList.Count > index)
                        text = __instance.CurrentChallengeEntry.ObjectiveList[index].FillAmount.ToString();
                    else
                        text = "0";
                }

                value = text;
                __result = true;
                return false;
            }
            // The binding is not one of ours, so the original method runs.
            return true;
        }
    }
}
