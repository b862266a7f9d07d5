/*
 * Binds prefabPreview in the quest description window. Init finds the poipreview child and keeps
 * its texture view in a static field. Each prefabPreview lookup then calls
 * YE_QuestPoiPreview.updatePreview with the current quest and that texture and binds its bool
 * result as text. Any exception during the update is logged, and the binding becomes "false" while
 * still being marked as resolved.
 */
using HarmonyLib;

namespace IxvaVan.PatchPostfix
{
    [HarmonyPatch(typeof(XUiC_QuestDescriptionWindow))]
    class Patch_QuestDescriptionWindow
    {
        /// <summary>
        /// Static, so one texture serves every window instance; each Init that finds poipreview
        /// replaces it, and it stays null until one does.
        /// </summary>
        static XUiV_Texture texture;

        [HarmonyPostfix]
        [HarmonyPatch("Init")]
        public static void Init(XUiC_QuestDescriptionWindow __instance)
        {
            XUiController prefabpreview = __instance.GetChildById("poipreview");

            if (prefabpreview != null)
            {
                texture = __instance.GetChildById("poipreview").ViewComponent as XUiV_Texture;
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("GetBindingValue")]
        public static void GetBindingValue(XUiC_QuestDescriptionWindow __instance, ref bool __result, ref string value, string bindingName)
        {
            if (bindingName == "prefabPreview")
            {
                try
                {
                    value = YE_QuestPoiPreview.updatePreview(__instance.CurrentQuest, texture, true).ToString();
                }
                catch (System.Exception e)
                {
                    value = "false";
                    UnityEngine.Debug.Log("there may be some problem: " + e);
                }
                __result = true;
            }
        }
    }
}
