/*
 * Supplies three extra bindings to quest-tracker objective rows through a Harmony postfix on
 * GetBindingValue: a comma-separated color, a hex color and a text width. Colors follow the row's
 * quest objective while its owning quest is active. Failing that, they follow the row's challenge
 * objective, and otherwise a fixed fallback. Some per-state colors can be replaced through
 * attributes on the row, with the owner controller's colors as defaults. Other binding names keep
 * the game's own value and result.
 */
#region

using HarmonyLib;
using UnityEngine;

#endregion

namespace IxvaVan.PatchAddBinding;

internal class AddBinding_QuestTrackerObjectiveEntry
{
    [HarmonyPatch(typeof(XUiC_QuestTrackerObjectiveEntry))]
    [HarmonyPatch("GetBindingValue")]
    private class AddBinding_GALMEVO_QuestTrackerObjectiveEntry
    {
        [HarmonyPostfix]
        private static void Postfix(XUiC_QuestTrackerObjectiveEntry __instance, ref bool __result, ref string value,
            ref string bindingName)
        {
            if (bindingName != null)
            {
                var str = string.Empty;
                if (bindingName == "objectivecompletecolor")
                {
                    // The quest path is taken only when the objective exists, has an owner quest
                    // and that quest is Active. Otherwise the challenge objective is tried next.
                    if (__instance.questObjective != null && __instance.questObjective.OwnerQuest != null &&
                        __instance.questObjective.OwnerQuest.Active)
                        switch (__instance.questObjective.ObjectiveState)
                        {
                            case BaseObjective.ObjectiveStates.InProgress:
                                // InProgress and Warning can be overridden by attribute, falling
                                // back to the owner's incomplete and warning colors. Complete and
                                // Failed always use the owner's colors.
                                str = YE_Attributes.ShowStringAttributes(__instance, "inprogress_color",
                                    __instance.Owner.incompleteColor);
                                break;
                            case BaseObjective.ObjectiveStates.Warning:
                                str = YE_Attributes.ShowStringAttributes(__instance, "warning_color",
                                    __instance.Owner.warningColor);
                                break;
                            case BaseObjective.ObjectiveStates.Complete:
                                str = __instance.Owner.completeColor;
                                break;
                            case BaseObjective.ObjectiveStates.Failed:
                                str = __instance.Owner.incompleteColor;
                                break;
                        }
                    else if (__instance.challengeObjective != null)
                        str = __instance.challengeObjective.Complete
                            ? __instance.Owner.completeColor
                            : __instance.Owner.incompleteColor;
                    else
                        str = "0,0,0,1";

                    value = str;
                    __result = true;
                }

                if (bindingName == "objectivecompletehexcolor")
                {
                    if (__instance.questObjective != null && __instance.questObjective.OwnerQuest != null &&
                        __instance.questObjective.OwnerQuest.Active)
                    {
                        // This pick, based on the Complete flag, is kept for any state the switch
                        // below does not cover. The four listed states overwrite it.
                        str = __instance.questObjective.Complete
                            ? __instance.Owner.completeHexColor
                            : __instance.Owner.incompleteHexColor;
                        switch (__instance.questObjective.ObjectiveState)
                        {
                            case BaseObjective.ObjectiveStates.InProgress:
                                // The hex binding reads CustomAttributes directly. The attribute
                                // text is parsed into a Color by StringParsers.ParseColor and
                                // converted to hex by Utils.ColorToHex, so it is written as a
                                // color string ParseColor accepts.
                                if (__instance.CustomAttributes.ContainsKey("inprogress_hex_color"))
                                {
                                    var color =
                                        StringParsers.ParseColor(
                                            __instance.CustomAttributes["inprogress_hex_color"]);
                                    str = Utils.ColorToHex(color);
                                }
                                else
                                {
                                    str = __instance.Owner.incompleteHexColor;
                                }

                                break;
                            case BaseObjective.ObjectiveStates.Warning:
                                if (__instance.CustomAttributes.ContainsKey("warning_hex_color"))
                                {
                                    var color =
                                        StringParsers.ParseColor(
                                            __instance.CustomAttributes["warning_hex_color"]);
                                    str = Utils.ColorToHex(color);
                                }
                                else
                                {
                                    str = __instance.Owner.warningHexColor;
                                }

                                break;
                            case BaseObjective.ObjectiveStates.Complete:
                                str = __instance.Owner.completeHexColor;
                                break;
                            case BaseObjective.ObjectiveStates.Failed:
                                str = __instance.Owner.incompleteHexColor;
                                break;
                        }
                    }
                    else if (__instance.challengeObjective != null)
                    {
                        str = __instance.challengeObjective.Complete
                            ? __instance.Owner.completeHexColor
                            : __instance.Owner.incompleteHexColor;
                    }
                    else
                    {
                        // With no objective of either kind, the hex color is white.
                        str = "FFFFFF";
                    }

                    value = str;
                    __result = true;
                }

                if (bindingName == "objectivetextwidth")
                {
                    // Boolean quest objectives default to a width of 280 and all other rows to
                    // 300; both widths can be overridden by attribute.
                    if (__instance.questObjective != null && __instance.isBool)
                        str = YE_Attributes.ShowStringAttributes(__instance, "objective_width_icon", "280");
                    else
                        str = YE_Attributes.ShowStringAttributes(__instance, "objective_width", "300");

                    value = str;
                    __result = true;
                }
            }
        }
    }
}
