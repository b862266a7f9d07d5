using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_VehicleFrameWindow), "GetBindingValue")]
    class AddBinding_VehicleFrameWindow
    {
        [HarmonyPostfix]
        public static void Postfix(XUiC_VehicleFrameWindow __instance, ref bool __result, ref string value, ref string bindingName)
        {
            if (bindingName != null)
            {
                // Vehicle is checked for null before GetVehicle is called. With no vehicle, every
                // binding below gives empty text but is still reported as handled.
                Vehicle CurrentVehicle = __instance.Vehicle != null ? __instance.Vehicle.GetVehicle() : null;
                string text = string.Empty;

                if (bindingName == "vehiclequalitytitle")
                {
                    text = CurrentVehicle != null ? Localization.Get("xuiQualityName") : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehiclequality")
                {
                    // For any vehicle this gives the fixed text "NONE". Nothing is read from the
                    // vehicle itself.
                    text = CurrentVehicle != null ? "NONE" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehiclequalityicon")
                {
                    text = CurrentVehicle != null ? "" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehicledurabilityicon")
                {
                    // All six stat icon bindings return the same sprite name. Giving one of them
                    // its own icon means changing only that branch.
                    text = CurrentVehicle != null ? "ui_game_key_de" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehiclespeedicon")
                {
                    text = CurrentVehicle != null ? "ui_game_key_de" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehiclenoiseicon")
                {
                    text = CurrentVehicle != null ? "ui_game_key_de" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehicleprotectionicon")
                {
                    text = CurrentVehicle != null ? "ui_game_key_de" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehiclepassengersicon")
                {
                    text = CurrentVehicle != null ? "ui_game_key_de" : "";
                    value = text;
                    __result = true;
                }

                if (bindingName == "vehiclefuelicon")
                {
                    text = CurrentVehicle != null ? "ui_game_key_de" : "";
                    value = text;
                    __result = true;
                }
            }
        }
    }
}
