/*
 * Implements a searchable, paged help browser. The list window loads entries through
 * HelpEntryGetter.LoadXml at Init and, whenever it opens or the search text changes, filters
 * HelpEntryGetter.journals and passes the result to the list controller. The list maps one page of
 * entries onto a fixed set of row controllers and keeps at most one row selected. On a press or a
 * new list, it tells the window group which row to show; the group forwards it to the description
 * window, which builds its bindings through HelpEntryGetter. The group also opens the paging
 * window and sets gamepad callouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Custom Windows

namespace IxvaVan
{
    /// <summary>
    /// One row of the help list: binds an entry's title, description and icon and picks its colour
    /// and sprite from the selected and hovered state.
    /// </summary>
    internal class XUiC_HelpEntry : XUiController
    {
        /// <summary>
        /// Set by the list's SelectedEntry setter; Selected wins over hover when choosing the row
        /// look, e.g. a selected row under the cursor still gets selectedColor.
        /// </summary>
        public bool Selected;
        public bool IsHovered;
        private HelpEntry entry;
        /// <summary>
        /// Colours are "r,g,b,a" strings and, with the sprite names below, can be replaced through
        /// the row_color, hover_color, selected_color, row_sprite, hover_sprite and selected_sprite
        /// attributes in ParseAttribute.
        /// </summary>
        private string rowColor = "64,64,64,255";
        private string hoverColor = "96,96,96,255";
        private string selectedColor = "255,255,255,255";
        private string rowSprite = "menu_empty";
        private string selectedSprite = "ui_game_select_row";
        private string hoverSprite = "menu_empty";
        /// <summary>
        /// Set by XUiC_HelpEntryList.Init together with HelpUIHandler.
        /// </summary>
        public XUiC_HelpEntryList Owner;

        public HelpEntry Entry
        {
            get
            {
                return this.entry;
            }
            set
            {
                // A row with no entry is disabled and binds empty text, which is how rows past the
                // end of the last page go blank; IsDirty makes the next Update refresh the
                // bindings.
                this.ViewComponent.Enabled = value != null;
                this.entry = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The window group that OnPressEntry uses to show this row's entry in the description
        /// window.
        /// </summary>
        public XUiC_HelpEntryWindowGroup HelpUIHandler { get; set; }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            bool HasEntry = this.entry != null;
            switch (bindingName)
            {
                case "entrytitle":
                    // The title goes through HelpEntryGetter.GetTitle while the description is
                    // bound unchanged here.
                    value = !HasEntry ? "" : HelpEntryGetter.GetTitle(this, entry.Title);
                    return true;

                case "entrydescription":
                    value = !HasEntry ? "" : entry.Description;
                    return true;

                case "entryicon":
                    value = "";
                    if (HasEntry)
                        value = HelpEntryGetter.GetEntryIcon(this, entry.EntryIcon);
                    return true;

                case "rowstatecolor":
                    value = this.Selected ? this.selectedColor : IsHovered ? this.hoverColor : this.rowColor;
                    return true;

                case "rowstatesprite":
                    // Sprites follow the same order as colours: selected, then hovered, then the
                    // plain row sprite.
                    value = this.Selected ? this.selectedSprite : IsHovered ? this.hoverSprite : this.rowSprite;
                    return true;
                default:
                    return false;
            }
        }

        public override void Init()
        {
            base.Init();
            this.IsDirty = true;
        }

        /// <summary>
        /// Hover is forced off without a refresh on an empty row; on a filled row bindings refresh
        /// only when the hover state actually flips.
        /// </summary>
        public override void OnHovered(bool _isOver)
        {
            base.OnHovered(_isOver);
            if (this.Entry == null)
            {
                this.IsHovered = false;
            }
            else
            {
                if (this.IsHovered == _isOver)
                    return;
                this.IsHovered = _isOver;
                this.RefreshBindings(false);
            }
        }

        public override void Update(float _dt)
        {
            // Bindings refresh every frame with IsDirty passed through, then the flag clears, so
            // Entry changes and Refresh() take effect on the next frame.
            this.RefreshBindings(this.IsDirty);
            this.IsDirty = false;
            base.Update(_dt);
        }

        public void Refresh()
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Unknown attribute names fall through to the base parser.
        /// </summary>
        public override bool ParseAttribute(string name, string value, XUiController _parent)
        {
            switch (name)
            {
                case "row_color":
                    this.rowColor = value;
                    return true;
                case "hover_color":
                    this.hoverColor = value;
                    return true;
                case "selected_color":
                    this.selectedColor = value;
                    return true;
                case "row_sprite":
                    this.rowSprite = value;
                    return true;
                case "hover_sprite":
                    this.hoverSprite = value;
                    return true;
                case "selected_sprite":
                    this.selectedSprite = value;
                    return true;
                default:
                    return base.ParseAttribute(name, value, _parent);
            }
        }
    }

    /// <summary>
    /// Detail pane for the selected help entry; every binding reads CurrentHelpEntry and falls back
    /// to an empty or false value when it is null.
    /// </summary>
    internal class XUiC_HelpEntryDescriptionWindow : XUiController
    {
        /// <summary>
        /// The row last passed to SetHelp; its Entry becomes CurrentHelpEntry.
        /// </summary>
        private XUiC_HelpEntry entry;
        private string xuiJournalDescriptionLabel;
        private HelpEntry currentHelpEntry;

        public HelpEntry CurrentHelpEntry
        {
            get
            {
                return this.currentHelpEntry;
            }
            set
            {
                // Setting the entry refreshes bindings at once rather than waiting for an Update.
                this.currentHelpEntry = value;
                this.RefreshBindings(true);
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
            this.RefreshBindings();
        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            switch (bindingName)
            {
                case "entrytitle":
                    value = CurrentHelpEntry == null ? "" : HelpEntryGetter.GetTitle(this, currentHelpEntry.Title);
                    return true;

                case "entryicon":
                    value = CurrentHelpEntry == null ? "" : HelpEntryGetter.GetEntryIcon(this, currentHelpEntry.EntryIcon);
                    return true;

                case "entrydescription":
                    value = CurrentHelpEntry == null ? "" : HelpEntryGetter.GetDescription(this, currentHelpEntry.Description, currentHelpEntry.Title);
                    return true;

                case "image":
                    value = CurrentHelpEntry == null ? "" : HelpEntryGetter.GetImage(this, currentHelpEntry.Image, currentHelpEntry.Title, true);
                    return true;
                case "showpreview":
                    // showpreview and !showpreview are complements of HelpEntryGetter.ShowImage,
                    // so one of two layouts is shown; with no entry both are "false", otherwise
                    // bool.ToString yields "True" or "False".
                    value = CurrentHelpEntry == null ? "false" : HelpEntryGetter.ShowImage(this, currentHelpEntry.Image, currentHelpEntry.Title).ToString();
                    return true;
                case "!showpreview":
                    value = CurrentHelpEntry == null ? "false" : (!HelpEntryGetter.ShowImage(this, currentHelpEntry.Image, currentHelpEntry.Title)).ToString();
                    return true;
                case "showempty":
                    // Also from bool.ToString, giving "True" when no entry is set.
                    value = (CurrentHelpEntry == null).ToString();
                    return true;

                default:
                    // Numbered bindings carry a 1-based suffix turned into a 0-based index into
                    // ItemIcons, e.g. "itemname3" gives index 2; a suffix that is not an integer
                    // makes int.Parse throw.
                    if (bindingName.StartsWith("itemname"))
                    {
                        if (CurrentHelpEntry != null)
                        {
                            int index = int.Parse(bindingName.Replace("itemname", "")) - 1;
                            string itemName = HelpEntryGetter.GetItemName(CurrentHelpEntry.ItemIcons, index);
                            // Only names with a localization key are shown; others give an empty
                            // string.
                            value = !Localization.Exists(itemName) ? "" : Localization.Get(itemName);
                        }
                        else
                            value = "";
                        return true;
                    }
                    else if (bindingName.StartsWith("typeicon"))
                    {
                        if (CurrentHelpEntry != null)
                        {
                            int index = int.Parse(bindingName.Replace("typeicon", "")) - 1;
                            value = HelpEntryGetter.GetTypeIcons(CurrentHelpEntry.ItemIcons, index);
                        }
                        else
                            value = "";
                        return true;
                    }
                    else if (bindingName.StartsWith("itemicon"))
                    {
                        if (CurrentHelpEntry != null)
                        {
                            int index = int.Parse(bindingName.Replace("itemicon", "")) - 1;
                            value = HelpEntryGetter.GetIcons(this, CurrentHelpEntry.ItemIcons, index, CurrentHelpEntry.Image, CurrentHelpEntry.Title);
                        }
                        else
                            value = "";

                        return true;
                    }
                    else if (bindingName.StartsWith("hasicon"))
                    {
                        if (CurrentHelpEntry != null)
                        {
                            int index = int.Parse(bindingName.Replace("hasicon", "")) - 1;
                            // Same lookup as itemicon; true when it yields a non-empty icon name.
                            value = string.IsNullOrEmpty(HelpEntryGetter.GetIcons(this, CurrentHelpEntry.ItemIcons, index, CurrentHelpEntry.Image, CurrentHelpEntry.Title)) ? "false" : "true";
                        }
                        else
                            value = "false";

                        return true;
                    }
                    else if (bindingName.StartsWith("backgroundcolor"))
                    {
                        if (CurrentHelpEntry != null)
                        {
                            int index = int.Parse(bindingName.Replace("backgroundcolor", "")) - 1;
                            value = HelpEntryGetter.GetIconsBackgroundColor(CurrentHelpEntry.ItemIcons, index);
                        }
                        else
                            value = "0,0,0,0";

                        return true;
                    }

                    return false;
            }
        }

        /// <summary>
        /// Passing null clears the pane, which then reports showempty as "True".
        /// </summary>
        public void SetHelp(XUiC_HelpEntry helpEntry)
        {
            this.entry = helpEntry;
            if (this.entry != null)
                this.CurrentHelpEntry = this.entry.Entry;
            else
                this.CurrentHelpEntry = null;
        }
    }



    /// <summary>
    /// Pages help entries over the row controllers found at Init and tracks the selected row.
    /// </summary>
    internal class XUiC_HelpEntryList : XUiController
    {
        public XUiC_HelpEntryListWindow HelpEntryListWindow;
        /// <summary>
        /// Zero-based page number.
        /// </summary>
        private int page;
        /// <summary>
        /// Own dirty flag for rebuilding rows, separate from the base IsDirty.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Row controllers in child order; their count is the page length.
        /// </summary>
        private List<XUiC_HelpEntry> entryList = new List<XUiC_HelpEntry>();
        /// <summary>
        /// When true, the next rebuild selects the first row of the page and shows it in the
        /// description pane.
        /// </summary>
        public bool setFirstEntry = true;
        private XUiC_HelpEntry selectedEntry;
        private List<HelpEntry> helpEntries = new List<HelpEntry>();
        private XUiC_Paging pager;

        public int Page
        {
            get
            {
                return this.page;
            }
            set
            {
                // The equality check ends the round trip when the pager's OnPageChanged handler
                // writes the same page back.
                if (this.page == value)
                    return;
                this.page = value;
                this.isDirty = true;
                if (this.pager == null)
                    return;
                this.pager.SetPage(this.page);
            }
        }

        public XUiC_HelpEntry SelectedEntry
        {
            get
            {
                return this.selectedEntry;
            }
            set
            {
                // Clearing the old row's flag first keeps at most one row Selected.
                if (this.selectedEntry != null)
                    this.selectedEntry.Selected = false;
                this.selectedEntry = value;
                if (this.selectedEntry == null)
                    return;
                this.selectedEntry.Selected = true;
            }
        }

        private void SetFirstEntry()
        {
            // Needs at least one row; an empty first row means no entries on this page, so the
            // selection and the description pane are cleared.
            if (this.entryList[0].Entry != null)
                this.SelectedEntry = this.entryList[0];
            else
                this.SelectedEntry = null;

            ((XUiC_HelpEntryWindowGroup)this.WindowGroup.Controller).SetEntry(this.selectedEntry);
        }

        public override void Init()
        {
            base.Init();
            // The cast throws unless the window group's controller is a XUiC_HelpEntryWindowGroup.
            XUiC_HelpEntryWindowGroup ownerWindowGroup = (XUiC_HelpEntryWindowGroup)this.WindowGroup.Controller;
            foreach(var child in this.children)
            {
                if (child is XUiC_HelpEntry entry)
                {
                    entry.Owner = this;
                    entry.HelpUIHandler = ownerWindowGroup;
                    // Scrolling over any row pages the list.
                    entry.OnScroll += OnScrollEntry;
                    entryList.Add(entry);
                }
            }
            // The pager is an optional sibling; without it paging calls are skipped and Page
            // changes only through SetHelpEntryList.
            this.pager = this.Parent.GetChildByType<XUiC_Paging>();
            if (this.pager == null)
                return;
            this.pager.OnPageChanged += (() => { this.Page = this.pager.CurrentPageNumber; });
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            if (!this.isDirty)
                return;
            for (int index = 0; index < this.entryList.Count; ++index)
            {
                // Maps row to entry: with 10 rows on page 2, row 3 shows entry 23; if only 25
                // entries exist, rows 5 to 9 get null and are disabled.
                int entryIndex = index + this.entryList.Count * this.page;
                XUiC_HelpEntry xuiCHelpEntry = this.entryList[index];
                if (xuiCHelpEntry != null)
                {
                    // Removing the handler before adding it keeps one subscription per row across
                    // rebuilds, and rows without an entry get none.
                    xuiCHelpEntry.OnPress -= this.OnPressEntry;
                    xuiCHelpEntry.Selected = false;
                    if (entryIndex < this.helpEntries.Count)
                    {
                        xuiCHelpEntry.Entry = this.helpEntries[entryIndex];
                        xuiCHelpEntry.OnPress += this.OnPressEntry;
                        xuiCHelpEntry.ViewComponent.SoundPlayOnClick = true;
                    }
                    else
                    {
                        xuiCHelpEntry.Entry = null;
                        xuiCHelpEntry.ViewComponent.SoundPlayOnClick = false;
                    }
                }
            }

            // Tells the pager the page count from the entry count and row count.
            this.pager?.SetLastPageByElementsAndPageLength(this.helpEntries.Count, this.entryList.Count);
            if (this.setFirstEntry)
            {
                this.SetFirstEntry();
                this.setFirstEntry = false;
            }
            // Paging callouts are enabled only when entries exceed one page, e.g. 12 entries over
            // 10 rows.
            base.xui.calloutWindow.SetCalloutsEnabled(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging, this.entryList.Count < this.helpEntries.Count);
            this.isDirty = false;
        }

        private void OnPressEntry(XUiController _sender, int _mouseButton)
        {
            // Only row controllers are handled; the press selects the row and shows it through its
            // window group.
            if (!(_sender is XUiC_HelpEntry xuiCHelpEntry))
                return;
            this.SelectedEntry = xuiCHelpEntry;
            this.SelectedEntry.HelpUIHandler.SetEntry(this.SelectedEntry);
        }

        private void OnScrollEntry(XUiController _sender, float _delta)
        {
            // A positive delta calls PageDown; zero or negative calls PageUp.
            if (_delta > 0.0)
                this.pager?.PageDown();
            else
                this.pager?.PageUp();
        }

        public void SetHelpEntryList(List<HelpEntry> newHelpEntryList)
        {
            // The list resets to page 0 and stores the given list itself, not a copy; the rebuild
            // and first-row selection happen in the next Update.
            this.Page = 0;
            this.helpEntries = newHelpEntryList;
            this.setFirstEntry = true;
            this.isDirty = true;
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // Reopening selects the first row again and re-adds the left-stick paging callout.
            this.setFirstEntry = true;
            base.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
            base.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.LeftStick, "igcoPaging", XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
        }

        public override void OnClose()
        {
            base.OnClose();
            // Closing drops the selection so no row stays marked.
            this.SelectedEntry = null;
            base.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
        }
    }

    /// <summary>
    /// Owns the search text and feeds the filtered entries to the list.
    /// </summary>
    internal class XUiC_HelpEntryListWindow : XUiController
    {
        private XUiC_HelpEntryList helpList;
        /// <summary>
        /// Used only to run LoadXml; entries are then read from the static
        /// HelpEntryGetter.journals.
        /// </summary>
        private HelpEntryGetter helpGetFile = new HelpEntryGetter();
        private XUiC_TextInput txtInput;
        private List<HelpEntry> currentItems;
        private string filterText = "";

        public override void Init()
        {
            base.Init();
            this.helpList = this.GetChildByType<XUiC_HelpEntryList>();
            this.helpList.HelpEntryListWindow = this;
            // The search field is looked up by id across the window group; the cast throws if that
            // id names another control type, and without it the filter stays empty.
            this.txtInput = (XUiC_TextInput)this.windowGroup.Controller.GetChildById("searchInput");
            if (this.txtInput != null)
            {
                this.txtInput.OnChangeHandler += this.HandleOnChangedHandler;
                this.txtInput.Text = "";
            }

            // Loading happens in Init, before any Update filters.
            this.helpGetFile.LoadXml(this);
        }

        private void HandleOnChangedHandler(XUiController _sender, string _text, bool _changeFromCode)
        {
            // Only records the text; filtering waits for the next Update.
            filterText = _text;
            this.IsDirty = true;
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            if (!this.IsDirty)
                return;
            // An entry stays when the filter is empty or when its localized title or its
            // description contains the text, ignoring case; e.g. "saw" keeps an entry titled "Saw
            // Blade".
            currentItems = HelpEntryGetter.journals.Where<HelpEntry>(entry => (filterText == "" || Localization.Get(entry.Title).ContainsCaseInsensitive(filterText)) || entry.Description.ContainsCaseInsensitive(filterText)).ToList();
            // Each new list sends the view back to page 0 with the first row selected.
            this.helpList.SetHelpEntryList(currentItems);
            this.IsDirty = false;
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // Opening re-runs the filter, so the list restarts on page 0.
            this.IsDirty = true;
        }

        public override void OnClose()
        {
            base.OnClose();
        }
    }

    /// <summary>
    /// Links the list and description windows and manages the paging window and menu callouts.
    /// </summary>
    internal class XUiC_HelpEntryWindowGroup : XUiController
    {
        private XUiC_HelpEntryDescriptionWindow descriptionWindow;

        public override void Init()
        {
            base.Init();
            this.descriptionWindow = this.GetChildByType<XUiC_HelpEntryDescriptionWindow>();
        }

        public void SetEntry(XUiC_HelpEntry he)
        {
            // A null row clears the description pane.
            this.descriptionWindow.SetHelp(he);
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // Opens the shared paging window and, if a selector exists in it, marks "helpwindow"
            // selected; OnClose closes the paging window again.
            base.xui.playerUI.windowManager.OpenIfNotOpen("windowpaging", false);
            base.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
            base.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonSouth, "igcoSelect", XUiC_GamepadCalloutWindow.CalloutType.Menu);
            base.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonEast, "igcoExit", XUiC_GamepadCalloutWindow.CalloutType.Menu);
            // Select and exit callouts replace any menu callouts before being enabled.
            base.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
            (base.xui.FindWindowGroupByName("windowpaging").GetChildByType<XUiC_WindowSelector>())?.SetSelected("helpwindow");
        }

        public override void OnClose()
        {
            base.OnClose();
            // Disables the menu callouts added in OnOpen.
            base.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
            base.xui.playerUI.windowManager.CloseIfOpen("windowpaging");
        }
    }
}
