using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_InGameMenuWindow), "GetBindingValue")]
    class AddBinding_InGameMenuWindow
    {
        [HarmonyPrefix]
        static bool GetBindingValue(XUiC_InGameMenuWindow __instance, ref bool __result, ref string _value, ref string _bindingName)
        {
            string text = "";
            switch (_bindingName)
            {
                case "modversion":
                    string Version = "";
                    if (Localization.Exists("ModVersionType")) Version = Localization.Get("ModVersionType");
                    if (Localization.Exists("ModVersionMain")) text = Localization.Get("ModVersionMain") + " " + Version;
                    else if (Localization.Exists("ModVersion")) text = Localization.Get("ModVersion") + " " + Version;
                    else text = "";
                    _value = text;
                    __result = true;
                    return false;

                default:
                    return true;
            }
        }
    }
}
