using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_MainMenu))]
    class AddBinding_MainMenu
    {
        /// <summary>
        /// Postfix: runs after the original lookup and overwrites its value only for "modversion".
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        static void Postfix(XUiC_MainMenu __instance, ref bool __result, ref string _value, ref string _bindingName)
        {
            if (_bindingName != null)
            {
                if (_bindingName == "modversion")
                {
                    // This uses the same fallback order as the in-game menu: "ModVersionMain",
                    // then "ModVersion", otherwise empty. The type text is appended after a space.
                    string Version = "";
                    if (Localization.Exists("ModVersionType")) Version = Localization.Get("ModVersionType");
                    if (Localization.Exists("ModVersionMain")) _value = Localization.Get("ModVersionMain") + " " + Version;
                    else if (Localization.Exists("ModVersion")) _value = Localization.Get("ModVersion") + " " + Version;
                    else _value = "";
                    __result = true;
                }
            }
        }
    }
}
