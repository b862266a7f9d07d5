/*
 * Adds extra UI bindings to crafting ingredient entries so the view can show how many units a
 * recipe needs, how many the player has, and enough or not-enough colours and sprites. A Harmony
 * postfix runs after GetBindingValue. For each handled binding name it works out the needed amount
 * (ingredient count times the chosen craft count) and the owned amount (workstation material grid
 * weight, or player inventory count). It then writes the text, colour or sprite into value and
 * sets __result to true.
 */
using System;
using System.Linq;
using HarmonyLib;
using System.Xml.XPath;
using UnityEngine;
namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// Marks whether the player owns enough material to forge or craft this ingredient.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_IngredientEntry))]
    internal class AddBinding_IngredientEntry//是否拥有足够材料去锻造
    {
        /// <summary>
        /// The triple-underscore parameter is Harmony's injection of the entry's private
        /// craftCountControl field. Binding names not listed below leave value and __result as the
        /// original method set them.
        /// </summary>
        [HarmonyPatch(nameof(XUiC_IngredientEntry.GetBindingValue))]
        [HarmonyPostfix]
        static void Postfix(XUiC_IngredientEntry __instance, ref bool __result, ref string value, ref string bindingName, ref XUiC_RecipeCraftCount ___craftCountControl)
        {
            
                // Each handled name is tested with its own if, not else-if. The names differ, so
                // at most one block runs per call.
                if (bindingName != null)
                {
                // When no ingredient is assigned, every block returns a fixed placeholder, either
                // a colour or empty text, and never touches the ingredient.
                bool isingredientnotnull = __instance.Ingredient != null;
                string v = string.Empty;

                // Colour strings are four comma-separated components. "0,0,0,0" has zero alpha, so
                // the sprite is hidden when there is no ingredient.
                if (bindingName == "enoughspritecolor")
                {
                    v = "0,0,0,0";
                    if (isingredientnotnull)
                    {
                        string need_type = __instance.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory;
                        // Needed scales with the craft count field. For example, 2 per craft at a
                        // count of 3 needs 6.
                        int needcount = __instance.Ingredient.count * ___craftCountControl.Count;
                        // If the window has a material input grid, owned is that grid's weight for
                        // the item's forge category. The ?? fallback to inventory item count
                        // applies only when no grid child is found.
                        int owncount = (__instance.WindowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(need_type) ?? __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue));
                        
                        // Enough means owned is at least needed: 6 owned for 6 needed passes, and
                        // 5 owned gives -1, which fails.
                        bool enough = owncount - needcount >= 0;


                        if (enough)
                        {
                            // The lookup gets an attribute name plus a default colour (green here,
                            // red below), so each entry can override the colours.
                            v = YE_Attributes.ShowStringAttributes(__instance, "enough_sprite_color", "54,255,0,255");
                        }
                        else
                        {
                            v = YE_Attributes.ShowStringAttributes(__instance, "notenough_sprite_color", "255,28,17,255");
                        }
                    }
                    value = v;
                    // Setting __result to true reports the binding as handled, even when the
                    // original GetBindingValue did not recognise the name.
                    __result = true;
                    }

                // Same test as the sprite colour, but it reads the text colour attributes, so text
                // and sprite can be styled separately.
                if (bindingName == "enoughtextcolor")
                {
                    v = "0,0,0,0";
                    if (isingredientnotnull)
                    {
                        string need_type = __instance.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory;
                        int needcount = __instance.Ingredient.count * ___craftCountControl.Count;
                        int owncount = (__instance.WindowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(need_type) ?? __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue));
                        
                        bool enough = owncount - needcount >= 0;

                        if (enough)
                        {
                            v = YE_Attributes.ShowStringAttributes(__instance, "enough_text_color", "54,255,0,255");
                        }
                        else
                        {
                            v = YE_Attributes.ShowStringAttributes(__instance, "notenough_text_color", "255,28,17,255");
                        }
                    }
                    value = v;
                    __result = true;
                    }
                if (bindingName == "hashaveneedcount")
                    {
                    if (isingredientnotnull)
                    {
                        string need_type = __instance.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory;
                        int owncount = (__instance.WindowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(need_type) ?? __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue));
                        int needcount = __instance.Ingredient.count * ___craftCountControl.Count;

                        // The localized template gets needcount at its format placeholder, and a
                        // leading newline puts the need/have line below the rest of the entry
                        // text. owncount is then formatted into the second template after ", ".
                        string head = string.Format("\n" + Localization.Get("xuiYouNeed"), needcount.ToString());
                        string body = string.Format(", " + Localization.Get("xuiYouHave"), owncount.ToString());
                        v = head + body;
                    }
                    else
                    {
                        v = "";
                    }
                    value = v;
                    __result = true;

                }
                if (bindingName == "isneedcount")
                    {
                    if (isingredientnotnull)
                    {
                        // Only the needed total is shown. When there is no ingredient, value stays
                        // string.Empty.
                        v = (__instance.Ingredient.count * ___craftCountControl.Count).ToString();
                    }
                    value = v;
                    __result = true;
                }
                if (bindingName == "ishavecount")
                    {
                    if (isingredientnotnull)
                    {
                        string need_type = __instance.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory;
                        // The owned amount comes from the same grid-or-inventory source as above,
                        // so the displayed "have" matches the count used in the enough checks.
                        int owncount = (__instance.WindowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(need_type) ?? __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue));
                        v = owncount.ToString();
                    }
                    value = v;
                    __result = true;
                }
                // A check-mark colour with its own attribute names and pure green or red defaults.
                // It is independent of the enough colours.
                if (bindingName == "onlyspritecheckcolor")
                {
                    if (isingredientnotnull)
                    {
                        string need_type = __instance.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory;
                        int needcount = __instance.Ingredient.count * ___craftCountControl.Count;
                        int owncount = (__instance.WindowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(need_type) ?? __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue));
                        bool enough = owncount - needcount >= 0;
                        if (enough)
                        {
                            v = YE_Attributes.ShowStringAttributes(__instance, "check_sprite_color", "0,255,0,255");
                        }
                        else
                        {
                            v = YE_Attributes.ShowStringAttributes(__instance, "notcheck_sprite_color", "255,0,0,255");
                        }
                    }
                    else
                    {
                        v = "0,0,0,0";
                    }
                    value = v;
                    __result = true;
                }
                if (bindingName == "onlyspritecheck")
                {
                    if (isingredientnotnull)
                    {
                        string need_type = __instance.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory;
                        int needcount = __instance.Ingredient.count * ___craftCountControl.Count;
                        int owncount = (__instance.WindowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(need_type) ?? __instance.xui.PlayerInventory.GetItemCount(__instance.Ingredient.itemValue));
                        bool enough = owncount - needcount >= 0;
                        if (enough)
                        {
                            // Returns a sprite name rather than a colour: a check symbol when
                            // enough and an x symbol when not, each overridable by attribute.
                            v = YE_Attributes.ShowStringAttributes(__instance, "check_sprite", "ui_game_symbol_check");
                        }
                        else
                        {
                            v = YE_Attributes.ShowStringAttributes(__instance, "notcheck_sprite", "ui_game_symbol_x");
                        }
                    }
                    else
                    {
                        // An empty sprite name is returned when no ingredient is assigned.
                        v = "";
                    }
                    value = v;
                    __result = true;
                }
            }
        }
    }

}
