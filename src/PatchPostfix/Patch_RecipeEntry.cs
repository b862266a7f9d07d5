/*
 * Clears the hover highlight on XUiC_GALMEVO_RecipeEntry instances that hold no recipe. Both the
 * Recipe getter and SetRecipeAndHasIngredients are patched, so an empty entry turns transparent
 * whether its recipe is read or assigned. Entries of other types are left alone.
 */
using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchPostfix
{
    [HarmonyPatch(typeof(XUiC_RecipeEntry))]
    class Patch_RecipeEntry
    {
        [HarmonyPostfix]
        [HarmonyPatch("Recipe", MethodType.Getter)]
        public static void Recipe(XUiC_RecipeEntry __instance, Recipe __result)
        {
            if (__instance is XUiC_GALMEVO_RecipeEntry)
            {
                if (__result == null)
                {
                    // A Color32 with alpha 0 makes the sprite fully transparent; the null check
                    // covers entries whose hoverSprite is unset.
                    if ((__instance as XUiC_GALMEVO_RecipeEntry).hoverSprite != null)
                    {
                        (__instance as XUiC_GALMEVO_RecipeEntry).hoverSprite.Color = new Color32(0, 0, 0, 0);
                    }
                }
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("SetRecipeAndHasIngredients")]
        public static void SetRecipeAndHasIngredients(XUiC_RecipeEntry __instance, Recipe recipe, bool hasIngredients)
        {
            if (__instance is XUiC_GALMEVO_RecipeEntry)
            {
                if (recipe == null)
                {
                    if ((__instance as XUiC_GALMEVO_RecipeEntry).hoverSprite != null)
                    {
                        (__instance as XUiC_GALMEVO_RecipeEntry).hoverSprite.Color = new Color32(0, 0, 0, 0);
                    }
                }
            }
        }
    }
}
