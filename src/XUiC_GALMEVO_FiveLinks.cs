/*
 * Wires up to five buttons, with ids linkone to linkfive, to open web addresses given in
 * attributes of the same names. ParseAttribute stores each address when the XUi is parsed. Init
 * attaches a press handler to each button that exists, and a press passes the stored text to
 * Application.OpenURL. A button whose attribute was never set holds a null address.
 */
using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_FiveLinks : XUiController
    {
        #region Five links URL

        /// <summary>
        /// Address text for the button with the matching number; set only by the parseLinks
        /// methods.
        /// </summary>
        private string linktextOne;
        private string linktextTwo;
        private string linktextThree;
        private string linktextFour;
        private string linktextFive;

        private XUiC_SimpleButton xUiC_SimpleButtonOne;
        private XUiC_SimpleButton xUiC_SimpleButtonTwo;
        private XUiC_SimpleButton xUiC_SimpleButtonThree;
        private XUiC_SimpleButton xUiC_SimpleButtonFour;
        private XUiC_SimpleButton xUiC_SimpleButtonFive;
        #endregion

        #region Init
        public override void Init()
        {
            base.Init();

            // A missing child, or one that is not a simple button, gives null and no handler, so
            // any subset of the five buttons may be present.
            this.xUiC_SimpleButtonOne = base.GetChildById("linkone") as XUiC_SimpleButton;
            if (this.xUiC_SimpleButtonOne != null)
            {
                this.xUiC_SimpleButtonOne.OnPressed += new XUiEvent_OnPressEventHandler(this.XUiC_SimpleButtonOne_OnPressed);
            }
            this.xUiC_SimpleButtonTwo = base.GetChildById("linktwo") as XUiC_SimpleButton;
            if (this.xUiC_SimpleButtonTwo != null)
            {
                this.xUiC_SimpleButtonTwo.OnPressed += new XUiEvent_OnPressEventHandler(this.XUiC_SimpleButtonTwo_OnPressed);
            }
            this.xUiC_SimpleButtonThree = base.GetChildById("linkthree") as XUiC_SimpleButton;
            if (this.xUiC_SimpleButtonThree != null)
            {
                this.xUiC_SimpleButtonThree.OnPressed += new XUiEvent_OnPressEventHandler(this.XUiC_SimpleButtonThree_OnPressed);
            }
            this.xUiC_SimpleButtonFour = base.GetChildById("linkfour") as XUiC_SimpleButton;
            if (this.xUiC_SimpleButtonFour != null)
            {
                this.xUiC_SimpleButtonFour.OnPressed += new XUiEvent_OnPressEventHandler(this.XUiC_SimpleButtonFour_OnPressed);
            }
            this.xUiC_SimpleButtonFive = base.GetChildById("linkfive") as XUiC_SimpleButton;
            if (this.xUiC_SimpleButtonFive != null)
            {
                this.xUiC_SimpleButtonFive.OnPressed += new XUiEvent_OnPressEventHandler(this.XUiC_SimpleButtonFive_OnPressed);
            }
        }

        public override void OnOpen()
        {
            base.OnOpen();
            base.RefreshBindings(false);
        }
        #endregion

        #region Parses
        public override bool ParseAttribute(string attribute, string value, XUiController _parent)
        {
            // A null attribute name returns false without consulting the base class; names other
            // than the five links fall through to base.ParseAttribute.
            if (attribute != null)
            {
                // Each of the five names is matched in turn and routed to its own parse method,
                // and the match returns true whether or not a value was stored.
                if (!(attribute == "linkone"))
                {
                    if (!(attribute == "linktwo"))
                    {
                        if (!(attribute == "linkthree"))
                        {
                            if (!(attribute == "linkfour"))
                            {
                                if (attribute == "linkfive")
                                {
                                    this.parseLinksFive(value);
                                    return true;
                                }
                            }
                            else
                            {
                                this.parseLinksFour(value);
                                return true;
                            }
                        }
                        else
                        {
                            this.parseLinksThree(value);
                            return true;
                        }
                    }
                    else
                    {
                        this.parseLinksTwo(value);
                        return true;
                    }
                }
                else
                {
                    this.parseLinksOne(value);
                    return true;
                }
                return base.ParseAttribute(attribute, value, _parent);
            }
            return false;
        }

        /// <summary>
        /// Null or empty values are skipped, so an earlier value for the same link is kept; the
        /// other four parse methods follow the same rule.
        /// </summary>
        private void parseLinksOne(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            this.linktextOne = link;
        }

        private void parseLinksTwo(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            this.linktextTwo = link;
        }

        private void parseLinksThree(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            this.linktextThree = link;
        }

        private void parseLinksFour(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            this.linktextFour = link;
        }

        private void parseLinksFive(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            this.linktextFive = link;
        }
        #endregion

        #region Address open in web browser
        /// <summary>
        /// Opens whatever linktextOne holds at press time through Unity's Application.OpenURL; the
        /// other four handlers do the same with their own fields.
        /// </summary>
        private void XUiC_SimpleButtonOne_OnPressed(XUiController _sender, int _mouseButton)
        {
            Application.OpenURL(this.linktextOne);
        }

        private void XUiC_SimpleButtonTwo_OnPressed(XUiController _sender, int _mouseButton)
        {
            Application.OpenURL(this.linktextTwo);
        }

        private void XUiC_SimpleButtonThree_OnPressed(XUiController _sender, int _mouseButton)
        {
            Application.OpenURL(this.linktextThree);
        }

        private void XUiC_SimpleButtonFour_OnPressed(XUiController _sender, int _mouseButton)
        {
            Application.OpenURL(this.linktextFour);
        }

        private void XUiC_SimpleButtonFive_OnPressed(XUiController _sender, int _mouseButton)
        {
            Application.OpenURL(this.linktextFive);
        }
        #endregion
    }
}
