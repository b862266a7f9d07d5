/*
 * Extends the quest offer window with a prefabPreview binding that fills the poipreview texture
 * for the offered quest. Init looks up the texture once, and it stays null if the layout has no
 * such child. Each binding refresh asks YE_QuestPoiPreview.updatePreview to fill it and exposes
 * the result as text, or "false" if the call throws.
 */
using System;
using Platform;
using UnityEngine;
using IxvaVan;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_QuestOfferWindow : XUiC_QuestOfferWindow
    {
        private XUiV_Texture texture;
        public override void Init()
        {
            base.Init();
            XUiController childById = base.GetChildById("poipreview");
            if (childById != null)
            {
                this.texture = (base.GetChildById("poipreview").ViewComponent as XUiV_Texture);
            }

        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            switch (bindingName)
            {
                case "prefabPreview":
                    try
                    {
                        value = YE_QuestPoiPreview.updatePreview(base.Quest, this.texture, true).ToString();
                    }
                    catch (Exception ex)
                    {
                        value = "false";
                        Debug.Log("there may be some problem: " + ex);
                    }
                    return true;
                default:
                    return base.GetBindingValue(ref value, bindingName);
            }
        }
    }
}
