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
            bool notification = __instance.Notification != null;

            switch (bindingName)
            {
                case "buffdescription":
                    value = notification ? __instance.Notification.Buff.BuffClass.Description : "";
                    __result = true;
                    return false;
                case "descriptionheight":
                    string toReturnHeight = "0";

                    if (notification)
                    {
                        YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                        System.Collections.Generic.List<YE_StatBuffs.DisplayTextBuffs> _DisplayTextBuffs = YE_StatBuffs._DisplayTextBuffs;
                        int buffDescriptionHeight = YE_StatsBuffInfoWindow.BuffDescriptionHeight(__instance, _DisplayTextBuffs);
                        toReturnHeight = buffDescriptionHeight.ToString();
                    }

                    value = toReturnHeight;
                    __result = true;
                    return false;
            }

            if (bindingName.StartsWith("buffstattitle") && !bindingName.Contains("-"))
            {
                string toReturn = string.Empty;
                if (notification)
                {
                    int num = int.Parse(bindingName.Replace("buffstattitle", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    System.Collections.Generic.List<YE_StatBuffs.DisplayTextBuffs> _DisplayTextBuffs = YE_StatBuffs._DisplayTextBuffs;
                    toReturn = YE_StatsBuffInfoWindow.GetStatBuffTextTitle(_DisplayTextBuffs, num);
                }

                value = toReturn;
                __result = true;
                return false;
            }

            if (bindingName.StartsWith("buffstatvalue") && !bindingName.Contains("icon") && !bindingName.Contains("title") && !bindingName.Contains("-") && bindingName.Length > 13 && bindingName.Length < 16)
            {
                string toReturn = string.Empty;
                if (notification)
                {
                    int num = int.Parse(bindingName.Replace("buffstatvalue", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    System.Collections.Generic.List<YE_StatBuffs.DisplayTextBuffs> _DisplayTextBuffs = YE_StatBuffs._DisplayTextBuffs;
                    toReturn = YE_StatsBuffInfoWindow.GetStatBuffTextValue(__instance, _DisplayTextBuffs, num);
                }

                value = toReturn;
                __result = true;
                return false;
            }

            if (bindingName.StartsWith("buffstaticon") && !bindingName.Contains("name") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 12 && bindingName.Length < 15)
            {
                string toReturn = string.Empty;
                if (notification)
                {
                    int num = int.Parse(bindingName.Replace("buffstaticon", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    System.Collections.Generic.List<YE_StatBuffs.DisplayTextBuffs> _DisplayTextBuffs = YE_StatBuffs._DisplayTextBuffs;
                    toReturn = YE_StatsBuffInfoWindow.GetStatBuffTextIcon(_DisplayTextBuffs, num);
                }

                value = toReturn;
                __result = true;
                return false;
            }

            if (bindingName.StartsWith("hasbuffstat") && !bindingName.Contains("-") && bindingName.Length > 11 && bindingName.Length < 14)
            {
                string toReturn = "false";
                if (notification)
                {
                    int num = int.Parse(bindingName.Replace("hasbuffstat", "")) - 1;

                    YE_StatBuffs.StatsInfoBuff(XUiM_PlayerBuffs.GetInfoFromBuff(__instance.xui.playerUI.entityPlayer, __instance.Notification, __instance.overridenBuff));
                    System.Collections.Generic.List<YE_StatBuffs.DisplayTextBuffs> _DisplayTextBuffs = YE_StatBuffs._DisplayTextBuffs;
                    if (YE_StatsBuffInfoWindow.GetStatBuffCount(_DisplayTextBuffs) > num)
                    {
                        toReturn = "true";
                    }
                }

                value = toReturn;
                __result = true;
                return false;
            }
            return true;
        }
    }
}
