/*
 * Shows the title, description and timestamp of the journal entry selected in the list, or an
 * empty state when nothing is selected. The window group calls SetJournal with the selected row
 * controller. SetJournal copies that row's entry into CurrentJournalEntry, whose setter forces a
 * binding refresh so the panel updates at once.
 */
namespace IxvaVan.Controllers
{
    internal class XUiC_JournalEntryDescriptionWindow : XUiController
    {
        private XUiC_JournalEntry entry;
        private string xuiJournalDescriptionLabel;
        private JournalEntry currentJournalEntry;

        /// <summary>
        /// Formats a world time through ValueDisplayFormatters.WorldTime using DayTimeFormatString.
        /// The lambda reads the static string at call time.
        /// </summary>
        private readonly CachedStringFormatter<ulong> daytimeFormatter = new CachedStringFormatter<ulong>((ulong _worldTime) => ValueDisplayFormatters.WorldTime(_worldTime, DayTimeFormatString));

        /// <summary>
        /// A localized day label followed by the day number, then hours and minutes padded to two
        /// digits. For example, the values 3, 7 and 5 render as "&lt;label&gt; 3, 07:05".
        /// </summary>
        private static readonly string DayTimeFormatString = Localization.Get("xuiDay") + " {0}, {1:00}:{2:00}";

        public JournalEntry CurrentJournalEntry
        {
            get
            {
                return this.currentJournalEntry;
            }
            set
            {
                this.currentJournalEntry = value;
                base.RefreshBindings(true);
            }
        }

        public override void Init()
        {
            base.Init();
            this.xuiJournalDescriptionLabel = Localization.Get("xuiDescriptionLabel");
        }

        public override void OnOpen()
        {
            base.OnOpen();
            base.RefreshBindings(false);
        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            if (bindingName != null)
            {
                if (bindingName == "entrytitle")
                {
                    value = ((this.currentJournalEntry != null) ? this.currentJournalEntry.Title : "");
                    return true;
                }
                if (bindingName == "entrydescription")
                {
                    value = ((this.currentJournalEntry != null) ? this.currentJournalEntry.Description : "");
                    return true;
                }
                if (bindingName == "showempty")
                {
                    // Yields "True" when nothing is selected and "False" otherwise, since this is
                    // the bool's ToString.
                    value = ((this.currentJournalEntry == null).ToString());
                    return true;
                }
                if (bindingName == "timestamp")
                {
                    value = "";
                    // A timestamp of zero is treated as unset and leaves the field blank.
                    if (this.currentJournalEntry != null && this.currentJournalEntry.TimeStamp > 0UL)
                    {
                        value = this.daytimeFormatter.Format(this.currentJournalEntry.TimeStamp);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null row clears the panel. Otherwise the panel shows the row's Entry, which may itself
        /// be null and then also clears the panel.
        /// </summary>
        public void SetJournal(XUiC_JournalEntry journalEntry)
        {
            this.entry = journalEntry;
            if (this.entry != null)
            {
                this.CurrentJournalEntry = this.entry.Entry;
                return;
            }
            this.CurrentJournalEntry = null;
        }
    }
}
