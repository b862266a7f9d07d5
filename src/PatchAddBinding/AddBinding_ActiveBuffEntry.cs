/*
 * Extends the buff entry's UI bindings after the game's own lookup: "hasentry" reports whether a
 * notification is attached, and "buffspritecolor" gives that notification's color as an r,g,b,a
 * string, or opaque white when there is none. Other names keep the original result.
 */
using HarmonyLib;
using UnityEngine;
using IxvaVan.PatchAddBinding;

namespace IxvaVan.PatchAddBinding;

[HarmonyPatch(typeof(XUiC_ActiveBuffEntry))]
internal class AddBinding_ActiveBuffEntry
{
    [HarmonyPatch("GetBindingValue")]
	[HarmonyPostfix]
	private static void Postfix(XUiC_ActiveBuffEntry __instance, ref bool __result, ref string value, ref string bindingName)
	{
		if (bindingName == null)
		{
			return;
		}
		bool hasNotification = __instance.Notification != null;
		if (bindingName != "hasentry")
		{
			if (bindingName == "buffspritecolor")
			{
				Color32 color = hasNotification ? __instance.Notification.GetColor() : Color.white;
				value = $"{color.r},{color.g},{color.b},{color.a}";
				__result = true;
			}
		}
		else
		{
			value = hasNotification.ToString();
			__result = true;
		}
	}
}
