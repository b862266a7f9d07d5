/*
 * Adds a "hoverspriteone" binding to quest list entries through a Harmony postfix on
 * GetBindingValue, returning an RGBA color string for the entry background.
 */
#region

using HarmonyLib;

#endregion

namespace IxvaVan.PatchAddBinding;

[HarmonyPatch(typeof(XUiC_QuestEntry))]
[HarmonyPatch("GetBindingValue")]
internal class AddBinding_QuestEntry
{
    [HarmonyPostfix]
    private static void Postfix(XUiC_QuestEntry __instance, ref bool __result, ref string value, ref string bindingName)
    {
        if (bindingName != null)
        {
            var str = string.Empty;
            if (bindingName == "hoverspriteone")
            {
                // Selection takes precedence over hover, and hover over the idle state. Each call
                // passes an attribute key plus a default color such as "140,131,100,255".
                if (__instance.Selected)
                    str = YE_Attributes.ShowStringAttributes(__instance, "selected_sprite_color", "140,131,100,255");
                else if (__instance.IsHovered)
                    str = YE_Attributes.ShowStringAttributes(__instance, "hover_sprite_color", "128,128,128,255");
                else
                    str = YE_Attributes.ShowStringAttributes(__instance, "background_sprite_color",
                        "160,160,160,255");

                value = str;
                __result = true;
            }
        }
    }
}
