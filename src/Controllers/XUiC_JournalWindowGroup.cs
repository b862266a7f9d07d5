/*
 * Ties the journal window group together. It holds the description panel and forwards row
 * selections to it. On open it shows the shared paging window and highlights the journal tab, and
 * it undoes both on close. It also sets up the gamepad select and exit callouts while the group is
 * open.
 */
namespace IxvaVan.Controllers
{
    internal class XUiC_JournalWindowGroup : XUiController
    {
        private XUiC_JournalEntryDescriptionWindow descriptionWindow;

        public override void Init()
        {
            base.Init();
            descriptionWindow = GetChildByType<XUiC_JournalEntryDescriptionWindow>();
        }

        /// <summary>
        /// Called by the list when a row is pressed and when the first row is auto-selected. A null
        /// row clears the panel.
        /// </summary>
        public void SetEntry(XUiC_JournalEntry je)
        {
            descriptionWindow.SetJournal(je);
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // The shared paging window is opened here and closed again in OnClose.
            xui.playerUI.windowManager.OpenIfNotOpen("windowpaging", false);
            xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.None);
            xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonSouth, "igcoSelect", XUiC_GamepadCalloutWindow.CalloutType.None);
            xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonEast, "igcoExit", XUiC_GamepadCalloutWindow.CalloutType.None);
            xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.None);
            // The null-conditional skips the tab highlight when the paging group has no window
            // selector.
            xui.FindWindowGroupByName("windowpaging").GetChildByType<XUiC_WindowSelector>()?.SetSelected("journal");
        }

        public override void OnClose()
        {
            base.OnClose();
            xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.None);
            xui.playerUI.windowManager.CloseIfOpen("windowpaging");
        }
    }
}
