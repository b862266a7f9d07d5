using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_FiveLinks : XUiController
    {
        #region Five links URL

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
            string name = attribute;
            if (name != null)
            {
                if (!(name == "linkone"))
                {
                    if (!(name == "linktwo"))
                    {
                        if (!(name == "linkthree"))
                        {
                            if (!(name == "linkfour"))
                            {
                                if (name == "linkfive")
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

        private void parseLinksOne(string linksString1)
        {
            if (string.IsNullOrEmpty(linksString1))
            {
                return;
            }
            this.linktextOne = linksString1;
        }

        private void parseLinksTwo(string linksString2)
        {
            if (string.IsNullOrEmpty(linksString2))
            {
                return;
            }
            this.linktextTwo = linksString2;
        }

        private void parseLinksThree(string linksString3)
        {
            if (string.IsNullOrEmpty(linksString3))
            {
                return;
            }
            this.linktextThree = linksString3;
        }

        private void parseLinksFour(string linksString4)
        {
            if (string.IsNullOrEmpty(linksString4))
            {
                return;
            }
            this.linktextFour = linksString4;
        }

        private void parseLinksFive(string linksString5)
        {
            if (string.IsNullOrEmpty(linksString5))
            {
                return;
            }
            this.linktextFive = linksString5;
        }
        #endregion

        #region Address open in web browser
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
