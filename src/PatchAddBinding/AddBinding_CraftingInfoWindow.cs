/*
 * Extends the crafting info window's data bindings with many extra binding names, and can take
 * over its recipe selection. The Postfix runs after the game's GetBindingValue. For each name it
 * recognises, it writes a string into value and sets __result to true. Most blocks look up the
 * recipe's output ItemClass from the injected private recipe field and hand the formatting to
 * YourEndGlobalSettings, YE_StatsBool_Visible and related helpers. Labelled bindings give "Label:
 * value", "only" bindings give the bare value cut to a character limit, and "tooltiponly" bindings
 * give it in full. The SetRecipe prefix replaces the game's selection logic while the
 * RecipeUnlockedBy config flag is on.
 */
using System;
using HarmonyLib;
using InControl;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// The class-level attribute names XUiC_CraftingInfoWindow as the target type, and each
    /// method's own HarmonyPatch attribute names the method it hooks.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_CraftingInfoWindow))]
    internal class AddBinding_CraftingInfoWindow
    {
        /// <summary>
        /// Runs after the game's GetBindingValue has set its own value. Parameters with three
        /// leading underscores are Harmony injections of the window's private recipe,
        /// recipeCraftCount and recipeList fields. A matching block overwrites value and forces
        /// __result to true, so the name counts as handled. A name that no block matches keeps
        /// whatever the game returned.
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        private static void Postfix(XUiC_CraftingInfoWindow __instance, ref bool __result, ref string value, ref string bindingName, ref Recipe ___recipe, XUiC_RecipeCraftCount ___recipeCraftCount, ref XUiC_RecipeList ___recipeList)
        {
			// A null name can match none of the comparisons, and the StartsWith checks near the
			// end would throw on it, so every block sits behind this test.
			if (bindingName != null)
			{
				// Shared fallback: when a block's lookups fail (no recipe, no item class, or an
				// empty helper result), the binding resolves to this empty string instead of
				// keeping the game's value.
				string text = string.Empty;
				// The description bindings are delegated entirely, and the recipe is passed
				// through even when it is null.
				if (bindingName == "newitemdescription")
				{
					text = YourEndGlobalSettings.ShowCraftingInfoDescription(___recipe);
					value = text;
					__result = true;
				}
				if (bindingName == "tooltipitemdescription")
				{
					text = YourEndGlobalSettings.ShowTooltipCraftingInfoDescription(___recipe);
					value = text;
					__result = true;
				}
				// This is the labelled pattern several blocks use. A localized label key and the
				// helper's value are joined as "Label: value", but only when the value is
				// non-empty, so an item without a size gets no bare label. Container size is
				// looked up only for block items.
				if (bindingName == "containerSizeName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null && itemClass.IsBlock())
						{
							string containerSize = YourEndGlobalSettings.ShowContainerSize(itemClass);
							if (!string.IsNullOrEmpty(containerSize))
							{
								text = string.Format("{0}: {1}", Localization.Get("xuiContainerSizeName", false), containerSize);
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "isFoundIn")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							text = YourEndGlobalSettings.GetIsFoundIn(itemClass);
						}
					}
					value = text;
					__result = true;
				}
				// The ammo list text comes straight from the helper and has no label added here.
				if (bindingName == "isAllAmmoName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							text = YourEndGlobalSettings.ShowAllAmmoName(itemClass);
						}
					}
					value = text;
					__result = true;
				}
				// The item type gets the same "Label: value" treatment under the xuiItemType key,
				// and is skipped when the helper returns null or "".
				if (bindingName == "itemTypeName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							string itemType = YourEndGlobalSettings.GetItemType(itemClass);
							if (!string.IsNullOrEmpty(itemType))
							{
								text = string.Format("{0}: {1}", Localization.Get("xuiItemType", false), itemType);
							}
						}
					}
					value = text;
					__result = true;
				}
				// Only recipes whose craftingToolType is above zero need a tool. The tool's
				// ItemClass is read from ItemClass.list at that index and shown by its localized
				// item name.
				if (bindingName == "toolRequiredName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null && ___recipe.craftingToolType > 0)
						{
							ItemClass toolClass = ItemClass.list[___recipe.craftingToolType];
							if (toolClass != null)
							{
								text = string.Format("{0}: {1}", Localization.Get("xuiToolRequiredName", false), toolClass.GetLocalizedItemName());
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "hasRequiredtoolvisible")
				{
					text = YE_StatsBool_Visible.HasRequiredToolVisible(___recipe).ToString();
					value = text;
					__result = true;
				}
				// The tool icon block resolves the tool through ItemClass.GetForId instead, and
				// leaves the value empty when no tool is required.
				if (bindingName == "toolRequiredIcon")
				{
					if (___recipe != null && ___recipe.craftingToolType > 0)
					{
						ItemClass toolClass = ItemClass.GetForId(___recipe.craftingToolType);
						if (toolClass != null)
						{
							text = YourEndGlobalSettings.ShowToolsIcon(toolClass);
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "toolRequiredNameMain")
				{
					text = YourEndGlobalSettings.ShowCraftingTools(___recipe);
					value = text;
					__result = true;
				}
				// The check sprite is computed only for recipes that need a tool. The helper also
				// receives the window and the recipe list.
				if (bindingName == "toolRequiredCheck")
				{
					if (___recipe != null && ___recipe.craftingToolType > 0)
					{
						text = YourEndGlobalSettings.ShowToolCheckSprite(__instance, ___recipe, ___recipeList);
					}
					value = text;
					__result = true;
				}
				// This default colour string applies when the recipe needs no tool. Otherwise the
				// helper supplies the colour from the window, recipe and recipe list.
				if (bindingName == "toolRequiredCheckColor")
				{
					text = "0,0,0,0";
					if (___recipe != null && ___recipe.craftingToolType > 0)
					{
						text = YourEndGlobalSettings.ShowToolCheckColor(__instance, ___recipe, ___recipeList);
					}
					value = text;
					__result = true;
				}
				// The unlock hint is produced only while XUiM_Recipes reports the recipe as still
				// locked for this UI. An unlocked recipe yields an empty string.
				if (bindingName == "unlockedByName")
				{
					if (___recipe != null && !XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, ___recipe))
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							text = YourEndGlobalSettings.GetUnlockedByName(itemClass);
						}
					}
					value = text;
					__result = true;
				}
				// The group name and group icon both come from helpers that also take the window.
				// The icon block passes the item class without a null check.
				if (bindingName == "groupsName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							text = YourEndGlobalSettings.GetGroupName(__instance, itemClass);
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "groupsIcon")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YourEndGlobalSettings.GetGroupIcon(__instance, itemClass);
					}
					value = text;
					__result = true;
				}
				// Unlike the item-type block, this one passes the item class to ShowRecipeItemType
				// without a null check, along with the recipe itself.
				if (bindingName == "typeName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						string recipeItemType = YourEndGlobalSettings.ShowRecipeItemType(itemClass, ___recipe);
						if (!string.IsNullOrEmpty(recipeItemType))
						{
							text = string.Format("{0}: {1}", Localization.Get("xuiTypeName", false), recipeItemType);
						}
					}
					value = text;
					__result = true;
				}
				// Material and repair helpers return localization keys, so both the label and the
				// tag go through Localization.Get before they are joined.
				if (bindingName == "materialName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							string tagName = YourEndGlobalSettings.ShowMaterial(itemClass);
							if (!string.IsNullOrEmpty(tagName))
							{
								text = string.Format("{0}: {1}", Localization.Get("xuiMaterialName", false), Localization.Get(tagName, false));
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "repairName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						string tagName = YourEndGlobalSettings.ShowRepairTools(itemClass);
						if (!string.IsNullOrEmpty(tagName))
						{
							text = string.Format("{0}: {1}", Localization.Get("xuiRepairName", false), Localization.Get(tagName, false));
						}
					}
					value = text;
					__result = true;
				}
				// A fresh ItemValue of the output item is built, and its first action is checked
				// for a ranged action with a non-empty magazine list. The entry at that value's
				// SelectedAmmoTypeIndex names the ammo ItemClass, whose item name is then
				// localized.
				if (bindingName == "ammoName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass.Actions.Length != 0)
						{
							ItemValue itemValue = new ItemValue(___recipe.itemValueType, false);
							if (itemValue.ItemClass.Actions[0] is ItemActionRanged rangedAction && rangedAction.MagazineItemNames != null && rangedAction.MagazineItemNames.Length != 0)
							{
								ItemClass ammoClass = ItemClass.GetItemClass(rangedAction.MagazineItemNames[itemValue.SelectedAmmoTypeIndex], false);
								text = string.Format("{0}: {1}", Localization.Get("xuiAmmoName", false), Localization.Get(ammoClass.GetItemName(), false));
							}
						}
					}
					value = text;
					__result = true;
				}
				// The count is shown only for recipes that produce more than one item per craft.
				// It is the per-craft output from XUiM_Recipes times the selected craft count, so
				// 5 per craft with a count of 3 gives a value of 15.
				if (bindingName == "craftCountName")
				{
					if (___recipe != null && ___recipe.count > 1)
					{
						int outputCount = XUiM_Recipes.GetRecipeCraftOutputCount(__instance.xui, ___recipe) * ___recipeCraftCount.Count;
						text = string.Format("{0}: {1}", Localization.Get("xuiCountName", false), outputCount.ToString());
					}
					value = text;
					__result = true;
				}
				// This needs a non-empty craftingArea string. A recipe with an empty area gets no
				// area label here.
				if (bindingName == "craftingAreaName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null && ___recipe.craftingArea != null && ___recipe.craftingArea.Length > 0)
						{
							text = string.Format("{0}: {1}", Localization.Get("xuiAreaName", false), Localization.Get(___recipe.craftingArea, false));
						}
					}
					value = text;
					__result = true;
				}
				// itemlock and itemunlock mirror each other. Both require the item's Unlocks value
				// to differ from "". itemlock is "true" when the local player does not yet know
				// the item, and itemunlock when they do. An item whose Unlocks is "" gives "false"
				// for both.
				if (bindingName == "itemlock")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass.Unlocks != "" && !XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, itemClass, null))
						{
							text = "true";
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "itemunlock")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass.Unlocks != "" && XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, itemClass, null))
						{
							text = "true";
						}
					}
					value = text;
					__result = true;
				}
				// The quality sprite is produced only for outputs that show a quality bar, and its
				// tier is the window's SelectedCraftingTier. For example, tier 3 gives
				// "QualitySprite_3", while tier 0 or below leaves the value empty.
				if (bindingName == "qualitysprite")
				{
					if (___recipe != null && ___recipe.GetOutputItemClass().ShowQualityBar)
					{
						int craftingTier = ___recipe.GetCraftingTier(__instance.xui.playerUI.entityPlayer);
						craftingTier = __instance.SelectedCraftingTier;
						if (craftingTier > 0)
						{
							text = "QualitySprite_" + craftingTier.ToString();
						}
					}
					value = text;
					__result = true;
				}
				// Block tools are named through the Block entry at the tool's Id, and other tools
				// by their localized item name. The localized xuiToolRequired text is used as a
				// format string, with the name filling {0}.
				if (bindingName == "onlytoolRequiredName")
				{
					if (___recipe != null)
					{
						ItemClass toolClass = ItemClass.GetForId(___recipe.craftingToolType);
						if (toolClass != null)
						{
							string toolName = toolClass.IsBlock() ? Block.list[toolClass.Id].GetLocalizedBlockName() : toolClass.GetLocalizedItemName();
							string format = Localization.Get("xuiToolRequired", false);
							text = string.Format(format, toolName);
						}
					}
					value = text;
					__result = true;
				}
				// The colour default is replaced by the ModQualityProperties result whenever a
				// recipe exists.
				if (bindingName == "modqualitycolor")
				{
					text = "0,0,0,0";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YourEndGlobalSettings.ModQualityProperties(itemClass);
					}
					value = text;
					__result = true;
				}
				// A mod quality of 1 or more uses the same QualitySprite_N naming as crafted
				// quality, and anything lower keeps the empty sprite. The modqualitytext block
				// below uses the same threshold but shows the bare number.
				if (bindingName == "modqualitysprite")
				{
					text = "ui_sprite_empty";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							int modQuality = YourEndGlobalSettings.ModQualityValue(itemClass);
							if (modQuality >= 1)
							{
								text = "QualitySprite_" + modQuality.ToString();
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "modqualitytext")
				{
					text = "";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							int modQuality = YourEndGlobalSettings.ModQualityValue(itemClass);
							if (modQuality >= 1)
							{
								text = modQuality.ToString();
							}
						}
					}
					value = text;
					__result = true;
				}
				// The result is "true" when either indicator applies: the output shows a quality
				// bar, or the item has a mod quality of at least 1. The second check can only set
				// "true", never undo the first.
				if (bindingName == "hasqualitysprite")
				{
					text = "false";
					if (___recipe != null)
					{
						if (___recipe.GetOutputItemClass().ShowQualityBar)
						{
							text = "true";
						}
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						int modQuality = YourEndGlobalSettings.ModQualityValue(itemClass);
						if (modQuality >= 1)
						{
							text = "true";
						}
					}
					value = text;
					__result = true;
				}
				// The icon falls back in three steps. The empty sprite stays when there is no
				// recipe, item class or area. An empty area string gives the hammer sprite.
				// Otherwise the icon comes from the workstation data that CraftingManager holds
				// for that area name.
				if (bindingName == "craftingAreaIcon")
				{
					text = "ui_sprite_empty";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							if (___recipe.craftingArea != null)
							{
								if (___recipe.craftingArea.Length > 0)
								{
									WorkstationData workstationData = CraftingManager.GetWorkstationData(___recipe.craftingArea);
									text = workstationData.WorkstationIcon;
								}
								else
								{
									text = "ui_game_symbol_hammer";
								}
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "showCraftingColor")
				{
					text = YourEndGlobalSettings.ShowCrafting(___recipe, ___recipeList, __instance);
					value = text;
					__result = true;
				}
				if (bindingName == "showunlockedpos")
				{
					text = YE_SizeableCraftingInfoWindow.ShowUnlockedPos(__instance, ___recipe);
					value = text;
					__result = true;
				}
				// This "only" variant gives the bare localized material without a label, cut to
				// the stat_max_char limit read through ShowIntAttributes with 20 passed in. A
				// 26-character name with limit 20 becomes its first 20 characters plus "...", 23
				// in all. A name of exactly 20 characters is kept whole.
				if (bindingName == "onlymaterial")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							string tagName = YourEndGlobalSettings.ShowAlwaysMaterial(itemClass);
							if (!string.IsNullOrEmpty(tagName))
							{
								int maxChars = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
								string localized = Localization.Get(tagName, false);
								if (localized.Length > maxChars)
								{
									text = localized.Substring(0, maxChars) + "...";
								}
								else
								{
									text = localized;
								}
							}
						}
					}
					value = text;
					__result = true;
				}
				// The tooltip variant returns the same localized material with no truncation.
				if (bindingName == "tooltiponlymaterial")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							string tagName = YourEndGlobalSettings.ShowAlwaysMaterial(itemClass);
							if (!string.IsNullOrEmpty(tagName))
							{
								text = Localization.Get(tagName, false);
							}
						}
					}
					value = text;
					__result = true;
				}
				// The repair variant is cut with the same stat_max_char limit. The item class is
				// passed to ShowRepairTools without a null check.
				if (bindingName == "onlyrepair")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						string tagName = YourEndGlobalSettings.ShowRepairTools(itemClass);
						if (!string.IsNullOrEmpty(tagName))
						{
							int maxChars = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
							string localized = Localization.Get(tagName, false);
							if (localized.Length > maxChars)
							{
								text = localized.Substring(0, maxChars) + "...";
							}
							else
							{
								text = localized;
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "tooltiponlyrepair")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						string tagName = YourEndGlobalSettings.ShowRepairTools(itemClass);
						if (!string.IsNullOrEmpty(tagName))
						{
							text = Localization.Get(tagName, false);
						}
					}
					value = text;
					__result = true;
				}
				// This uses the same ammo lookup as ammoName, but the localized item name is
				// passed through Localization.Get once more and then cut to the character limit.
				if (bindingName == "onlyammo")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass.Actions.Length != 0)
						{
							ItemValue itemValue = new ItemValue(___recipe.itemValueType, false);
							if (itemValue.ItemClass.Actions[0] is ItemActionRanged rangedAction && rangedAction.MagazineItemNames != null && rangedAction.MagazineItemNames.Length != 0)
							{
								ItemClass ammoClass = ItemClass.GetItemClass(rangedAction.MagazineItemNames[itemValue.SelectedAmmoTypeIndex], false);
								string ammoName = Localization.Get(ammoClass.GetLocalizedItemName(), false);
								int maxChars = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
								if (ammoName.Length > maxChars)
								{
									text = ammoName.Substring(0, maxChars) + "...";
								}
								else
								{
									text = ammoName;
								}
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "tooltiponlyammo")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass.Actions.Length != 0)
						{
							ItemValue itemValue = new ItemValue(___recipe.itemValueType, false);
							if (itemValue.ItemClass.Actions[0] is ItemActionRanged rangedAction && rangedAction.MagazineItemNames != null && rangedAction.MagazineItemNames.Length != 0)
							{
								ItemClass ammoClass = ItemClass.GetItemClass(rangedAction.MagazineItemNames[itemValue.SelectedAmmoTypeIndex], false);
								text = Localization.Get(ammoClass.GetItemName(), false);
							}
						}
					}
					value = text;
					__result = true;
				}
				// This is the bare-number form of craftCountName, under the same rule that the
				// recipe makes more than one item.
				if (bindingName == "onlycraftCount")
				{
					if (___recipe != null && ___recipe.count > 1)
					{
						text = (XUiM_Recipes.GetRecipeCraftOutputCount(__instance.xui, ___recipe) * ___recipeCraftCount.Count).ToString();
					}
					value = text;
					__result = true;
				}
				if (bindingName == "onlycontainersize")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null && itemClass.IsBlock())
						{
							string containerSize = YourEndGlobalSettings.ShowContainerSize(itemClass);
							if (!string.IsNullOrEmpty(containerSize))
							{
								text = containerSize;
							}
						}
					}
					value = text;
					__result = true;
				}
				// An empty craftingArea string here gives the localized "Backpack" text instead of
				// nothing. A null area still leaves the value empty.
				if (bindingName == "onlycraftingArea")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null && ___recipe.craftingArea != null)
						{
							if (___recipe.craftingArea.Length > 0)
							{
								string areaName = Localization.Get(___recipe.craftingArea, false);
								int maxChars = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
								if (areaName.Length > maxChars)
								{
									text = areaName.Substring(0, maxChars) + "...";
								}
								else
								{
									text = areaName;
								}
							}
							else
							{
								text = Localization.Get("Backpack", false);
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "tooltiponlycraftingArea")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null && ___recipe.craftingArea != null)
						{
							if (___recipe.craftingArea.Length > 0)
							{
								text = Localization.Get(___recipe.craftingArea, false);
							}
							else
							{
								text = Localization.Get("Backpack", false);
							}
						}
					}
					value = text;
					__result = true;
				}
				// The recipe item type is cut to the character limit, while the tooltip form below
				// returns it whole.
				if (bindingName == "onlyGroupTypeName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						string recipeItemType = YourEndGlobalSettings.ShowRecipeItemType(itemClass, ___recipe);
						if (!string.IsNullOrEmpty(recipeItemType))
						{
							int maxChars = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
							if (recipeItemType.Length > maxChars)
							{
								text = recipeItemType.Substring(0, maxChars) + "...";
							}
							else
							{
								text = recipeItemType;
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "tooltiponlyGroupTypeName")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						string recipeItemType = YourEndGlobalSettings.ShowRecipeItemType(itemClass, ___recipe);
						if (!string.IsNullOrEmpty(recipeItemType))
						{
							text = recipeItemType;
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "onlyType")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							string itemType = YourEndGlobalSettings.GetItemType(itemClass);
							if (!string.IsNullOrEmpty(itemType))
							{
								int maxChars = YE_Attributes.ShowIntAttributes(__instance, "stat_max_char", 20);
								if (itemType.Length > maxChars)
								{
									text = itemType.Substring(0, maxChars) + "...";
								}
								else
								{
									text = itemType;
								}
							}
						}
					}
					value = text;
					__result = true;
				}
				if (bindingName == "tooltiponlyType")
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							string itemType = YourEndGlobalSettings.GetItemType(itemClass);
							if (!string.IsNullOrEmpty(itemType))
							{
								text = itemType;
							}
						}
					}
					value = text;
					__result = true;
				}
				// The has* visibility bindings start at "false" and, when a recipe exists, take
				// the helper's boolean through ToString.
				if (bindingName == "hasmaterialName")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YE_StatsBool_Visible.HasMaterial(__instance, itemClass).ToString();
					}
					value = text;
					__result = true;
				}
				if (bindingName == "hasrepairName")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YE_StatsBool_Visible.HasRepairTools(itemClass).ToString();
					}
					value = text;
					__result = true;
				}
				// The crafted, ammo and output-count checks receive the recipe directly, even when
				// it is null.
				if (bindingName == "hascraftingAreaName")
				{
					text = YE_StatsBool_Visible.HasCrafted(___recipe).ToString();
					value = text;
					__result = true;
				}
				if (bindingName == "hasammoName")
				{
					text = YE_StatsBool_Visible.HasAmmo(___recipe).ToString();
					value = text;
					__result = true;
				}
				if (bindingName == "hascontainerSizeName")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YE_StatsBool_Visible.HasContainerSize(itemClass).ToString();
					}
					value = text;
					__result = true;
				}
				if (bindingName == "hascraftCount")
				{
					text = YE_StatsBool_Visible.HasOutputCount(___recipe).ToString();
					value = text;
					__result = true;
				}
				if (bindingName == "hasgroupTypeName")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YE_StatsBool_Visible.HasItemType(itemClass).ToString();
					}
					value = text;
					__result = true;
				}
				if (bindingName == "hasitemTypeName")
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						text = YE_StatsBool_Visible.HasPropertyItemType(itemClass).ToString();
					}
					value = text;
					__result = true;
				}
				// The display entry follows the Block's DisplayType (Block.list at the output's
				// itemValueType) when the output is a block, and the item's own DisplayType
				// otherwise. The helper's height is written as an integer string.
				if (bindingName == "descriptionheight")
				{
					text = "0";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							text = YE_SizeableCraftingInfoWindow.ShowDescriptionHeight(__instance, ___recipe, displayEntry).ToString();
						}
					}
					value = text;
					__result = true;
				}
				// The text height is the description height minus 10, floored at "0". A height of
				// 35 gives "25", and 10 or less gives "0".
				if (bindingName == "descriptiontextheight")
				{
					text = "0";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							text = ((YE_SizeableCraftingInfoWindow.ShowDescriptionHeight(__instance, ___recipe, displayEntry) <= 10) ? "0" : (YE_SizeableCraftingInfoWindow.ShowDescriptionHeight(__instance, ___recipe, displayEntry) - 10).ToString());
						}
					}
					value = text;
					__result = true;
				}
				// "hasitemstat" is 11 characters long, so lengths 12–13 allow a one- or
				// two-character suffix. Names containing "-" are excluded, and the suffix must be
				// digits for int.Parse. For "hasitemstat3", 3 becomes index 2, which is "true"
				// when the display entry has more than 2 stats.
				if (bindingName.StartsWith("hasitemstat") && !bindingName.Contains("-") && bindingName.Length > 11 && bindingName.Length < 14)
				{
					text = "false";
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							int statIndex = int.Parse(bindingName.Replace("hasitemstat", "")) - 1;
							if (YourEndGlobalSettings.StatsCount(displayEntry) > statIndex)
							{
								text = "true";
							}
						}
					}
					value = text;
					__result = true;
				}
				// "itemstaticon" is 12 characters long, so lengths 13–14 allow a one- or two-digit
				// suffix. Excluding "name" and "title" keeps the icon-name and title bindings out.
				// "itemstaticon4" gives index 3.
				if (bindingName.StartsWith("itemstaticon") && !bindingName.Contains("name") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 12 && bindingName.Length < 15)
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							int statIndex = int.Parse(bindingName.Replace("itemstaticon", "")) - 1;
							text = YourEndGlobalSettings.GetStatIcon(displayEntry, statIndex);
						}
					}
					value = text;
					__result = true;
				}
				// "itemstaticonname" is 16 characters long, so lengths 17–18 allow a one- or
				// two-digit suffix. "itemstaticonname2" asks for the name of the stat at index 1.
				if (bindingName.StartsWith("itemstaticonname") && !bindingName.Contains("-") && !bindingName.Contains("title") && bindingName.Length > 16 && bindingName.Length < 19)
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							int statIndex = int.Parse(bindingName.Replace("itemstaticonname", "")) - 1;
							text = YourEndGlobalSettings.GetStatName(displayEntry, statIndex);
						}
					}
					value = text;
					__result = true;
				}
				// Title bindings have no length bound, so any suffix without "-" is parsed.
				// "itemstattitle10" gives index 9.
				if (bindingName.StartsWith("itemstattitle") && !bindingName.Contains("-"))
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							int statIndex = int.Parse(bindingName.Replace("itemstattitle", "")) - 1;
							text = YourEndGlobalSettings.GetStatTitle(__instance, displayEntry, statIndex);
						}
					}
					value = text;
					__result = true;
				}
				// "itemstat" is 8 characters long, so lengths 9–10 allow a one- or two-character
				// suffix. The icon and title exclusions keep the longer bindings out. "itemstat5"
				// gives index 4.
				if (bindingName.StartsWith("itemstat") && !bindingName.Contains("icon") && !bindingName.Contains("title") && !bindingName.Contains("-") && bindingName.Length > 8 && bindingName.Length < 11)
				{
					if (___recipe != null)
					{
						ItemClass itemClass = ItemClass.GetForId(___recipe.itemValueType);
						if (itemClass != null)
						{
							// The preview item takes the selected crafting tier as both quality
							// bounds, or quality 1 while the recipe is still locked. The stack
							// size is the chosen craft count. StatColor then recolours the
							// helper's stat string.
							ItemValue itemValue = new ItemValue(___recipe.itemValueType, __instance.SelectedCraftingTier, __instance.SelectedCraftingTier, false, null, 1f);
							if (!XUiM_Recipes.GetRecipeIsUnlocked(__instance.xui, ___recipe))
							{
								itemValue = new ItemValue(___recipe.itemValueType, 1, 1, false, null, 1f);
							}
							ItemStack itemStack = new ItemStack(itemValue, ___recipeCraftCount.Count);
							ItemDisplayEntry displayEntry = UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.IsBlock() ? Block.list[___recipe.itemValueType].DisplayType : itemClass.DisplayType);
							int statIndex = int.Parse(bindingName.Replace("itemstat", "")) - 1;
							text = YE_Method_ReplaceStatColor.StatColor(__instance, YourEndGlobalSettings.GetStatValue(__instance, displayEntry, itemStack, statIndex));
						}
					}
					value = text;
					__result = true;
				}
			}
        }

		/// <summary>
		/// When the RecipeUnlockedBy config value is on, this prefix performs the selection itself
		/// and returns false, so the game's SetRecipe body is skipped. When it is off, it returns
		/// true and the game's method runs unchanged.
		/// </summary>
		[HarmonyPatch("SetRecipe")]
		[HarmonyPrefix]
		public static bool SetRecipe(XUiC_CraftingInfoWindow __instance, XUiC_RecipeEntry _recipeEntry)
		{
			if (YE_Config.GetPropertyValue("RecipeUnlockedBy"))
			{
				__instance.selectedEntry = _recipeEntry;
				// The craft count resets to 1 on every selection. When the count control exists,
				// its Count is set first and craftCount is copied from it so the two agree.
				// Without the control, only the field is set.
				if (__instance.recipeCraftCount != null)
				{
					__instance.recipeCraftCount.Count = 1;
					__instance.craftCount = __instance.recipeCraftCount.Count;
				}
				else
				{
					__instance.craftCount = 1;
				}
				// The view switches to the Ingredients tab only when the entry carries a recipe. A
				// null entry or recipe keeps the current tab.
				if (__instance.selectedEntry != null && __instance.selectedEntry.Recipe != null)
				{
					__instance.TabType = XUiC_CraftingInfoWindow.TabTypes.Ingredients;
					__instance.SetSelectedButtonByType(__instance.TabType);
				}
				__instance.IsDirty = true;
				return false;
			}
			else return true;
		}
    }
}
