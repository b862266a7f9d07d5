/*
 * Resolves custom buff-stat bindings in the buff info window as a Harmony prefix. A recognized
 * name sets value and __result and returns false, so the game's GetBindingValue is skipped; any
 * other name returns true and the original runs. Stat bindings first call
 * YE_StatBuffs.StatsInfoBuff with the buff's info, which fills the shared
 * YE_StatBuffs._DisplayTextBuffs. The YE_StatsBuffInfoWindow getters then read that list, so the
 * refresh call must come before each read.
 */
using HarmonyLib;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_BuffInfoWindow))]
    class AddBinding_BuffInfoWindow
    {
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPrefix]
        public static bool GetBindingValue(XUiC_BuffInfoWindow __instance, ref bool __result, ref string value, ref string bindingName)
        {
            // Without a notification, every handled branch still claims the binding and returns an
            // empty string, "0" or "false".
            bool hasNotification = __instance.Notification != null;

            switch (bindingName)
            {
                case "buffdescription":
                    value = hasNotification ? __instance.Notification.Buff.BuffClass.Description : "";
                    __result = true;
                    return false;
                case "descriptionheight":
                    // Height stays "0" when no buff is shown.
                    string toReturnHeight = "0";

                    if (hasNotification)
                    {
                        // Refreshes the shared display list before measuring it, because the
                        // height is derived from that list.
                        YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                        int buffDescriptionHeight = YE_StatsBuffInfoWindow.BuffDescriptionHeight(__instance, YE_StatBuffs._DisplayTextBuffs);
                        toReturnHeight = buffDescriptionHeight.ToString();
                    }

                    value = toReturnHeight;
                    __result = true;
                    return false;
            }

            // Title bindings accept any numeric suffix: "buffstattitle2" reads index 1.
            if (bindingName.StartsWith("buffstattitle") && !bindingName.Contains("-"))
            {
                string toReturn = string.Empty;
                if (hasNotification)
                {
                    int index = int.Parse(bindingName.Replace("buffstattitle", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    toReturn = YE_StatsBuffInfoWindow.GetStatBuffTextTitle(YE_StatBuffs._DisplayTextBuffs, index);
                }

                value = toReturn;
                __result = true;
                return false;
            }

            // "buffstatvalue" is 13 long, so only one- or two-character suffixes (length 14 or 15)
            // match; the icon and title exclusions mirror the item stat guards.
            if (bindingName.StartsWith("buffstatvalue") && !bindingName.Contains("icon") && !bindingName.Contains("title") && !bindingName.Contains("-") && bindingName.Length > 13 && bindingName.Length < 16)
            {
                string toReturn = string.Empty;
                if (hasNotification)
                {
                    int index = int.Parse(bindingName.Replace("buffstatvalue", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    toReturn = YE_StatsBuffInfoWindow.GetStatBuffTextValue(__instance, YE_StatBuffs._DisplayTextBuffs, index);
                }

                value = toReturn;
                __result = true;
                return false;
            }

            // "buffstaticon" is 12 long, so length 13 or 14 allows one- or two-character suffixes,
            // and excluding "name" leaves longer icon names to the original method.
            if (bindingName.StartsWith("buffstaticon") && !bindingName.Contains("name") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 12 && bindingName.Length < 15)
            {
                string toReturn = string.Empty;
                if (hasNotification)
                {
                    int index = int.Parse(bindingName.Replace("buffstaticon", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    toReturn = YE_StatsBuffInfoWindow.GetStatBuffTextIcon(YE_StatBuffs._DisplayTextBuffs, index);
                }

                value = toReturn;
                __result = true;
                return false;
            }

            // True when the display list has more entries than the zero-based index: with 2
            // entries, "hasbuffstat2" is "true" and "hasbuffstat3" is "false".
            if (bindingName.StartsWith("hasbuffstat") && !bindingName.Contains("-") && bindingName.Length > 11 && bindingName.Length < 14)
            {
                string toReturn = "false";
                if (hasNotification)
                {
                    int index = int.Parse(bindingName.Replace("hasbuffstat", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    if (YE_StatsBuffInfoWindow.GetStatBuffCount(YE_StatBuffs._DisplayTextBuffs) > index)
                    {
                        toReturn = "true";
                    }
                }

                value = toReturn;
                __result = true;
                return false;
            }
            // Names not handled above fall through to the original GetBindingValue.
            return true;
        }
    }
}
