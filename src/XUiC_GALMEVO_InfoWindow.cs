/*
 * Fills the localhelptext binding of the empty info panel with help text that depends on the input
 * in use. On keyboard input outside the listed consoles, bracketed keys in the localized text are
 * recolored with a configurable hex color, and line breaks are doubled unless text_base is set. In
 * every other case a controller text is formatted with gamepad button glyphs. The
 * text_action_color and text_base attributes set the color and the line-break mode.
 */
using InControl;
using System;
using UnityEngine;
using System.Xml.Linq;

namespace IxvaVan
{
    class XUiC_GALMEVO_InfoWindow : XUiC_EmptyInfoWindow
    {
        #region Init
        public override void Init()
        {
            base.Init();

            // descriptionText stays null if the child is missing.
            XUiController childById = base.GetChildById("descriptionText");
            if (childById != null)
            {
                this.descriptionText = (childById.ViewComponent as XUiV_Label);
            }

            base.RefreshBindings(false);
        }
        #endregion

        #region Parse XUiC_EmptyInfoWindow
        public override bool GetBindingValue(ref string value, string bindingName)
        {
            if (bindingName == "localhelptext")
            {
                value = this.GetXuiEmptyText();
                return true;
            }
            return base.GetBindingValue(ref value, bindingName);
        }

        public override bool ParseAttribute(string _name, string _value, XUiController _parent)
        {
            if (_name == "text_action_color")
            {
                // The parsed color is kept as a hex string so GetXuiEmptyText can put it inside a
                // color tag.
                Color32 text_action = StringParsers.ParseColor(_value); //FFF200
                this.textHexColor = Utils.ColorToHex(text_action);
                return true;
            }
            else if (_name == "text_base")
            {
                this.textbase = StringParsers.ParseBool(_value, 0, -1, true);
                return true;
            }
            return base.ParseAttribute(_name, _value, _parent);
        }
        #endregion

        #region Set Controller Help

        private bool textbase = false;

        /// <summary>
        /// Keeps the last built text; if the keyboard text is empty it is not rebuilt, and the
        /// previous value is returned.
        /// </summary>
        private string helpText = "";

        /// <summary>
        /// Highlight color used when text_action_color is not given.
        /// </summary>
        private string textHexColor = "FFF200";

        /// <summary>
        /// The keyboard path applies only when the device is not one of the listed consoles and the
        /// current input style is keyboard; any other case uses the controller text.
        /// </summary>
        private string GetXuiEmptyText()
        {
            //Not on a console and using the keyboard
            if (!Platform.DeviceFlags.IsCurrent(Platform.DeviceFlag.XBoxSeriesS | Platform.DeviceFlag.XBoxSeriesX | Platform.DeviceFlag.PS5) && Platform.PlatformManager.NativePlatform.Input.CurrentInputStyle == Platform.PlayerInputManager.InputStyle.Keyboard)
            {
                this.localtext = Localization.Get("xuiEmptyInfoPanelText", false);
                this.localtextsplit = "\n\n"; //--Litle text split

                if (!string.IsNullOrEmpty(this.localtext))
                {

                    if (this.textbase)
                    {
                        // Brackets are first turned into parentheses so the next two replacements
                        // catch them; then ')' becomes "[-] ]" and '(' becomes "[ [" plus the
                        // color tag. With FFF200, "[E] use" becomes "(E) use", then "[
                        // [FFF200]E[-] ] use". Parentheses already in the text are turned into the
                        // same markers.
                        helpText = this.localtext.Replace("]", ")").Replace("[", "("). //Litle patch to work
                                   Replace(")", "[-] ]").Replace("(", "[ [" + textHexColor + "]"); //Color FFF200 - The "]" at end is the default color.
                    }
                    else
                    {
                        // Same rewrite, but each newline is first doubled, adding a blank line
                        // between entries.
                        helpText = this.localtext.Replace("\n", localtextsplit).Replace("]", ")").Replace("[", "("). //Litle patch to work
                                   Replace(")", "[-] ]").Replace("(", "[ [" + textHexColor + "]"); //Color FFF200 - The "]" at end is the default color.
                    }
                }
            }
            else
            {
                Platform.PlayerInputManager.InputStyleFromSelectedIconStyle();
                // The eleven glyph strings fill the localized template's format placeholders by
                // position, starting with {0}.
                this.localtext = string.Format(Localization.Get("xuiEmptyInfoPanelTextController", false),
                       new object[]
                    {
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.Action1), // A
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.Action3), // X
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.Action3), // X
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.Action4), // Y
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.Action4), // Y
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.DPadUp), // Up
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.DPadDown), // Down
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.DPadLeft), // Left
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.DPadRight), // Right
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.RightStickButton), // RS
                                InControlExtensions.GetGamepadSourceString(InControl.InputControlType.LeftStickButton), // LS
                    });

                helpText = this.localtext;
            }

            return helpText; //Pass the text with changes.
        }
        #endregion

        private string localtext;

        private string localtextsplit;
    }
}
