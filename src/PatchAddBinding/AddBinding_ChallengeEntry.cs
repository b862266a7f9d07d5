/*
 * Adds a challengecheckcolor binding to challenge entries, as a postfix on GetBindingValue. Only
 * redeemed and ready-to-complete challenges get a visible color, read from the
 * challenge_redeemed_color or challenge_complet_color attribute, with the entry's disabledColor or
 * redeemableColor as the fallback. Every other case, including a missing entry or a hidden
 * challenge, yields the transparent "0,0,0,0".
 */
using HarmonyLib;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_ChallengeEntry))]
    class AddBinding_ChallengeEntry
    {
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        private static void Postfix(XUiC_ChallengeEntry __instance, ref string value, ref string bindingName, ref bool __result)
        {
            if (bindingName != null)
            {
                string toReturn = string.Empty;
                bool entryNotNull = __instance.Entry != null;

                if (bindingName == "challengecheckcolor")
                {
                    toReturn = "0,0,0,0";
                    if (entryNotNull)
                    {
                        // The order of tests sets priority: hidden first, then redeemed before
                        // ready to complete; tracked, hovered and all other entries fall back to
                        // transparent.
                        if (!__instance.IsChallengeVisible)
                        {
                            toReturn = "0,0,0,0";
                        }
                        else if (__instance.Entry.ChallengeState == Challenges.Challenge.ChallengeStates.Redeemed)
                        {
                            toReturn = YE_Attributes.ShowStringAttributes(__instance, "challenge_redeemed_color", __instance.disabledColor);
                        }
                        else if (__instance.Entry.ReadyToComplete)
                        {
                            toReturn = YE_Attributes.ShowStringAttributes(__instance, "challenge_complet_color", __instance.redeemableColor);
                        }
                        else if (__instance.Entry.IsTracked)
                        {
                            toReturn = "0,0,0,0";
                        }
                        else if (__instance.IsHovered)
                        {
                            toReturn = "0,0,0,0";
                        }
                        else
                        {
                            toReturn = "0,0,0,0";
                        }
                    }

                    value = toReturn;
                    __result = true;
                }
            }
        }
    }
}
