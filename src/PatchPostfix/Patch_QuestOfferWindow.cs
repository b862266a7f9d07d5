/*
 * Binds prefabPreview in the quest offer window from a cached flag rather than computing it on
 * each lookup. Init stores the poipreview texture view, the OpenQuestOfferWindow postfix runs
 * updatePreview for the offered quest and saves whether a preview exists, and GetBindingValue
 * returns that saved value. The flag and the texture are static, so they reflect the most recent
 * Init and offer.
 */
using HarmonyLib;

namespace IxvaVan.PatchPostfix
{
    [HarmonyPatch(typeof(XUiC_QuestOfferWindow))]
    class Patch_QuestOfferWindow
    {
        static XUiV_Texture texture;
        static bool haspreview;

        [HarmonyPostfix]
        [HarmonyPatch("Init")]
        public static void Init(XUiC_QuestOfferWindow __instance)
        {
            XUiController prefabpreview = __instance.GetChildById("poipreview");

            if (prefabpreview != null)
            {
                texture = __instance.GetChildById("poipreview").ViewComponent as XUiV_Texture;
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("GetBindingValue")]
        public static void GetBindingValue(XUiC_QuestOfferWindow __instance, ref bool __result, ref string value, string bindingName)
        {
            if (bindingName == "prefabPreview")
            {
                try
                {
                    value = haspreview.ToString();
                }
                catch (System.Exception e)
                {
                    value = "false";
                    UnityEngine.Debug.Log("there may be some problem: " + e);
                }
                __result = true;
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("OpenQuestOfferWindow")]
        public static XUiC_QuestOfferWindow OpenQuestOfferWindow(XUiC_QuestOfferWindow __instance, XUiC_QuestOfferWindow __result, XUi xui, Quest q, int listIndex = -1, XUiC_QuestOfferWindow.OfferTypes offerType = XUiC_QuestOfferWindow.OfferTypes.Offer, int questGiverID = -1, System.Action<EntityNPC> onCancel = null)
        {
            // Returns __result as received; the only effect is refreshing haspreview, which the
            // binding reads later.
            haspreview = YE_QuestPoiPreview.updatePreview(__instance.Quest, texture, true);
            return __result;
        }
    }
}
