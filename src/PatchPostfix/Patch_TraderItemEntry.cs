/*
 * Makes the hover sprite of an XUiC_GALMEVO_TraderItemEntry fully transparent whenever its Item
 * getter is read while the private item field is null; other trader entry types are left alone.
 */
using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchPostfix
{
    [HarmonyPatch(typeof(XUiC_TraderItemEntry))]
    class Patch_TraderItemEntry
    {
        [HarmonyPostfix]
        [HarmonyPatch("Item", MethodType.Getter)]
        public static void GetItem(XUiC_TraderItemEntry __instance, ItemStack ___item)
        {
            if (__instance is XUiC_GALMEVO_TraderItemEntry)
            {
                if (___item == null)
                {
                    if ((__instance as XUiC_GALMEVO_TraderItemEntry).hoverSprite != null)
                    {
                        (__instance as XUiC_GALMEVO_TraderItemEntry).hoverSprite.Color = new Color32(0, 0, 0, 0);
                    }
                }
            }
        }
    }
}
