/*
 * Opens a URL from the linktext attribute: ParseAttribute stores the value, Init hooks the child
 * button with id "link", and a press passes the stored text to Application.OpenURL.
 */
using System;
using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_WebLink : XUiController
    {

        private string linktext;
        private XUiC_SimpleButton xUiC_SimpleButton;
        #region Override Methods
        public override void Init()
        {
            base.Init();

            xUiC_SimpleButton = this.GetChildById("link") as XUiC_SimpleButton;
            if (xUiC_SimpleButton != null)
            {
                xUiC_SimpleButton.OnPressed += new XUiEvent_OnPressEventHandler(this.XUiC_SimpleButton_OnPressed);
            }
        }
        /// <summary>
        /// Returning true marks linktext as handled here; any other attribute goes to the base
        /// parser.
        /// </summary>
        public override bool ParseAttribute(string attribute, string value, XUiController _parent)
        {
            if (attribute == null)
            {
                return false;
            }
            switch (attribute)
            {
                case "linktext":
                    this.parseLink(value);
                    return true;
            }
            return base.ParseAttribute(attribute, value, _parent);


        }
        #endregion

        /// <summary>
        /// A null or empty value leaves any earlier link in place.
        /// </summary>
        private void parseLink(string link)
        {
            if (String.IsNullOrEmpty(link))
            {
                return;
            }
            linktext = link;
        }
        private void XUiC_SimpleButton_OnPressed(XUiController _sender, int _mouseButton)
        {
            Application.OpenURL(linktext);
        }

    }
}
