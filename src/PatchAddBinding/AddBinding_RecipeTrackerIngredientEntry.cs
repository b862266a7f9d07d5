/*
 * Adds binding names to each ingredient row of the tracked recipe, patched in as a Harmony postfix
 * on GetBindingValue. Each recognized name overwrites value and sets __result to true, and other
 * names keep the original result. Most branches compare the injected private currentCount with the
 * required total, which is Ingredient.count times Owner.Count, to choose a color, a sprite or a
 * count text. Example: 3 per craft with Owner.Count 4 requires 12, so a currentCount of 12 counts
 * as enough and 11 does not.
 */
using System;
using HarmonyLib;

namespace IxvaVan.PatchAddBinding
{
    internal class AddBinding_RecipeTrackerIngredientEntry
    {
        /// <summary>
        /// The patch attributes sit on the nested class, which targets
        /// XUiC_RecipeTrackerIngredientEntry.GetBindingValue. Its single postfix method is picked
        /// out by HarmonyPostfix.
        /// </summary>
        [HarmonyPatch(typeof(XUiC_RecipeTrackerIngredientEntry))]
        [HarmonyPatch("GetBindingValue")]
        private class AddBinding_GALMEVO_RecipeTrackerIngredientEntry
        {
            [HarmonyPostfix]
            private static void Postfix(XUiC_RecipeTrackerIngredientEntry __instance, ref bool __result, ref string value, ref string bindingName, ref int ___currentCount)
            {
                if (bindingName != null)
                {
                    // With no ingredient, every branch writes a neutral value: a transparent color
                    // or an empty string.
                    bool hasIngredient = __instance.Ingredient != null;
                    string text = string.Empty;
                    if (bindingName == "onlyspritecolor")
                    {
                        if (hasIngredient)
                        {
                            // The comparison is "at least": holding exactly the required total
                            // already counts as enough.
                            if (___currentCount >= __instance.Ingredient.count * __instance.Owner.Count)
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "enough_sprite_color", "0,255,0,255");
                            }
                            else
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "notenough_sprite_color", "255,0,0,255");
                            }
                        }
                        else
                        {
                            text = "0,0,0,0";
                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "hashaveneedcount")
                    {
                        if (hasIngredient)
                        {
                            // The have count is read live from PlayerInventory.GetItemCount, not
                            // from the injected currentCount.
                            int haveCount = __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue);
                            int needCount = __instance.Ingredient.count * __instance.Owner.Count;
                            // Each localized format fills {0}. The need part starts on a new line
                            // and the have part follows after ", ", so both appear on one line.
                            string needText = string.Format("\n" + Localization.Get("xuiYouNeed", false), needCount.ToString());
                            string haveText = string.Format(", " + Localization.Get("xuiYouHave", false), haveCount.ToString());
                            text = needText + haveText;
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                    // This works like onlyspritecolor but reads separate check and notcheck
                    // attributes, which default to the same green and red.
                    if (bindingName == "onlyspritecheckcolor")
                    {
                        if (hasIngredient)
                        {
                            if (___currentCount >= __instance.Ingredient.count * __instance.Owner.Count)
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "check_sprite_color", "0,255,0,255");
                            }
                            else
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "notcheck_sprite_color", "255,0,0,255");
                            }
                        }
                        else
                        {
                            text = "0,0,0,0";
                        }
                        value = text;
                        __result = true;
                    }
                    // The default sprites are a check mark when enough is held and an x otherwise.
                    // With no ingredient the sprite name is "".
                    if (bindingName == "onlyspritecheck")
                    {
                        if (hasIngredient)
                        {
                            if (___currentCount >= __instance.Ingredient.count * __instance.Owner.Count)
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "check_sprite", "ui_game_symbol_check");
                            }
                            else
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "notcheck_sprite", "ui_game_symbol_x");
                            }
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                    // The count text is produced by YourEndGlobalSettings.GetTrackerCount, and
                    // only once the requirement is met.
                    if (bindingName == "onlyrecipecount")
                    {
                        if (hasIngredient)
                        {
                            if (___currentCount >= __instance.Ingredient.count * __instance.Owner.Count)
                            {
                                text = YourEndGlobalSettings.GetTrackerCount(__instance, ___currentCount, __instance.Ingredient.count, __instance.Owner.Count);
                            }
                            else
                            {
                                text = "";
                            }
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                    if (bindingName == "onlyhovercount")
                    {
                        if (hasIngredient)
                        {
                            if (___currentCount >= __instance.Ingredient.count * __instance.Owner.Count)
                            {
                                string resultCount = YourEndGlobalSettings.GetTrackerCount(__instance, ___currentCount, __instance.Ingredient.count, __instance.Owner.Count);
                                // The same tracker count is wrapped in the localized xuiReachfor
                                // format, with a leading newline, for hover text.
                                text = string.Format("\n" + Localization.Get("xuiReachfor", false), resultCount);
                            }
                            else
                            {
                                text = "";
                            }
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }
                }
            }
        }
    }
}
