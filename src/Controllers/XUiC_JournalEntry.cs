/*
 * One row of the journal list. It holds a JournalEntry and exposes it to the view through named
 * bindings for the title, description, icon and colors. The list controller assigns Entry and
 * Selected. Assigning Entry enables or disables the view and marks the row dirty, and the next
 * Update then forces one binding refresh. Hover changes refresh the bindings directly, without the
 * dirty flag. Colors come from XML attributes, and the unread color keeps its fixed RGBA default
 * when no attribute is given.
 */
namespace IxvaVan.Controllers
{
    internal class XUiC_JournalEntry : XUiController
    {
        private string enabledColor;
        private string disabledColor;
        private string rowColor;
        private string hoverColor;
        public bool Selected;
        public bool IsHovered;
        private JournalEntry entry;
        public XUiC_JournalEntryList Owner;

        /// <summary>
        /// Lazily filled cache for the localized tip keyword. An empty value means it has not been
        /// looked up yet.
        /// </summary>
        private static string tipKeyword = "";

        /// <summary>
        /// RGBA string used for the icon of unread entries until an unread_color attribute replaces
        /// it.
        /// </summary>
        private string unreadColor = "255, 180, 0, 255";

        public JournalEntry Entry
        {
            get
            {
                return this.entry;
            }
            set
            {
                // Disables the row's view when no entry is assigned, which is how the unused rows
                // on a last page are handled.
                this.ViewComponent.Enabled = (value != null);
                this.entry = value;
                // Setting the dirty flag makes the next Update force a full binding refresh.
                this.IsDirty = true;
            }
        }

        public static string TipKeyword
        {
            get
            {
                // The lookup happens on first access. If it returns an empty string, the lookup is
                // repeated on every later access.
                if (string.IsNullOrEmpty(tipKeyword))
                {
                    tipKeyword = Localization.Get("Tip_keyword");
                }
                return tipKeyword;
            }
        }

        public XUiC_JournalWindowGroup JournalUIHandler { get; set; }

        public bool Tracked { get; set; }

        /// <summary>
        /// Returns true only for the binding names handled here; any other name returns false. When
        /// no entry is assigned, each handled binding yields an empty string or opaque white.
        /// </summary>
        public override bool GetBindingValue(ref string value, string bindingName)
        {
            bool hasEntry = this.entry != null;
            if (bindingName != null)
            {
                if (bindingName == "entrytitle")
                {
                    value = (hasEntry ? this.entry.Title : "");
                    return true;
                }
                if (bindingName == "entrydescription")
                {
                    value = (hasEntry ? this.entry.Description : "");
                    return true;
                }
                if (bindingName == "entryicon")
                {
                    value = "";
                    if (hasEntry)
                    {
                        value = "ui_game_symbol_pen";
                    }
                    return true;
                }
                if (bindingName == "iconcolor")
                {
                    value = "255,255,255,255";
                    if (hasEntry)
                    {
                        // The icon and the text use opposite rules. A read entry gets enabledColor
                        // for its icon but disabledColor for its text. An unread entry gets
                        // unreadColor for its icon and enabledColor for its text.
                        value = (this.entry.IsRead ? this.enabledColor : this.unreadColor);
                    }
                    return true;
                }
                if (bindingName == "textstatecolor")
                {
                    value = "255,255,255,255";
                    if (hasEntry)
                    {
                        value = (this.entry.IsRead ? this.disabledColor : this.enabledColor);
                    }
                    return true;
                }
                if (bindingName == "rowstatecolor")
                {
                    // Selection takes priority over hover: a selected row is white, a hovered row
                    // uses hoverColor, and any other row uses rowColor.
                    value = (this.Selected ? "255,255,255,255" : (this.IsHovered ? this.hoverColor : this.rowColor));
                    return true;
                }
                if (bindingName == "rowstatesprite")
                {
                    value = (this.Selected ? "ui_game_select_row" : "menu_empty");
                    return true;
                }
            }
            return false;
        }

        public override void Init()
        {
            base.Init();
            // Makes the first Update after initialization refresh every binding.
            this.IsDirty = true;
        }

        public override void OnHovered(bool _isOver)
        {
            base.OnHovered(_isOver);
            // Rows without an entry never count as hovered, so empty slots do not highlight.
            if (this.Entry == null)
            {
                this.IsHovered = false;
                return;
            }
            // Returns early when the hover state has not changed, so repeated hover events do not
            // refresh the bindings again.
            if (this.IsHovered == _isOver)
            {
                return;
            }
            this.IsHovered = _isOver;
            base.RefreshBindings(false);
        }

        public override void Update(float _dt)
        {
            // The refresh is forced only while the row is dirty. Clearing the flag afterwards
            // means each change causes exactly one forced refresh.
            base.RefreshBindings(this.IsDirty);
            this.IsDirty = false;
            base.Update(_dt);
        }

        public void Refresh()
        {
            // Only marks the row dirty. The visible update happens on the next Update.
            this.IsDirty = true;
        }

        /// <summary>
        /// Reads the row's colors from its XML attributes. Any other attribute name is passed to
        /// the base parser.
        /// </summary>
        public override bool ParseAttribute(string name, string value, XUiController _parent)
        {
            if (name != null)
            {
                if (name == "enabled_color")
                {
                    this.enabledColor = value;
                    return true;
                }
                if (name == "disabled_color")
                {
                    this.disabledColor = value;
                    return true;
                }
                if (name == "row_color")
                {
                    this.rowColor = value;
                    return true;
                }
                if (name == "hover_color")
                {
                    this.hoverColor = value;
                    return true;
                }
                if (name == "unread_color")
                {
                    this.unreadColor = value;
                    return true;
                }
            }
            return base.ParseAttribute(name, value, _parent);
        }
    }
}
