/*
 * Builds the filtered list of the local player's journal entries and hands it to the list
 * controller. Typing in the search input stores the text and marks this window dirty. Each dirty
 * Update rebuilds the list from PlayerJournal.Local, and opening the window forces one rebuild.
 */
using System.Linq;

namespace IxvaVan.Controllers
{
    internal class XUiC_JournalEntryListWindow : XUiController
    {
        private EntityPlayerLocal player;
        private XUiC_JournalEntryList journalList;
        private string filterText = "";
        private XUiC_TextInput txtInput;

        public override void Init()
        {
            base.Init();
            journalList = GetChildByType<XUiC_JournalEntryList>();
            journalList.JournalEntryListWindow = this;
            // The search input is found by id across the whole window group. If it is missing, the
            // filter stays empty and every entry is listed.
            txtInput = (XUiC_TextInput)windowGroup.Controller.GetChildById("searchInput");
            if (txtInput != null)
            {
                txtInput.OnChangeHandler += HandleOnChangedHandler;
                txtInput.Text = "";
            }
        }

        private void HandleOnChangedHandler(XUiController _sender, string _text, bool _changeFromCode)
        {
            filterText = _text;
            IsDirty = true;
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            if (IsDirty)
            {
                // An empty filter keeps every entry. Otherwise an entry is kept when its title or
                // description contains the text, ignoring case.
                journalList.SetJournalEntryList(PlayerJournal.Local.List.Where(entry => filterText == "" || entry.Title.ContainsCaseInsensitive(filterText) || entry.Description.ContainsCaseInsensitive(filterText)).ToList());
                IsDirty = false;
            }
        }

        public override void OnOpen()
        {
            base.OnOpen();
            player = base.xui.playerUI.entityPlayer;
            IsDirty = true;
        }

        public override void OnClose()
        {
            base.OnClose();
        }
    }
}
