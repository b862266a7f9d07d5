/*
 * Pages journal entries across a fixed set of row controllers taken from its children. A new list
 * from SetJournalEntryList, or a page change, marks the list dirty. The next Update then maps row
 * i to entry index i + rowCount * page, wires press handlers only on filled rows and updates the
 * pager's last page. After a new list or a reopen, Update also selects the first row and tells the
 * window group to show it. Selection always goes through SelectedEntry, which marks the previously
 * selected entry as read when the selection moves away.
 */
using System.Collections.Generic;

namespace IxvaVan.Controllers
{
    internal class XUiC_JournalEntryList : XUiController
    {
        /// <summary>
        /// Selects the first row if it holds an entry and otherwise clears the selection, then
        /// always passes the result to the description window. This requires at least one row
        /// child.
        /// </summary>
        private void SetFirstEntry()
        {
            if (this.entryList[0].Entry != null)
            {
                this.SelectedEntry = this.entryList[0];
            }
            else
            {
                this.SelectedEntry = null;
            }
            ((XUiC_JournalWindowGroup)this.WindowGroup.Controller).SetEntry(this.selectedEntry);
        }

        public override void Init()
        {
            base.Init();
            // The cast assumes the window group's controller is a XUiC_JournalWindowGroup.
            XUiC_JournalWindowGroup ownerWindowGroup = (XUiC_JournalWindowGroup)this.WindowGroup.Controller;
            for (int i = 0; i < this.children.Count; i++)
            {
                if (this.children[i] is XUiC_JournalEntry)
                {
                    XUiC_JournalEntry xuiC_JournalEntry = (XUiC_JournalEntry)this.children[i];
                    xuiC_JournalEntry.Owner = this;
                    xuiC_JournalEntry.JournalUIHandler = ownerWindowGroup;
                    // Every row forwards scroll events to this list, so scrolling over any row
                    // turns the page.
                    xuiC_JournalEntry.OnScroll += this.OnScrollEntry;
                    this.entryList.Add(xuiC_JournalEntry);
                }
            }
            this.pager = this.Parent.GetChildByType<XUiC_Paging>();
            if (this.pager != null)
            {
                // Pager changes flow back through the Page setter, which marks the list dirty. The
                // setter ignores a value that has not changed.
                this.pager.OnPageChanged += delegate ()
                {
                    this.Page = this.pager.CurrentPageNumber;
                };
            }
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            if (!this.isDirty)
            {
                return;
            }
            // Clearing the selection here also marks the previously selected entry as read,
            // through the SelectedEntry setter.
            this.SelectedEntry = null;
            for (int i = 0; i < this.entryList.Count; i++)
            {
                // Example: with 8 rows on page 2, row 3 shows entry 3 + 8 * 2 = 19.
                int entryIndex = i + this.entryList.Count * this.page;
                XUiC_JournalEntry xuiC_JournalEntry = this.entryList[i];
                if (xuiC_JournalEntry != null)
                {
                    // The handler is removed before it may be added again, so a row that stays
                    // filled across refreshes never holds it twice.
                    xuiC_JournalEntry.OnPress -= this.OnPressEntry;
                    xuiC_JournalEntry.Selected = false;
                    if (entryIndex < this.journalEntries.Count)
                    {
                        xuiC_JournalEntry.Entry = this.journalEntries[entryIndex];
                        xuiC_JournalEntry.OnPress += this.OnPressEntry;
                        xuiC_JournalEntry.ViewComponent.SoundPlayOnClick = true;
                    }
                    else
                    {
                        xuiC_JournalEntry.Entry = null;
                        xuiC_JournalEntry.ViewComponent.SoundPlayOnClick = false;
                    }
                }
            }
            if (this.pager != null)
            {
                // The pager derives its last page from the entry count and the number of rows per
                // page.
                this.pager.SetLastPageByElementsAndPageLength(this.journalEntries.Count, this.entryList.Count);
            }
            // This runs only after a new list or a reopen. A plain page change leaves the rows
            // unselected, because the selection was cleared above.
            if (this.setFirstEntry)
            {
                this.SetFirstEntry();
                this.setFirstEntry = false;
            }
            // The paging callout is enabled only when there are more entries than rows on one
            // page.
            base.xui.calloutWindow.SetCalloutsEnabled(XUiC_GamepadCalloutWindow.CalloutType.QuestLog, this.entryList.Count < this.journalEntries.Count);
            this.isDirty = false;
        }

        private void OnPressEntry(XUiController _sender, int _mouseButton)
        {
            XUiC_JournalEntry xuiC_JournalEntry = _sender as XUiC_JournalEntry;
            if (xuiC_JournalEntry != null)
            {
                // The setter deselects the old row and marks its entry read before selecting the
                // pressed row.
                SelectedEntry = xuiC_JournalEntry;
                this.SelectedEntry.JournalUIHandler.SetEntry(this.SelectedEntry);
            }
        }

        private void OnScrollEntry(XUiController _sender, float _delta)
        {
            // A positive delta pages down, and a zero or negative delta pages up. Without a pager,
            // scrolling does nothing.
            if (_delta > 0f)
            {
                if (this.pager == null)
                {
                    return;
                }
                this.pager.PageDown();
                return;
            }
            else
            {
                if (this.pager == null)
                {
                    return;
                }
                this.pager.PageUp();
                return;
            }
        }

        public void SetJournalEntryList(List<JournalEntry> newJournalEntryList)
        {
            // Resets to the first page before swapping the list. The Page setter marks the list
            // dirty only when the page actually changes, which is why isDirty is also set
            // explicitly below.
            this.Page = 0;
            this.journalEntries = newJournalEntryList;
            this.setFirstEntry = true;
            this.isDirty = true;
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // The first row is selected on the next Update that finds the list dirty.
            this.setFirstEntry = true;
            this.player = base.xui.playerUI.entityPlayer;
            base.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.QuestLog);
            base.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.Paging, "igcoPaging", XUiC_GamepadCalloutWindow.CalloutType.QuestLog);
        }

        public override void OnClose()
        {
            base.OnClose();
            // Clearing the selection on close marks the selected entry as read.
            this.SelectedEntry = null;
            base.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.QuestLog);
        }

        private List<XUiC_JournalEntry> entryList = new List<XUiC_JournalEntry>();

        /// <summary>
        /// When true, the next dirty Update selects the first row.
        /// </summary>
        public bool setFirstEntry = true;

        private EntityPlayerLocal player;

        /// <summary>
        /// Zero-based page index that scales the row-to-entry mapping in Update.
        /// </summary>
        private int page;

        private bool isDirty;

        private XUiC_JournalEntry selectedEntry;

        /// <summary>
        /// The current filtered entries to page through, replaced wholesale by SetJournalEntryList.
        /// </summary>
        private List<JournalEntry> journalEntries = new List<JournalEntry>();

        public XUiC_JournalEntryListWindow JournalEntryListWindow;

        private XUiC_Paging pager;

        public int Page
        {
            get
            {
                return this.page;
            }
            set
            {
                // A changed value marks the list dirty and syncs the pager if there is one.
                if (this.page != value)
                {
                    this.page = value;
                    this.isDirty = true;
                    if (this.pager == null)
                    {
                        return;
                    }
                    this.pager.SetPage(this.page);
                }
            }
        }

        public XUiC_JournalEntry SelectedEntry
        {
            get
            {
                return this.selectedEntry;
            }
            set
            {
                // Leaving a row marks its entry read. An entry therefore becomes read only when
                // the selection moves off it, whether by another press, a refresh or a close.
                if (selectedEntry != null)
                {
                    selectedEntry.Selected = false;
                    if (selectedEntry.Entry != null)
                    {
                        selectedEntry.Entry.IsRead = true;
                    }                    
                }
                selectedEntry = value;
                if (selectedEntry != null)
                {
                    selectedEntry.Selected = true;
                }
            }
        }
    }
}
