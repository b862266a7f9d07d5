/*
 * Replaces the dialog response entry's binding lookup with a Harmony prefix that drives the
 * quest-preview layout: colors, response text and icon, and prefab details such as image, name,
 * biome, tier, distance and the night-only flag. Each handled name writes value, sets __result and
 * returns false, so the game's own GetBindingValue is skipped. Branches depend on whether a
 * response is present and whether its requirement is met. Text parsing is delegated to
 * YE_QuestPreviewHelpers methods, which are passed the raw response text.
 */
using System;
using HarmonyLib;
using UnityEngine;
using IxvaVan.PatchAddBinding;

namespace IxvaVan.PatchAddBinding;

[HarmonyPatch(typeof(XUiC_DialogResponseEntry))]
internal class AddBinding_DialogResponseEntry
{
    [HarmonyPatch("GetBindingValue")]
	[HarmonyPrefix]
	private static bool GetBindingValue(XUiC_DialogResponseEntry __instance, ref bool __result, ref string value, ref string bindingName)
	{
		// Computed once before the switch; when it is false, every handled binding reports its
		// initial default.
		bool hasResponse = __instance.CurrentResponse != null;
		string text = string.Empty;
		if (bindingName != null)
		{
			switch (bindingName)
			{
			case "hoverspriteone":
				text = "0,0,0,0";
				// Sprite colors come from YE_Attributes.ShowStringAttributes, called with a key
				// per state and a fallback color. Because the checks run Selected, then IsHovered,
				// then background, selection wins over hover.
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						if (__instance.Selected)
						{
							text = YE_Attributes.ShowStringAttributes(__instance, "selected_sprite_color", "140,131,100,255");
						}
						else if (__instance.IsHovered)
						{
							text = YE_Attributes.ShowStringAttributes(__instance, "hover_sprite_color", "128,128,128,255");
						}
						else
						{
							text = YE_Attributes.ShowStringAttributes(__instance, "background_sprite_color", "96,96,96,255");
						}
					}
					else
					{
						// An unmet requirement uses its own key regardless of selection or hover.
						text = YE_Attributes.ShowStringAttributes(__instance, "else_sprite_color", "96,96,96,255");
					}
				}
				value = text;
				__result = true;
				return false;
			case "hovertextone":
				text = "255,255,255,255";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						if (__instance.Selected)
						{
							text = YE_Attributes.ShowStringAttributes(__instance, "selected_text_color", "255,255,255,255");
						}
						else if (__instance.IsHovered)
						{
							text = YE_Attributes.ShowStringAttributes(__instance, "hover_text_color", "250,255,163,255");
						}
						else
						{
							text = "255,255,255,255";
						}
					}
					else
					{
						// Text colors consult attributes only for the selected and hovered states;
						// the idle and unmet-requirement colors are fixed strings.
						text = "200,200,200,255";
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabworkname":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						// A non-empty work name is passed with the "<||" and "||>" markers to
						// GetRemoveInsideText. Otherwise, the field shows the bracketed localized
						// xuiNext label only when the cleaned text equals that label.
						if (!string.IsNullOrEmpty(YE_QuestPreviewHelpers.GetWorkName(__instance.currentResponse.Text)))
						{
							text = YE_QuestPreviewHelpers.GetRemoveInsideText(YE_QuestPreviewHelpers.GetWorkName(__instance.currentResponse.Text), "<||", "||>");
						}
						else if (YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text) == "[" + Localization.Get("xuiNext") + "]")
						{
							text = "[" + Localization.Get("xuiNext") + "]";
						}
						else
						{
							text = "";
						}
					}
					else
					{
						// With an unmet requirement, the field shows the requirement description
						// for the local player instead of a work name.
						text = YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.GetRequiredDescription(__instance.xui.playerUI.entityPlayer));
					}
				}
				value = text;
				__result = true;
				return false;
			case "response":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						text = YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text);
					}
					else
					{
						text = YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.GetRequiredDescription(__instance.xui.playerUI.entityPlayer));
					}
				}
				value = text;
				__result = true;
				return false;
			case "showtraderresponses":
				text = "false";
				if (hasResponse && __instance.HasRequirement)
				{
					text = "true";
				}
				value = text;
				__result = true;
				return false;
			case "responseicon":
				text = "ui_sprite_empty";
				if (hasResponse && __instance.HasRequirement)
				{
					// GetResponsesIcon chooses the icon from the cleaned response text; without a
					// met requirement, the empty sprite stays.
					text = YE_QuestPreviewHelpers.GetResponsesIcon(YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text));
				}
				value = text;
				__result = true;
				return false;
			case "prefabPreview":
				text = "false";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						// The preview shows when the prefab parsed from the response location has
						// an image, or when the cleaned text contains either localized
						// buried-supplies quest string.
						if (YE_QuestPreviewHelpers.HasPrefabImage(YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text))))
						{
							text = "true";
						}
						else if (YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text).Contains(Localization.Get("xuiQuestBuriedSupplies")) || YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text).Contains(Localization.Get("xuiQuestIntroBuriedSupplies")))
						{
							text = "true";
						}
						else
						{
							text = "false";
						}
					}
					else
					{
						text = "false";
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabPreviewhover":
				text = "false";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						if (__instance.IsHovered)
						{
							// bool.ToString yields "True" or "False" here, while the other
							// branches use lowercase "false".
							text = YE_QuestPreviewHelpers.HasPrefabImage(YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text))).ToString();
						}
						else
						{
							text = "false";
						}
					}
					else
					{
						text = "false";
					}
				}
				value = text;
				__result = true;
				return false;
			case "newresponse":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						if (YE_QuestPreviewHelpers.HasPrefabImage(YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text))))
						{
							// With an image, the cleaned text gets a second line holding the
							// localized prefab-name label and the prefab's localized name. An
							// unmet requirement shows the description without
							// GetReplaceDialogText, unlike the response binding.
							text = YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text) + "\n" + Localization.Get("xuiTQPmodPrefabName") + Localization.Get(YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text)));
						}
						else
						{
							text = YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text);
						}
					}
					else
					{
						text = __instance.currentResponse.GetRequiredDescription(__instance.xui.playerUI.entityPlayer);
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabimage":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						// Unlike prefabPreview, this branch only requires a non-empty prefab name,
						// not HasPrefabImage. Buried-supplies text maps to "YE_TeasureSuplies" and
						// anything else to "YE_ui_nothing"; with no response, the value stays
						// empty.
						if (!string.IsNullOrEmpty(YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text))))
						{
							text = YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text));
						}
						else if (YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text).Contains(Localization.Get("xuiQuestBuriedSupplies")) || YE_QuestPreviewHelpers.GetReplaceDialogText(__instance.currentResponse.Text).Contains(Localization.Get("xuiQuestIntroBuriedSupplies")))
						{
							text = "YE_TeasureSuplies";
						}
						else
						{
							text = "YE_ui_nothing";
						}
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabnight":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						// The night, biome, tier and distance fields each pass the raw response
						// text to one helper, and each stays empty when the requirement is unmet.
						text = YE_QuestPreviewHelpers.GetNightOnly(__instance.currentResponse.Text);
					}
					else
					{
						text = "";
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabbiome":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						text = YE_QuestPreviewHelpers.GetBiomeName(__instance.currentResponse.Text);
					}
					else
					{
						text = "";
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabtier":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						text = YE_QuestPreviewHelpers.GetTier(__instance.currentResponse.Text);
					}
					else
					{
						text = "";
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabdistance":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						text = YE_QuestPreviewHelpers.GetDistance(__instance.currentResponse.Text);
					}
					else
					{
						text = "";
					}
				}
				value = text;
				__result = true;
				return false;
			case "prefabname":
				text = "";
				if (hasResponse)
				{
					if (__instance.HasRequirement)
					{
						// The parsed prefab name is used as a localization key.
						text = Localization.Get(YE_QuestPreviewHelpers.GetPrefabName(YE_QuestPreviewHelpers.GetPrefabLocation(__instance.currentResponse.Text)));
					}
					else
					{
						text = "";
					}
				}
				value = text;
				__result = true;
				return false;
			}
		}
		// Reached for a null name or any name outside the switch, so the original method computes
		// the value.
		return true;
	}
}
