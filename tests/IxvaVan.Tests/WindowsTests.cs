/*
 * Exercises the mod's XUi windows end to end: each test builds a game folder, may add a later mod
 * whose windows.xml replaces a window, opens a window group and reads the bound values or row
 * transforms its controller produced. Open starts the folder, opens the group and runs one Update,
 * so asserts made straight after it see that first refresh. Further Update calls stand for time
 * passing or, through PressPageTips, for key presses. Game prefs, the input style and the list of
 * opened URLs are static state shared across tests, so each test sets or clears them before
 * relying on them.
 */
using System.IO;
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

namespace IxvaVan.Tests
{
    public class WindowsTests
    {
        // Another mod of the game folder, loaded after IxvaVan: its windows take the place of the same-named ones.
        static void WriteOtherMod(GameFolder game, string windows, params (string Path, string Text)[] files)
        {
            game.Write("Mods/ZOther/ModInfo.xml", "<xml><Name value=\"ZOther\"/></xml>");
            // The fragments are wrapped in a single windows root, so callers pass bare window
            // elements; extra files go under the mod folder, where the tests' @modfolder(ZOther):
            // paths point.
            game.Write("Mods/ZOther/Config/XUi/windows.xml", "<windows>" + windows + "</windows>");
            foreach ((string path, string text) in files)
            {
                game.Write("Mods/ZOther/" + path, text);
            }
        }

        /// <summary>
        /// Several tests read bound values right after this returns with no Update of their own, so
        /// this single 0.1 s Update is the refresh their first asserts see.
        /// </summary>
        static LocalPlayerUI Open(GameFolder game, string group)
        {
            game.Start();
            LocalPlayerUI ui = new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };
            ui.windowManager.Open(group, true);
            ui.xui.Update(0.1f);
            return ui;
        }

        /// <summary>
        /// Looks the window group up by name, then the child by id, and reads one attribute from
        /// its view; callers pass "sprite" or "visible" for images and icons.
        /// </summary>
        static string Shown(LocalPlayerUI ui, string group, string id, string attribute = "text") =>
            ui.xui.FindWindowGroupByName(group).GetChildById(id).ViewComponent.Values[attribute];

        [Fact]
        public void PatchNotes_FromTheModsFile_VersionsWithDatesAndColours()
        {
            LocalPlayerUI ui = Open(new GameFolder(), "patchNotes");

            // Each version title is followed by one note per line and a blank line; the newest
            // version's title and one note carry colour tags while the older version is plain.
            Assert.Equal("[00FF91]GALMEVO 2.1[-][AAAAAA] (2024-06-01)[-]\nItem slots show the mod quality of their mods.\n" +
                "[FFF200]Locked backpack slots are kept with your player.[-]\nThe credits window lists other mods' credits.\n" +
                "GALMEVO 2.0 (2024-01-15)\nFirst release for the game's version 2.\n\n", Shown(ui, "patchNotes", "patchNotes"));
        }

        [Theory]
        [InlineData("file='@modfolder(ZOther):Notes'", "Version one-one today\nOne\n[FF0000]Second[-]\n[more]")]
        [InlineData("file='@modfolder(ZOther):Missing'", "[Patch Notes Error] The file does not exist...")]
        public void PatchNotes_FromAnotherModsFile_LocalisedAndCut(string file, string expected)
        {
            GameFolder game = new GameFolder();
            // With localisation on, the title and the second note come from Localization.txt, the
            // date is appended as written and color '255,0,0' becomes the tag FF0000.
            // patch_max_line='3' keeps title, One and Second, and end_text replaces the rest, so
            // Three is dropped.
            WriteOtherMod(game,
                $"<window name='windowPatchNotes' controller='GALMEVO_PatchNotes' {file} patch_max_line='3' end_text='[more]' find_localization='true' find_localization_title='true'>" +
                "<label name='patchNotes' text='{patchnotesxml}'/></window>",
                ("Notes.xml", "<PatchNotes><version value='My 1.1' localization='myVersionTitle' date=' today'><note value='One'/>" +
                    "<note value='Two' localization='myNoteTwo' color='255,0,0'/><note value='Three'/></version></PatchNotes>"),
                ("Config/Localization.txt", "Key,english\nmyNoteTwo,Second\nmyVersionTitle,Version one-one\n"));

            Assert.Equal(expected, Shown(Open(game, "patchNotes"), "patchNotes", "patchNotes"));
        }

        /// <summary>
        /// The first case keeps the window's defaults; the second localises the Harmony line and,
        /// with license_max_line='2', puts end_text where the trailing blank line was.
        /// </summary>
        [Theory]
        [InlineData("", "[00DEFF]GALMEVO: [-]a UI mod for 7 Days to Die by IxvaVan.\nHarmony: MIT License, Andreas Pardeike.\n\n")]
        [InlineData("find_localization='true' license_max_line='2' end_text='[more]'", "[00DEFF]GALMEVO: [-]a UI mod for 7 Days to Die by IxvaVan.\nHarmony: MIT License, by Andreas Pardeike.\n[more]")]
        [InlineData("file='@modfolder(ZOther):Missing'", "[License Notes Error] The file does not exist...")]
        public void LicenseNotes_TitlesColours_LocalisedAndCut(string attributes, string expected)
        {
            GameFolder game = new GameFolder();
            // The doubled braces are needed inside the interpolated string to leave a literal
            // {licensenotesxml} binding in the XML.
            WriteOtherMod(game, $"<window name='windowLicenseNotes' controller='GALMEVO_LicenseNotes' {attributes}><label name='licenseNotes' text='{{licensenotesxml}}'/></window>");

            Assert.Equal(expected, Shown(Open(game, "licenseNotes"), "licenseNotes", "licenseNotes"));
        }

        [Theory]
        [InlineData("false", new[] { "# GALMEVO", "IxvaVan|UI design and code||True", "||Thank you for playing|False", "|||False", "# Testers", "Ann|tests||True", "|||False" })]
        [InlineData("true", new[] { "# Testers", "Ann|tests||True", "|||False", "# GALMEVO", "IxvaVan|UI design and code||True", "||Thank you for playing|False", "|||False" })]
        public void Credits_RowsOfTheModAndOfTheFilesOtherModsName_ScrollUp(string firstMyCredits, string[] expected)
        {
            GameFolder game = new GameFolder();
            // first_my_credits decides whether the mod's own categories come before or after those
            // read from the file that additional_credits names.
            WriteOtherMod(game,
                $"<window name='windowCredits' controller='GALMEVO_Credits' additional_credits='@modfolder(ZOther):Config/MoreCredits' first_my_credits='{firstMyCredits}'>" +
                "<grid name='creditsGrid' height='600'><rect name='headerRowTemplate'><label name='caption'/></rect>" +
                "<rect name='normalRowTemplate'><label name='name'/><label name='contribution'/><label name='centertext'/><sprite name='line'/></rect></grid></window>",
                ("Config/MoreCredits.xml", "<credits><category name='Testers'><credit name='Ann' contribution='tests'/></category></credits>"));
            LocalPlayerUI ui = Open(game, "credits");
            Transform grid = ui.xui.FindWindowGroupByName("credits").GetChildById("creditsGrid").ViewComponent.UiTransform;
            string Text(Transform row, string label) => row.Find(label).GetComponent<UILabel>().text;

            // Only active rows are kept. A row with a caption child is a header; the others become
            // name|contribution|centertext|line-visible, and each category ends with an empty row
            // whose line is hidden.
            string[] rows = Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(r => r.gameObject.activeSelf)
                .Select(r => r.Find("caption") != null ? "# " + Text(r, "caption") : $"{Text(r, "name")}|{Text(r, "contribution")}|{Text(r, "centertext")}|{r.Find("line").gameObject.activeSelf}")
                .ToArray();
            // The rows are read before this Update, so their order does not depend on the scroll.
            ui.xui.Update(0.5f);

            Assert.Equal(expected, rows);
            // The grid starts at -600 (its height), moves up 20 to -580 after 0.5 s, and closing
            // the window puts it back at -600.
            Assert.Equal(-580f, grid.localPosition.y);
            ui.windowManager.Close("credits");
            Assert.Equal(-600f, grid.localPosition.y);
        }

        [Fact]
        public void Links_PressingALinkButtonOpensTheURLOfItsAttribute()
        {
            GameFolder game = new GameFolder();
            LocalPlayerUI ui = Open(game, "fiveLinks");
            ui.windowManager.Open("webLink", true);
            // Cleared after both windows are open, so only the button presses below are counted.
            Application.openedURLs.Clear();

            // The buttons are pressed out of their numbered order to show that each one opens the
            // URL of its own attribute, not a URL chosen by position.
            foreach (string button in new[] { "linkfive", "linkone", "linktwo", "linkthree", "linkfour" })
            {
                ((XUiC_SimpleButton)ui.xui.FindWindowGroupByName("fiveLinks").GetChildById(button)).Press();
            }
            ((XUiC_SimpleButton)ui.xui.FindWindowGroupByName("webLink").GetChildById("link")).Press();

            // The webLink window's button is expected to open the same URL as linkfour.
            Assert.Equal(new[] { "https://github.com/pardeike/Harmony", "https://7daystodie.com/", "https://community.7daystodie.com/",
                "https://www.nexusmods.com/7daystodie", "https://7daystodiemods.com/", "https://www.nexusmods.com/7daystodie" }, Application.openedURLs);
        }

        [Fact]
        public void TfpCheck_FalseWithoutTheHarmonyMod_ThePressExtractsItIntoMods()
        {
            GameFolder game = new GameFolder();
            LocalPlayerUI ui = Open(game, "tfpCheck");
            Assert.Equal("False", Shown(ui, "tfpCheck", "hasTFP"));

            ((XUiC_SimpleButton)ui.xui.FindWindowGroupByName("tfpCheck").GetChildById("btnTfpCheck")).Press();

            Assert.True(File.Exists(Path.Combine(game.Root, "Mods/0_TFP_Harmony/ModInfo.xml")));
            Assert.Equal("True", Shown(ui, "tfpCheck", "hasTFP"));
        }

        [Fact]
        public void InfoPanel_KeyNamesColouredOnAKeyboard_GlyphsWithAGamepad()
        {
            LocalPlayerUI ui = Open(new GameFolder(), "infoPanel");
            Assert.Equal("Hover an item to see its info here.\n\nPress [ [FFF200]Tab[-] ] for the backpack and [ [FFF200]E[-] ] to use an item.", Shown(ui, "infoPanel", "descriptionText"));

            // The input style is static platform state, so it is put back to Keyboard in the
            // finally block to keep other tests on keyboard text.
            PlatformManager.NativePlatform.Input.CurrentInputStyle = PlayerInputManager.InputStyle.Controller;
            try
            {
                ui.xui.Update(0.1f);
                Assert.Equal("[sp=Gamepad_Action1] use, [sp=Gamepad_Action3] [sp=Gamepad_Action3] take, [sp=Gamepad_Action4] [sp=Gamepad_Action4] drop, " +
                    "[sp=Gamepad_DPadUp] [sp=Gamepad_DPadDown] [sp=Gamepad_DPadLeft] [sp=Gamepad_DPadRight] move, [sp=Gamepad_RightStickButton] [sp=Gamepad_LeftStickButton] menus.",
                    Shown(ui, "infoPanel", "descriptionText"));
            }
            finally
            {
                PlatformManager.NativePlatform.Input.CurrentInputStyle = PlayerInputManager.InputStyle.Keyboard;
            }
        }

        /// <summary>
        /// The flag is cleared right after one Update, so each call counts as a single press and
        /// the next Update does not fire it again.
        /// </summary>
        static void PressPageTips(LocalPlayerUI ui, InControl.PlayerAction key)
        {
            key.WasPressed = true;
            ui.xui.Update(0.1f);
            key.WasPressed = false;
        }

        [Fact]
        public void JournalTipScreen_StartsAfterTheLastTip_PagesWithTheTipsKeys_AndStoresItsPlaceOnClose()
        {
            GameFolder game = new GameFolder();
            // Without this image the tip falls back to the LTP_NotFileExists sprite and shows the
            // file name it needs.
            File.Delete(Path.Combine(game.Root, "Mods/IxvaVan/UIAtlases/UILoadingTips/LTP_tipPatchNotes.png"));
            // The pref holds the zero-based index of the last tip shown, so 0 makes the window
            // open on the next tip, 2/3.
            GamePrefs.Set(EnumGamePrefs.LoadingScreenHint, 0);
            LocalPlayerUI ui = Open(game, "journalTips");
            PlayerActionsPermanent keys = ui.playerInput.PermanentActions;
            string[] Tip() => new[] { "index", "title", "text", "image", "imageName" }.Select(id => Shown(ui, "journalTips", id, id == "image" ? "sprite" : "text")).ToArray();

            Assert.Equal(new[] { "2/3", "Item info", "The item info shows its stats, mods, material, repair kit and where it is crafted.", "LTP_tipItemInfo", "" }, Tip());
            PressPageTips(ui, keys.PageTipsForward);
            // Paging forward also plays the page-turn sound.
            Assert.Equal(new[] { "3/3", "Patch notes", "The patch notes list what changed in each version.", "LTP_NotFileExists", "[48FFF3]Required Image Name[-]: LTP_tipPatchNotes.png" }, Tip());
            Assert.Equal("Sounds/ui_page_turn", Audio.Manager.played.Last().name);
            // Forward from 3/3 wraps to 1/3, and back from 1/3 wraps to 3/3.
            PressPageTips(ui, keys.PageTipsForward);
            Assert.Equal("1/3", Tip()[0]);
            PressPageTips(ui, keys.PageTipsBack);
            Assert.Equal("3/3", Tip()[0]);
            ui.windowManager.Close("journalTips");
            // Closing on tip 3/3 stores its zero-based index, 2.
            Assert.Equal(2, GamePrefs.GetInt(EnumGamePrefs.LoadingScreenHint));
        }

        [Fact]
        public void JournalTipScreen_ReadsTheFileItsAttributeNames()
        {
            GameFolder game = new GameFolder();
            WriteOtherMod(game, "<window name='windowJournalTips' controller='GALMEVO_JournalTipScreen' file='@modfolder(ZOther):Tips'><label name='index' text='{index}/{count}'/></window>",
                ("Tips.xml", "<JournalTip><journal><tip key='tipOne'/></journal></JournalTip>"));

            // A file with one tip gives index 1 and count 1 in the label's {index}/{count}
            // template.
            Assert.Equal("1/1", Shown(Open(game, "journalTips"), "journalTips", "index"));
        }

        [Fact]
        public void TipsPager_TitleDescriptionImageAndIcons_WrappingAtBothEnds()
        {
            // Last tip 2 is the final one of three, so the pager wraps and opens on 1/3.
            GamePrefs.Set(EnumGamePrefs.LoadingTipLast, 2);
            LocalPlayerUI ui = Open(new GameFolder(), "tipsPager");
            PlayerActionsPermanent keys = ui.playerInput.PermanentActions;
            string[] Tip() => new[] { ("index", "text"), ("title", "text"), ("description", "text"), ("image", "sprite"), ("icon1", "sprite"), ("icon2", "sprite"), ("icon2", "visible"), ("icon3", "visible") }
                .Select(v => Shown(ui, "tipsPager", v.Item1, v.Item2)).ToArray();

            // Tips without icons bind empty sprites and hide both icon slots.
            Assert.Equal(new[] { "1/3", "Locked slots", "Pick how many backpack slots to lock: sorting and stashing leave them alone.", "ui_game_symbol_lock", "", "", "false", "false" }, Tip());
            PressPageTips(ui, keys.PageTipsBack);
            Assert.Equal(new[] { "3/3", "Patch notes", "What changed.", "JTP_tipPatchNotes", "", "", "false", "false" }, Tip());
            PressPageTips(ui, keys.PageTipsForward);
            PressPageTips(ui, keys.PageTipsForward);
            // Back to 3/3 and then two steps forward land on 2/3, which has two icons: icon2 shows
            // and icon3 stays hidden.
            Assert.Equal(new[] { "2/3", "Item info", "The item info shows its stats, mods, material, repair kit and where it is crafted.", "JTP_tipItemInfo", "ui_game_symbol_book", "ui_game_symbol_wrench", "true", "false" }, Tip());
            ui.windowManager.Close("tipsPager");
            // As in the journal screen, the stored value is the zero-based index of the tip on
            // screen at close, here 1 for 2/3.
            Assert.Equal(1, GamePrefs.GetInt(EnumGamePrefs.LoadingTipLast));
        }
    }
}
