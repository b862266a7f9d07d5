/*
 * Adds extra binding names to the item-stack slot's binding lookup for UI templates. A Harmony
 * postfix runs after the game's own GetBindingValue. When the requested name is one of its own, it
 * writes a string into the by-ref value and forces the result to true. Names it does not recognise
 * leave the game's value and result untouched. The strings are sprite names, color strings or
 * short labels built from the slot's ItemStack, its slot index, what the local player knows, and
 * calls to YourEndGlobalSettings and YE_Attributes.
 */
#region

using HarmonyLib;

#endregion

namespace IxvaVan.PatchAddBinding;

[HarmonyPatch(typeof(XUiC_ItemStack))]
[HarmonyPatch("GetBindingValue")]
internal class AddBinding_ItemStack
{
    [HarmonyPostfix]
    private static void Postfix(XUiC_ItemStack __instance, ref bool __result, ref string _value, ref string _bindingName)
    {
        if (_bindingName != null)
        {
            var str = string.Empty;
            if (_bindingName == "itemunlock")
            {
                // Only items whose class unlocks something get a lock icon. Empty slots and
                // classes with no Unlocks entries get the empty sprite.
                if (!__instance.ItemStack.IsEmpty() &&
                    __instance.ItemStack.itemValue.ItemClass.Unlocks.Length > 0)
                {
                    // CheckKnown for the local player chooses between the locked and unlocked
                    // sprite. Each call passes an attribute key and the built-in sprite name used
                    // as the fallback.
                    if (!XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer,
                            __instance.ItemStack.itemValue.ItemClass,
                            __instance.ItemStack.itemValue))
                        str = YE_Attributes.ShowStringAttributes(__instance, "lock_background_sprite",
                            "ui_game_sprite_Book_lock");
                    else
                        str = YE_Attributes.ShowStringAttributes(__instance, "unlock_background_sprite",
                            "ui_game_sprite_Book_unlock");
                }
                else
                {
                    str = "ui_sprite_empty";
                }

                _value = str;
                __result = true;
            }

            if (_bindingName == "requiredtoolscolor")
            {
                str = "0,0,0,0";

                if (__instance.ItemStack != null && !__instance.ItemStack.IsEmpty()) str = "0,0,0,0";
                _value = str;
                __result = true;
            }

            if (_bindingName == "hasdurabilitybar")
            {
                str = "false";
                if (__instance.ItemStack != null)
                    str = (__instance.ItemStack.itemValue.MaxUseTimes > 0).ToString();
                _value = str;
                __result = true;
            }

            if (_bindingName == "modqualitycolor")
            {
                str = "0,0,0,0";
                if (__instance.ItemStack.itemValue.ItemClass != null && !__instance.ItemStack.IsEmpty())
                    str = YourEndGlobalSettings.ModQualityProperties(__instance.ItemStack.itemValue.ItemClass);
                _value = str;
                __result = true;
            }

            if (_bindingName == "modqualitysprite")
            {
                str = "ui_sprite_empty";
                if (__instance.ItemStack.itemValue.ItemClass != null && !__instance.ItemStack.IsEmpty())
                {
                    var modQuality = YourEndGlobalSettings.ModQualityValue(__instance.ItemStack.itemValue.ItemClass);
                    // A mod quality below 1 keeps the empty sprite, while a value of 3 gives
                    // "QualitySprite_3".
                    if (modQuality >= 1) str = "QualitySprite_" + modQuality;
                }

                _value = str;
                __result = true;
            }

            if (_bindingName == "modqualitytext")
            {
                str = "";
                if (__instance.ItemStack.itemValue.ItemClass != null && !__instance.ItemStack.IsEmpty())
                {
                    var modQuality = YourEndGlobalSettings.ModQualityValue(__instance.ItemStack.itemValue.ItemClass);
                    if (modQuality >= 1) str = modQuality.ToString();
                }

                _value = str;
                __result = true;
            }

            if (_bindingName == "qualitysprite")
            {
                str = "";
                // Quality 0 or less leaves an empty string rather than a sprite name.
                if (__instance.ItemStack != null && __instance.ItemStack.itemValue.Quality > 0)
                    str = "QualitySprite_" + __instance.ItemStack.itemValue.Quality;
                _value = str;
                __result = true;
            }

            if (_bindingName == "toolbeltkeycount")
            {
                // By default ten slots are numbered and numbers are shown. Slots past the limit,
                // or any slot when numbers are turned off, get an empty label.
                var maxToolbeltCount = YE_Attributes.ShowIntAttributes(__instance, "max_toolbelt_count", 10);
                var showSlotNumber = YE_Attributes.ShowBoolAttributes(__instance, "show_slot_number", true);
                // SlotNumber is zero-based, so the label uses SlotNumber + 1. Index 0 shows "1",
                // index 9 shows "0" for the tenth key, and index 11 gives 12 - 10, so "SHIFT + 2".
                if (__instance.SlotNumber + 1 <= maxToolbeltCount && showSlotNumber)
                {
                    if (__instance.SlotNumber + 1 > 10)
                        str = "SHIFT + " + (__instance.SlotNumber + 1 - 10);
                    else
                        str = __instance.SlotNumber + 1 == 10 ? "0" : (__instance.SlotNumber + 1).ToString();
                }
                else
                {
                    str = "";
                }

                _value = str;
                __result = true;
            }
        }
    }
}
