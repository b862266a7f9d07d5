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
		string text = bindingName;
		if (text == null)
		{
			return;
		}
		bool hasNotification = __instance.Notification != null;
		string result = string.Empty;
		if (!(text == "hasentry"))
		{
			if (text == "buffspritecolor")
			{
				Color32 color = (Color32)(hasNotification ? __instance.Notification.GetColor() : Color.white);
				result = $"{color.r},{color.g},{color.b},{color.a}";
				value = result;
				__result = true;
			}
		}
		else
		{
			result = hasNotification.ToString();
			value = result;
			__result = true;
		}
	}
}
