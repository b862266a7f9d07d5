/*
 * Supplies a modversion binding for the in-game menu from localization keys, passes every other
 * binding to the base class, and refreshes bindings each time the window opens.
 */
namespace IxvaVan
{
    class XUiC_GALMEVO_InGameMenuWindow : XUiC_InGameMenuWindow
    {
        #region Override XUiC_InGameMenuWindow

        public override void Init()
        {
            base.Init();
        }

        public override void OnOpen()
        {
            base.OnOpen();
            base.RefreshBindings(false);
        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            // ModVersionMain is preferred over ModVersion, and ModVersionType, if present, follows
            // after a space. Main "2.1" with Type "Beta" gives "2.1 Beta", and without a Type it
            // gives "2.1 " with a trailing space.
            if (bindingName == "modversion")
            {
                string vRelease = "";
                if (Localization.Exists("ModVersionType", false))
                {
                    vRelease = Localization.Get("ModVersionType", false);
                }

                if (Localization.Exists("ModVersionMain", false))
                {
                    value = Localization.Get("ModVersionMain", false) + " " + vRelease;
                }
                else if (Localization.Exists("ModVersion", false))
                {
                    value = Localization.Get("ModVersion", false) + " " + vRelease;
                }
                else
                {
                    value = "";
                }

                return true;
            }
            return base.GetBindingValue(ref value, bindingName);
        }

        #endregion
    }
}
