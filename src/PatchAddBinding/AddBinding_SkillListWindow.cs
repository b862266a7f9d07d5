using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_SkillListWindow), "GetBindingValue")]
    class AddBinding_SkillListWindow
    {
        [HarmonyPostfix]
        static void Postfix(XUiC_SkillListWindow __instance, ref bool __result, ref string value, ref string bindingName)
        {
            if (bindingName != null)
            {
                string text = string.Empty;

                if (bindingName == "skillpoints")
                {
                    string OnlySK = Localization.Get("xuiOnlySkillPoints");
                    EntityPlayerLocal entityPlayer = __instance.xui.playerUI.entityPlayer;
                    bool OnlyShowSkPoints = YE_Attributes.ShowBoolAttributes(__instance, "only_skill_point");

                    if (XUi.IsGameRunning() && entityPlayer != null)
                    {
                        // When only_skill_point is false, the localized label is put in front, as
                        // in "<label>: 12". When it is true, only "12" is shown. With no running
                        // game or no player the text is empty, but the binding still counts as
                        // handled.
                        if (!OnlyShowSkPoints)
                            text = OnlySK + ": " + entityPlayer.Progression.SkillPoints.ToString("0");
                        else
                            text = entityPlayer.Progression.SkillPoints.ToString("0");
                    }

                    value = text;
                    __result = true;
                }
            }
        }
    }
}
