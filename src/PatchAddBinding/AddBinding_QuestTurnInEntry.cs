/*
 * Adds bindings to quest turn-in reward entries through a Harmony postfix on GetBindingValue. They
 * cover the stack count, reward name, quality number, mod-type icon, unlock sprite, mod quality
 * color, sprite and text, and a quality sprite. Most bindings read the entry's Item; the
 * reward-name and mod-quality ones test Reward instead before reading Item. When a name matches,
 * the computed string replaces value and __result becomes true; other names keep the original
 * outcome.
 */
#region

using HarmonyLib;

#endregion

namespace IxvaVan.PatchAddBinding;

internal class AddBinding_QuestTurnInEntry
{
    [HarmonyPatch(typeof(XUiC_QuestTurnInEntry))]
    [HarmonyPatch("GetBindingValue")]
    private class AddBinding_GALMEVO_QuestTurnInEntry
    {
        [HarmonyPostfix]
        private static void Postfix(XUiC_QuestTurnInEntry __instance, ref bool __result, ref string value,
            ref string bindingName, ref CachedStringFormatterInt ___durabilityValueFormatter)
        {
            if (bindingName != null)
            {
                var str = string.Empty;
                if (bindingName == "itemcount")
                {
                    // The count is hidden for items with durability, quality, mod status or mod
                    // slots, or a stack size of 1. For example, 5 of a class with Stacknumber 500
                    // and none of those flags shows "5". A missing reward or an empty item also
                    // gives "".
                    if (__instance.Reward != null && __instance.Item != null && !__instance.Item.IsEmpty())
                        str = __instance.Item.itemValue.MaxUseTimes > 0 || __instance.Item.itemValue.HasQuality ||
                              __instance.Item.itemValue.IsMod || __instance.Item.itemValue.HasModSlots ||
                              __instance.Item.itemValue.ItemClass.Stacknumber == 1
                            ? ""
                            : __instance.Item.count.ToString();

                    value = str;
                    __result = true;
                }

                if (bindingName == "onlyrewardname")
                {
                    // Only Reward is checked before the item's localized name is read.
                    str = __instance.Reward != null
                        ? __instance.Item.itemValue.ItemClass.GetLocalizedItemName()
                        : "";
                    value = str;
                    __result = true;
                }

                if (bindingName == "onlydurabilityvalue")
                {
                    if (__instance.Item != null && !__instance.Item.IsEmpty())
                    {
                        // Quality text appears only for items with quality, or whose class has
                        // sub-items, and only when Quality is above 0. Everything else yields "".
                        if (__instance.Item.itemValue.HasQuality ||
                            !__instance.Item.IsEmpty() && __instance.Item.itemValue.ItemClass.HasSubItems)
                            str = __instance.Item.itemValue.Quality > 0
                                ? ___durabilityValueFormatter.Format(__instance.Item.itemValue.Quality)
                                : "";
                        else
                            str = "";
                    }
                    else
                    {
                        str = "";
                    }

                    value = str;
                    __result = true;
                }

                if (bindingName == "itemtypemodicon")
                {
                    if (__instance.Item != null)
                        if (__instance.Item.itemValue.ItemClass is ItemClassModifier)
                        {
                            str = "ui_game_symbol_assemble";
                            var itemClassModifier = __instance.Item.itemValue.ItemClass as ItemClassModifier;
                            if (itemClassModifier.HasAnyTags(ItemClassModifier.CosmeticModTypes))
                                str = "ui_game_symbol_paint_bucket";
                        }

                    value = str;
                    __result = true;
                }

                if (bindingName == "itemunlock")
                {
                    // Missing or empty items, and those unlocking nothing, get the empty sprite.
                    // Otherwise CheckKnown for the local player picks the lock or unlock sprite,
                    // whose names can be set by attribute.
                    if (__instance.Item != null && !__instance.Item.IsEmpty() &&
                        __instance.Item.itemValue.ItemClass.Unlocks.Length > 0)
                    {
                        if (!XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer,
                                __instance.Item.itemValue.ItemClass, __instance.Item.itemValue))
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

                    value = str;
                    __result = true;
                }

                if (bindingName == "modqualitycolor")
                {
                    str = "0,0,0,0";
                    if (__instance.Reward != null)
                        str = YourEndGlobalSettings.ModQualityProperties(__instance.Item.itemValue.ItemClass);
                    value = str;
                    __result = true;
                }

                if (bindingName == "modqualitysprite")
                {
                    str = "ui_sprite_empty";
                    if (__instance.Reward != null)
                    {
                        var modQuality = YourEndGlobalSettings.ModQualityValue(__instance.Item.itemValue.ItemClass);
                        // Values below 1 leave the empty sprite, so a mod quality of 0 shows
                        // nothing while 2 gives "QualitySprite_2".
                        if (modQuality >= 1) str = "QualitySprite_" + modQuality;
                    }

                    value = str;
                    __result = true;
                }

                if (bindingName == "modqualitytext")
                {
                    str = "";
                    if (__instance.Reward != null)
                    {
                        var modQuality = YourEndGlobalSettings.ModQualityValue(__instance.Item.itemValue.ItemClass);
                        // Same threshold as the sprite: the number is written only from 1 upward.
                        if (modQuality >= 1) str = modQuality.ToString();
                    }

                    value = str;
                    __result = true;
                }

                if (bindingName == "qualitysprite")
                {
                    str = "ui_sprite_empty";
                    if (__instance.Item != null && !__instance.Item.IsEmpty())
                    {
                        if (__instance.Item.itemValue.HasQuality ||
                            !__instance.Item.IsEmpty() && __instance.Item.itemValue.ItemClass.HasSubItems)
                        {
                            // Negative quality is clamped to 0, which the check below treats as no
                            // quality, keeping the empty sprite. Quality 4 gives
                            // "QualitySprite_4".
                            var quality = __instance.Item.itemValue.Quality <= 0
                                ? 0
                                : __instance.Item.itemValue.Quality;
                            if (quality >= 1) str = "QualitySprite_" + quality;
                        }
                        else
                        {
                            str = "ui_sprite_empty";
                        }
                    }
                    else
                    {
                        str = "ui_sprite_empty";
                    }

                    value = str;
                    __result = true;
                }
            }
        }
    }
}
