/*
 * Adds an "npcPortrait" binding to the dialog respondent-name control, which picks a portrait
 * sprite for the current dialog respondent.
 */
using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
	internal class AddBinding_DialogRespondentName
	{
		[HarmonyPatch(typeof(XUiC_DialogRespondentName))]
		[HarmonyPatch("GetBindingValue")]
		private class YE_DialogRespondentNamePatch
        {
			public static void Postfix(XUiC_DialogRespondentName __instance, ref bool __result, ref string value, ref string bindingName)
			{
				if (bindingName != null)
				{
					if (bindingName == "npcPortrait")
					{
						value = "ui_nothing";
						EntityNPC respondent = __instance.xui.Dialog.Respondent;
						if (respondent != null)
						{
							// Drones get a fixed sprite and other NPCs their NPCInfo portrait,
							// while no respondent leaves "ui_nothing".
							if (respondent is EntityDrone)
							{
								value = "ui_npc_junkDrone";
							}
							else
							{
								value = respondent.NPCInfo.Portrait;
							}
						}
						__result = true;
					}
				}
			}
		}
    }
}
