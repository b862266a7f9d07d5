using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_InGameMenuWindow), "GetBindingValue")]
    class AddBinding_InGameMenuWindow
    {
        /// <summary>
        /// Prefix that handles only "modversion"; any other name returns true and goes to the
        /// original method.
        /// </summary>
        [HarmonyPrefix]
        static bool GetBindingValue(XUiC_InGameMenuWindow __instance, ref bool __result, ref string _value, ref string _bindingName)
        {
            switch (_bindingName)
            {
                // Uses "ModVersionMain" first, then "ModVersion", otherwise an empty string. The
                // type text follows a space, so when "ModVersionType" is missing the result ends
                // in a space.
                case "modversion":
                    string Version = "";
                    if (Localization.Exists("ModVersionType")) Version = Localization.Get("ModVersionType");
                    if (Localization.Exists("ModVersionMain")) _value = Localization.Get("ModVersionMain") + " " + Version;
                    else if (Localization.Exists("ModVersion")) _value = Localization.Get("ModVersion") + " " + Version;
                    else _value = "";
                    __result = true;
                    return false;

                default:
                    return true;
            }
        }
    }
}
