/*
 * Checks the mod's help window, journal, tip window, loading screen tips and held-item HUD through
 * the game's UI, and calls the mod's static text helpers by reflection on the assembly that
 * ModManager loaded. Each test makes its own GameFolder, may delete an image or overwrite game
 * data before Start, and then opens a window group. List windows need two updates before their
 * rows fill, so Frames follows every open, press or search. Views are read as "id.attribute"
 * strings through Shown. The journal is written to a stream and read into a new instance to check
 * that its entries survive.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace IxvaVan.Tests
{
    public class HelpJournalTests
    {
        /// <summary>
        /// The caller has already set up the folder, so any deleted image or rewritten data is in
        /// place before Start reads it.
        /// </summary>
        static LocalPlayerUI Open(GameFolder game, string group)
        {
            game.Start();
            LocalPlayerUI ui = new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };
            ui.windowManager.Open(group, true);
            Frames(ui);
            return ui;
        }

        // The list windows fill their rows a frame after they are told.
        static void Frames(LocalPlayerUI ui)
        {
            ui.xui.Update(0.1f);
            ui.xui.Update(0.1f);
        }

        /// <summary>
        /// Text is read when no attribute is given; for example, "preview.visible" reads preview's
        /// visible value and "entryTitle" its text.
        /// </summary>
        static string[] Shown(LocalPlayerUI ui, string group, params string[] views) => views.Select(v =>
        {
            string[] idAndAttribute = v.Split('.');
            return ui.xui.FindWindowGroupByName(group).GetChildById(idAndAttribute[0]).ViewComponent.Values[idAndAttribute.Length > 1 ? idAndAttribute[1] : "text"];
        }).ToArray();

        static XUiController Child(LocalPlayerUI ui, string group, string id) => ui.xui.FindWindowGroupByName(group).GetChildById(id);

        /// <summary>
        /// The mod's classes are reached through its first loaded assembly, because each Start
        /// loads a fresh copy of the DLL.
        /// </summary>
        static Assembly Mod => ModManager.GetMod("IxvaVan").AllAssemblies[0];

        /// <summary>
        /// Picks the overload from each argument's runtime type, so every argument must be non-null
        /// and an int picks an int parameter.
        /// </summary>
        static object Call(string type, string method, params object[] args) =>
            Mod.GetType(type).GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);

        [Fact]
        public void HelpWindow_RowsFromJournalTip_PagedSelectedAndSearched()
        {
            GameFolder game = new GameFolder();
            // Without Help_tipItemInfo.png the Item info entry falls back to Help_NotFileExists,
            // and the preview is hidden.
            File.Delete(Path.Combine(game.Root, "Mods/IxvaVan/UIAtlases/UIHelpWindow/Help_tipItemInfo.png"));
            LocalPlayerUI ui = Open(game, "helpwindow");
            string[] rows = { "row0", "row1" };
            string[] Rows() => rows.Select(r => Child(ui, "helpwindow", r).GetChildById("title").ViewComponent.Values["text"]).ToArray();
            string[] Description() => Shown(ui, "helpwindow", "entryTitle", "entryDescription", "preview.sprite", "preview.visible", "itemIcon1.sprite", "typeIcon1.sprite", "itemIcon2.sprite", "itemBackground2.color");

            // The pager shows two rows, and at open the first row's entry is already shown.
            Assert.Equal(new[] { "Locked slots", "Item info" }, Rows());
            Assert.Equal(new[] { "Locked slots", "Pick how many backpack slots to lock: sorting and stashing leave them alone.", "Help_tipBackpackLock", "True",
                "ui_game_symbol_lock", "", "ArrowRight", "0,0,0,0" }, Description());
            Child(ui, "helpwindow", "row1").Pressed();
            Frames(ui);
            Assert.Equal(new[] { "Item info", "The item info shows its stats, mods, material, repair kit and where it is crafted.", "Help_NotFileExists", "False",
                "Symbol_Help_Folder", "", "", "0,0,0,0" }, Description());
            ((XUiC_Paging)Child(ui, "helpwindow", "pager")).PageUp();
            Frames(ui);
            Assert.Equal(new[] { "Patch notes", "" }, Rows());
            Child(ui, "helpwindow", "row0").Pressed();
            Frames(ui);
            Assert.Equal(new[] { "Patch notes", "Open Patch notes from the main menu (to see what changed).", "Help_tipPatchNotes", "True",
                "ui_game_symbol_book", "ui_game_symbol_book_read", "", "0,0,0,0" }, Description());

            ((XUiC_TextInput)Child(ui, "helpwindow", "searchInput")).Text = "stats";
            Frames(ui);
            Assert.Equal(new[] { "Item info", "" }, Rows());
        }

        /// <summary>
        /// The mod's static Local journal, read through reflection.
        /// </summary>
        static object LocalJournal => Mod.GetType("IxvaVan.PlayerJournal").GetField("Local").GetValue(null);

        /// <summary>
        /// Only the tip key and the last flag vary; the test adding tipItemInfo with true expects
        /// the tip window open.
        /// </summary>
        static void AddJournalEntry(string tip, bool showWindow) =>
            LocalJournal.GetType().GetMethod("AddJournalEntry").Invoke(LocalJournal, new object[] { tip, null, true, showWindow });

        [Fact]
        public void Journal_EntriesAddedByTooltipOrTipWindow_ListedReadAndSearched_AndWrittenAndReadBack()
        {
            GameFolder game = new GameFolder();
            game.Start();
            // worldTime 30500 becomes each entry's TimeStamp and is shown as Day 2, 06:30.
            GameManager.Instance.World = new World { worldTime = 30500 };
            LocalPlayerUI ui = new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };

            GamePrefs.Set(EnumGamePrefs.ShowJournalTips, true);
            // tipBackpackLock is added twice, yet the read-back list holds two entries for three
            // calls, so a repeated key adds no entry.
            AddJournalEntry("tipBackpackLock", false);
            AddJournalEntry("tipBackpackLock", false);
            AddJournalEntry("tipItemInfo", true);
            // The three adds raise a single pen notification.
            Assert.Equal(new[] { "ui_game_symbol_pen" }, ui.xui.CollectedItemList.notifications);
            XUiC_TipWindow tipWindow = ui.xui.FindWindowGroupByName("tipWindow").GetChildByType<XUiC_TipWindow>();
            Assert.True(tipWindow.IsOpen);
            Assert.Equal(new[] { "Item info", "The item info shows its stats, mods, material, repair kit and where it is crafted." }, new[] { tipWindow.TipTitle, tipWindow.TipText });

            ui.windowManager.Open("journal", true);
            Frames(ui);
            string[] Row(string row) => new[] { "title.text", "title.color", "icon.color" }.Select(v => Child(ui, "journal", row).GetChildById(v.Split('.')[0]).ViewComponent.Values[v.Split('.')[1]]).ToArray();
            Assert.Equal(new[] { "Locked slots", "255,255,255,255", "255, 180, 0, 255" }, Row("row0"));
            Assert.Equal(new[] { "Locked slots", "Day 2, 06:30", "Pick how many backpack slots to lock: sorting and stashing leave them alone." },
                Shown(ui, "journal", "entryTitle", "timestamp", "entryDescription"));
            Child(ui, "journal", "row1").Pressed();
            Frames(ui);
            // After row1 is pressed, row0's title greys and its icon turns white; both entries end
            // up read, as the read-back shows.
            Assert.Equal(new[] { "Locked slots", "160,160,160,255", "255,255,255,255" }, Row("row0"));
            Assert.Equal("Item info", Shown(ui, "journal", "entryTitle")[0]);
            ((XUiC_TextInput)Child(ui, "journal", "searchInput")).Text = "sorting";
            Frames(ui);
            Assert.Equal(new[] { "Locked slots", "" }, new[] { Row("row0")[0], Row("row1")[0] });

            // Write, then Read into a fresh instance: IDs, read flags, the 30500 stamp and the
            // titles must all come back.
            MemoryStream saved = new MemoryStream();
            LocalJournal.GetType().GetMethod("Write").Invoke(LocalJournal, new object[] { new BinaryWriter(saved) });
            object readBack = System.Activator.CreateInstance(LocalJournal.GetType());
            saved.Position = 0;
            readBack.GetType().GetMethod("Read").Invoke(readBack, new object[] { new BinaryReader(saved) });
            // Joins each entry's ID, IsRead, TimeStamp and Title, so a change in any of them fails
            // the comparison.
            string Entries(object journal) => string.Join(";", ((System.Collections.IEnumerable)journal.GetType().GetField("List").GetValue(journal)).Cast<object>()
                .Select(e => string.Join(",", new[] { "ID", "IsRead", "TimeStamp", "Title" }.Select(p => e.GetType().GetProperty(p).GetValue(e)))));
            Assert.Equal("tipBackpackLock,True,30500,Locked slots;tipItemInfo,True,30500,Item info", Entries(readBack));
            Assert.Equal(Entries(LocalJournal), Entries(readBack));
        }

        [Fact]
        public void LoadingScreen_TheModsTipsWithImagesDescriptionsAndIcons_FollowTheCurrentTip()
        {
            GameFolder game = new GameFolder();
            // Without LTP_tipPatchNotes.png the third tip falls back to LTP_NotFileExists, hides
            // the preview, and names the missing file in imageName.
            File.Delete(Path.Combine(game.Root, "Mods/IxvaVan/UIAtlases/UILoadingTips/LTP_tipPatchNotes.png"));
            // With this preference at -1, the first opening shows the first of the mod's tips.
            GamePrefs.Set(EnumGamePrefs.LoadingScreenHint, -1);
            LocalPlayerUI ui = Open(game, "loadingScreen");
            string[] Tip() => Shown(ui, "loadingScreen", "preview.sprite", "preview.visible", "imageName", "description", "icon1.sprite", "typeIcon3.sprite",
                "iconBackground1.color", "iconBackground2.color", "iconBackground1.visible");
            // Closing and reopening with one update moves on to the next tip.
            void NextTip()
            {
                ui.windowManager.Close("loadingScreen");
                ui.windowManager.Open("loadingScreen", true);
                ui.xui.Update(0.1f);
            }

            Assert.Equal(new[] { "tipBackpackLock", "tipItemInfo", "tipPatchNotes" }, XUiC_LoadingScreen.tips);
            Assert.Equal(new[] { "LTP_tipBackpackLock", "True", "", "Pick how many backpack slots to lock: sorting and stashing leave them alone.",
                "ui_game_symbol_lock", "ui_game_symbol_bundle", "255,255,255,255", "0,0,0,0", "true" }, Tip());
            NextTip();
            // The item info tip shows no icon, and iconBackground1 is hidden with it.
            Assert.Equal(new[] { "LTP_tipItemInfo", "True", "", "Item info", "", "", "255,255,255,255", "0,0,0,0", "false" }, Tip());
            NextTip();
            Assert.Equal(new[] { "LTP_NotFileExists", "False", "[48FFF3]Required Image Name[-]: LTP_tipPatchNotes.png", "The patch notes list what changed in each version.",
                "Symbol_Help_Folder", "", "255,255,255,255", "0,0,0,0", "true" }, Tip());
        }

        [Fact]
        public void HeldItemHud_AmmoIconNameLevelXpCurrencyTimeAndBloodMoon_RefreshedWhenTheToolbeltChanges()
        {
            GameFolder game = new GameFolder();
            // The pistol becomes a ranged gun with a magazine of 15 that loads ammo9mmBulletBall.
            game.Write("Data/Config/items.xml", "<items><item name='gunPistol'><property name='MagazineSize' value='15'/><property class='Action0'>" +
                "<property name='Class' value='Ranged'/><property name='Magazine_items' value='ammo9mmBulletBall'/></property></item>" +
                "<item name='ammo9mmBulletBall'/><item name='casinoCoin'/></items>");
            game.Write("Data/Config/Localization.txt", "Key,english\ngunPistol,Pistol\n");
            GameManager.Instance.World = null;
            LocalPlayerUI ui = Open(game, "activeItem");
            // With no world the level view is left empty.
            Assert.Equal("", Shown(ui, "activeItem", "level")[0]);
            // These values show only after the next update: 1200 to the next level plus a 100
            // deficit shows as 1300, the bag's 25 casinoCoin as currency, and 43000 world time
            // with blood moon day 2 as 2/19:00, with the blood moon marker visible.
            GameManager.Instance.World = new World { worldTime = 43000 };
            GameStats.Set(EnumGameStats.BloodMoonDay, 2);
            GameStats.Set(EnumGameStats.BloodMoonWarning, 18);
            EntityPlayerLocal player = ui.entityPlayer;
            player.Progression.Level = 5;
            player.Progression.ExpToNextLevel = 1200;
            player.Progression.ExpDeficit = 100;
            player.inventory.SetItem(1, new ItemStack(ItemClass.GetItem("ammo9mmBulletBall"), 30));
            player.bag.SetItem(0, new ItemStack(ItemClass.GetItem("ammo9mmBulletBall"), 60));
            player.bag.SetItem(1, new ItemStack(ItemClass.GetItem("casinoCoin"), 25));
            string[] names = { "itemIcon.sprite", "itemName", "ammo", "level", "xpToNextLevel", "currency", "dayTime", "bloodMoon.visible" };
            ui.xui.Update(0.1f);
            // Toolbelt slot 0 is empty, so the icon and name are blank and the ammo reads 0/0.
            Assert.Equal(new[] { "", "", "0/0", "5", "1300", "25", "2/19:00", "true" }, Shown(ui, "activeItem", names));

            ItemValue pistol = ItemClass.GetItem("gunPistol");
            // Meta 7 is the loaded count: ammo reads 7/90, which is 7 in the gun over 30 in the
            // toolbelt plus 60 in the bag.
            pistol.Meta = 7;
            player.inventory.SetItem(0, new ItemStack(pistol, 1));
            ui.xui.Update(0.1f);

            Assert.Equal(new[] { "gunPistol", "Pistol", "7/90", "5", "1300", "25", "2/19:00", "true" }, Shown(ui, "activeItem", names));
        }

        [Fact]
        public void SeparatorRules_KeyNames_Icons_TypeIcons_Arrows()
        {
            GameFolder game = new GameFolder();
            game.Start();
            // The type name is spelled as the mod declares it.
            const string separator = "IxvaVan.YE_HelpWindowSeparartor";

            // <<|key|>> becomes the key's localized text, wrapped in the given colour and [-] when
            // one is passed; an unknown key is left as written.
            Assert.Equal("Open Patch notes now", Call(separator, "GetReplaceKeyNames", "Open <<|tipPatchNotes_title|>> now"));
            Assert.Equal("Open [FF0000]Patch notes[-] now", Call(separator, "GetReplaceKeyNames", "Open <<|tipPatchNotes_title|>> now", "[FF0000]"));
            Assert.Equal("Open <<|noSuchKey|>> now", Call(separator, "GetReplaceKeyNames", "Open <<|noSuchKey|>> now"));
            // Bracketed tags such as [b] are removed while a lone ] stays: "a] [b] c" becomes "a]
            // c".
            Assert.Equal("a]  c", Call(separator, "GetReplaceKeyColor", "a] [b] c"));
            // For each comma-separated entry, UGS_ expands to ui_game_symbol_ and a trailing
            // -number is dropped.
            Assert.Equal("ui_game_symbol_lock,ArrowRight,gunPistol", Call(separator, "GetIconSeparator", "UGS_lock-3,ArrowRight,gunPistol-14"));
            // Each entry's suffix picks its type icon: -3 gives assemble, no suffix gives empty,
            // -14 the smithing tool and -UGS_x gives ui_game_symbol_x.
            Assert.Equal("ui_game_symbol_assemble,,ui_game_symbol_tool_smithing,ui_game_symbol_x", Call(separator, "GetTypeIconSeparator", "UGS_lock-3,ArrowRight,gunPistol-14,a-UGS_x"));
            // GetArrows is true for an arrow name and for S, and false for a UGS_ icon.
            Assert.Equal(new object[] { true, true, false }, new[] { "ArrowLeftDown", "S", "UGS_lock" }.Select(a => Call(separator, "GetArrows", a)));
        }

        [Fact]
        public void GetterRules_TitlesImagesIconsAndHighlightedText()
        {
            GameFolder game = new GameFolder();
            game.Start();
            XUiController controller = new XUiController();
            const string help = "IxvaVan.HelpEntryGetter", loading = "IxvaVan.LoadingTipsGetter";

            // An empty icon gives the pen. An image name with no file gives Help_NotFileExists,
            // while an empty name builds Help_ plus the tip key, whose file exists here. The
            // loading getter falls back to LTP_NotFileExists.
            Assert.Equal(new object[] { "Locked slots", "ui_game_symbol_pen", "ui_game_symbol_lock", "Help_NotFileExists", "Help_tipItemInfo", "LTP_NotFileExists" },
                new[] { Call(help, "GetTitle", controller, "tipBackpackLock"), Call(help, "GetEntryIcon", controller, ""), Call(help, "GetEntryIcon", controller, "UGS_lock"),
                    Call(help, "GetImage", controller, "noSuchImage", "tipItemInfo", true), Call(help, "GetImage", controller, "", "tipItemInfo", true),
                    Call(loading, "GetImage", controller, "", "noSuchTip", true) });
            // GetIcons takes the entry at the index: nothing at 0 gives Symbol_Help_Folder, index
            // 1 of "UGS_lock,ArrowRight" gives ArrowRight, and a missing index 1 gives empty.
            Assert.Equal(new object[] { "Symbol_Help_Folder", "ArrowRight", "" }, new[] { Call(loading, "GetIcons", controller, "", 0, "", "noSuchTip"),
                Call(loading, "GetIcons", controller, "UGS_lock,ArrowRight", 1, "", "noSuchTip"), Call(loading, "GetIcons", controller, "UGS_lock", 1, "", "noSuchTip") });

            // With these set, GetTitle returns the description text and the highlighted
            // description colours the key text and the bracketed part FFF200. iconbg_color sets
            // the first icon's background, while the second stays clear.
            controller.CustomAttributes["normal_title"] = "true";
            controller.CustomAttributes["activate_highlighted_text"] = "true";
            controller.CustomAttributes["iconbg_color"] = "1,2,3,4";
            Assert.Equal("Pick how many backpack slots to lock: sorting and stashing leave them alone.", Call(help, "GetTitle", controller, "tipBackpackLock"));
            Assert.Equal("Open [FFF200]Patch notes[-] from the main menu ([FFF200]to see what changed[-]).", Call(help, "GetDescription", controller, "tipPatchNotesHelp", "tipPatchNotes"));
            Assert.Equal(new object[] { "1,2,3,4", "0,0,0,0" }, new[] { Call(loading, "GetIconsBackgroundColor", "UGS_lock,ArrowRight", 0, controller), Call(loading, "GetIconsBackgroundColor", "UGS_lock,ArrowRight", 1, controller) });
        }
    }
}
