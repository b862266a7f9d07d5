using HarmonyLib;
using System;
using UnityEngine;

namespace IxvaVan.PatchAddBinding
{
    [HarmonyPatch(typeof(XUiC_QuestTrackerWindow))]
    class AddBinding_QuestTrackerWindow
    {
        /// <summary>
        /// Static, so one texture is shared by all tracker windows; it stays null if no window has
        /// a "poipreview" child.
        /// </summary>
        private static XUiV_Texture texture;

        [HarmonyPostfix]
        [HarmonyPatch("Init")]
        public static void Init(XUiC_QuestTrackerWindow __instance)
        {
            XUiController customController = __instance.GetChildById("poipreview");
            if (customController != null)
            {
                texture = __instance.GetChildById("poipreview").ViewComponent as XUiV_Texture;
            }
        }

        /// <summary>
        /// Prefix that returns false for the three custom bindings, so the game's own lookup is
        /// skipped and __result true marks them as resolved; every other name falls through to the
        /// original.
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPrefix]
        static bool GetBindingValue(XUiC_QuestTrackerWindow __instance, ref string value, ref string bindingName, ref bool __result)
        {
            string text = String.Empty;

            switch (bindingName)
            {
                case "prefabname":
                    if (__instance.CurrentQuest != null)
                        text = __instance.currentQuest.GetPOIName();
                    else
                        text = "";

                    value = text;
                    __result = true;
                    return false;

                case "prefabPreview":
                    text = "false";
                    if (__instance.CurrentQuest != null)
                    {
                        // Any exception from the preview turns the binding into "false" instead of
                        // breaking the window refresh.
                        try
                        {
                            text = YE_QuestPoiPreview.updatePreview(__instance.currentQuest, texture, !__instance.currentQuest.RallyMarkerActivated).ToString();
                        }
                        catch
                        {
                            text = "false";
                            UnityEngine.Debug.Log("there may be some problem: ");
                        }
                    }

                    value = text;
                    __result = true;
                    return false;

                case "playername":
                    text = "";
                    if (__instance.CurrentQuest != null)
                    {
                        PersistentPlayerData dataFromEntityId = GameManager.Instance.persistentPlayers.GetPlayerDataFromEntityID(__instance.currentQuest.SharedOwnerID);
                        // The owner is not found when the quest was not shared, which leaves the
                        // text empty.
                        if (dataFromEntityId != null)
                            text = "[00ECFF]Shared by[-]: " + GameUtils.SafeStringFormat(dataFromEntityId.PlayerName.DisplayName);
                    }
                    value = text;
                    __result = true;
                    return false;

                default:
                    return true;
            }
        }
    }
}
