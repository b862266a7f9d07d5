/*
 * Adds three mod-quality bindings to a part stack slot, running after the original lookup. Each
 * binding reports a neutral default (a transparent color, the empty sprite or blank text) unless
 * both the item class and the stack exist. In that case it asks the YourEndGlobalSettings helpers
 * for the quality.
 */
using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding;

[HarmonyPatch(typeof(XUiC_BasePartStack))]
internal class YE_AddBinding_BasePartStack
{
	[HarmonyPatch("GetBindingValue")]
	[HarmonyPostfix]
	private static void Postfix(XUiC_BasePartStack __instance, ref bool __result, ref string value, ref string bindingName)
	{
		if (bindingName != null)
		{
			string text = string.Empty;
			if (bindingName == "modqualitycolor")
			{
				text = "0,0,0,0";
				if (__instance.ItemClass != null && __instance.ItemStack != null)
				{
					text = YourEndGlobalSettings.ModQualityProperties(__instance.ItemClass);
				}
				value = text;
				__result = true;
			}
			if (bindingName == "modqualitysprite")
			{
				text = "ui_sprite_empty";
				if (__instance.ItemClass != null && __instance.ItemStack != null)
				{
					int quality = YourEndGlobalSettings.ModQualityValue(__instance.ItemClass);
					// A quality below 1 keeps the empty default; for example, quality 3 yields
					// "QualitySprite_3" here and "3" for the text binding.
					if (quality >= 1)
					{
						text = "QualitySprite_" + quality;
					}
				}
				value = text;
				__result = true;
			}
			if (bindingName == "modqualitytext")
			{
				text = "";
				if (__instance.ItemClass != null && __instance.ItemStack != null)
				{
					int quality = YourEndGlobalSettings.ModQualityValue(__instance.ItemClass);
					if (quality >= 1)
					{
						text = quality.ToString();
					}
				}
				value = text;
				__result = true;
			}
		}
	}
}
