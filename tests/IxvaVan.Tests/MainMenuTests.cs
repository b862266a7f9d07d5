/*
 * Checks what loading the IxvaVan mod into a fresh GameFolder does to the game: which methods get
 * patched, and how the mod's settings file, localization text and config block change the main
 * menu. Each test first builds a new GameFolder and writes the mod files it needs. It then calls
 * Start, and only after that runs game types such as BackgroundMusicMono or MainMenuMono, so the
 * patched code is what runs. Static game state such as XUiC_MainMenu.shownNewsScreenOnce is set
 * before Start, so a test can tell whether loading changed it.
 */
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace IxvaVan.Tests
{
    public class MainMenuTests
    {
        /// <summary>
        /// The values are pasted into the XML as raw text, so a test can feed in strings that are
        /// not booleans, such as "yes" or "1".
        /// </summary>
        static string Settings(string skipNews, string changeMusic) =>
            $"<GALMEVOSettings><SkipNews value=\"{skipNews}\"/><ChangeMusic value=\"{changeMusic}\"/></GALMEVOSettings>";

        /// <summary>
        /// Starts a new BackgroundMusicMono and returns the clip stored for the BackgroundMusic
        /// track, which is the slot the music setting may replace. Tests compare its name with the
        /// backgroundMusic field of an untouched instance to tell the game's own track from a
        /// replaced one.
        /// </summary>
        static AudioClip StartMenuMusic()
        {
            BackgroundMusicMono music = new BackgroundMusicMono();
            music.Start();
            return music.musicTrackStates[BackgroundMusicMono.MusicTrack.BackgroundMusic];
        }

        [Fact]
        public void ModLoad_AppliesEveryPatch_AndSkipNewsSkipsTheNewsScreen()
        {
            GameFolder game = new GameFolder();
            game.Write("Mods/IxvaVan/GALMEVOSettings.xml", Settings("true", "false"));
            // The flag is reset to false so that the assertion below can only pass if loading with
            // SkipNews set to true turned it on.
            XUiC_MainMenu.shownNewsScreenOnce = false;

            game.Start();

            Assert.True(XUiC_MainMenu.shownNewsScreenOnce);
            // Both lists are sorted before comparing, so patch order does not matter. Every
            // patched method must still appear exactly once, and an extra patch from any Harmony
            // instance in the process also fails the test. Names are the declaring type plus the
            // member name, so property getters show up as get_Recipe and get_Item.
            Assert.Equal(
                new[]
                {
                    "BackgroundMusicMono.Start", "MainMenuMono.Start", "XUiC_MainMenu.GetBindingValue", "XUiC_InGameMenuWindow.GetBindingValue",
                    "XUiC_ItemStack.GetBindingValue", "XUiC_BasePartStack.GetBindingValue", "XUiC_ItemInfoWindow.GetBindingValue", "XUiC_AssembleWindow.GetBindingValue",
                    "XUiC_LoadingScreen.GetBindingValue", "XUiC_LoadingScreen.LoadXml",
                    "XUiC_RecipeEntry.GetBindingValue", "XUiC_RecipeEntry.get_Recipe", "XUiC_RecipeEntry.SetRecipeAndHasIngredients", "XUiC_IngredientEntry.GetBindingValue",
                    "XUiC_CraftingInfoWindow.GetBindingValue", "XUiC_CraftingInfoWindow.SetRecipe", "XUiC_RecipeTrackerWindow.GetBindingValue",
                    "XUiC_RecipeTrackerIngredientEntry.GetBindingValue",
                    "XUiC_CharacterFrameWindow.GetBindingValue", "XUiC_HUDStatBar.GetBindingValue", "XUiC_SkillListWindow.GetBindingValue", "XUiC_VehicleFrameWindow.GetBindingValue",
                    "XUiC_BuffInfoWindow.GetBindingValue", "XUiC_ActiveBuffEntry.GetBindingValue", "XUiC_CompassWindow.GetBindingValue", "XUiC_SkillEntry.GetBindingValue",
                    "XUiC_SkillCraftingInfoEntry.GetBindingValue", "XUiC_TraderItemEntry.GetBindingValue", "XUiC_TraderItemEntry.get_Item",
                    "XUiC_QuestEntry.GetBindingValue", "XUiC_QuestTrackerObjectiveEntry.GetBindingValue", "XUiC_QuestTurnInEntry.GetBindingValue",
                    "XUiC_ChallengeEntry.GetBindingValue", "XUiC_QuestTrackerWindow.Init", "XUiC_QuestTrackerWindow.GetBindingValue",
                    "XUiC_ChallengeEntryDescriptionWindow.GetBindingValue", "XUiC_QuestDescriptionWindow.Init", "XUiC_QuestDescriptionWindow.GetBindingValue",
                    "XUiC_QuestOfferWindow.Init", "XUiC_QuestOfferWindow.GetBindingValue", "XUiC_QuestOfferWindow.OpenQuestOfferWindow", "XUiC_SpawnSelectionWindow.OnOpen",
                    "XUiC_DialogResponseEntry.GetBindingValue", "XUiC_DialogRespondentName.GetBindingValue", "XUiC_UnlockByEntry.GetBindingValue",
                }.Order(),
                Harmony.GetAllPatchedMethods().Select(m => m.DeclaringType.Name + "." + m.Name).Order());
        }

        /// <summary>
        /// One case has values that do not parse as booleans. The other has no settings file at
        /// all. Both must leave news skipping and music changing off.
        /// </summary>
        [Theory]
        [InlineData("yes", "1")]
        [InlineData(null, null)]
        public void Settings_NotBooleansOrNoFile_LeaveBothOff(string skipNews, string changeMusic)
        {
            GameFolder game = new GameFolder();
            if (skipNews == null)
            {
                // For the null case the settings file is removed instead of being written with
                // empty values, which covers the missing-file path.
                File.Delete(Path.Combine(game.Root, "Mods/IxvaVan/GALMEVOSettings.xml"));
            }
            else
            {
                game.Write("Mods/IxvaVan/GALMEVOSettings.xml", Settings(skipNews, changeMusic));
            }
            // The mod has a Music file here, so if the game track stays it is because of the
            // settings and not because no music was found.
            game.Write("Mods/IxvaVan/Music/theme.ogg", new byte[] { 1 });
            // Starts as true so the false assertion below proves that loading cleared it.
            XUiC_MainMenu.shownNewsScreenOnce = true;

            game.Start();

            Assert.False(XUiC_MainMenu.shownNewsScreenOnce);
            // With ChangeMusic off, the started track must still carry the game's default
            // background music name.
            Assert.Equal(new BackgroundMusicMono().backgroundMusic.name, StartMenuMusic().name);
        }

        [Fact]
        public void MenuMusic_ReplacesTheBackgroundTrackWithAFileOfAModsMusicFolder()
        {
            GameFolder game = new GameFolder();
            game.Write("Mods/IxvaVan/GALMEVOSettings.xml", Settings("false", "true"));
            // The music lives in another mod's folder, so the mod searches Music folders beyond
            // its own.
            game.Write("Mods/MyMenuMusic/Music/theme.aac", new byte[] { 7, 8, 9 });
            game.Start();

            AudioClip clip = StartMenuMusic();

            // The clip's name is the file name without its extension, its bytes are the file
            // contents, and the .aac extension maps to AudioType.ACC.
            Assert.Equal("theme", clip.name);
            Assert.Equal(new byte[] { 7, 8, 9 }, clip.bytes);
            Assert.Equal(AudioType.ACC, clip.type);
        }

        [Fact]
        public void MenuMusic_WithoutAMusicFolder_KeepsTheGameTrackAndWarns()
        {
            GameFolder game = new GameFolder();
            game.Write("Mods/IxvaVan/GALMEVOSettings.xml", Settings("false", "true"));
            game.Start();
            // Console output is only captured after Start, so the warning must come while the
            // music is being picked, not while the mod loads.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);

            AudioClip clip;
            // The finally block puts the real console writer back even if StartMenuMusic throws,
            // so later tests do not write into this StringWriter.
            try { clip = StartMenuMusic(); } finally { Console.SetOut(console); }

            Assert.Equal(new BackgroundMusicMono().backgroundMusic.name, clip.name);
            // With no Music folder the clip stays the game's own and a warning line is written to
            // the console.
            Assert.Contains("WRN Create a folder 'Music' in your mod.", log.ToString());
        }

        [Fact]
        public void VersionLabel_IsTheGameVersionFollowedByTheModVersionText()
        {
            GameFolder game = new GameFolder();
            game.Write("Mods/IxvaVan/Config/Localization.txt", "Key,english\nModVersion, GALMEVO 9.9\n");
            game.Start();
            // A new MainMenuMono created after Start, so the patched Start sets the version label
            // on its window manager.
            MainMenuMono mainMenu = new MainMenuMono();

            mainMenu.Start();

            Assert.Equal(Constants.cVersionInformation.LongString + " GALMEVO 9.9", mainMenu.nguiWindowManager.labels[EnumNGUIWindow.MainMenu]);
        }

        /// <summary>
        /// Three localization cases. ModVersionMain, when present, wins over ModVersion and is
        /// joined with ModVersionType. Without it, ModVersion is used with the type. With neither,
        /// the result is empty even though a type exists.
        /// </summary>
        [Theory]
        [InlineData("ModVersionMain,Main 2.1\nModVersionType,Beta\nModVersion,Old 1.0\n", "Main 2.1 Beta")]
        [InlineData("ModVersionType,Beta\nModVersion,Old 1.0\n", "Old 1.0 Beta")]
        [InlineData("ModVersionType,Beta\n", "")]
        public void ModVersionBinding_OnTheMainMenuTheInGameMenuAndTheModsInGameMenuWindow(string localization, string expected)
        {
            GameFolder game = new GameFolder();
            game.Write("Mods/IxvaVan/Config/Localization.txt", "Key,english\n" + localization);
            game.Start();
            string mainMenu = null, inGameMenu = null;

            // GetBindingValue returning true means the patched controller handled the "modversion"
            // name.
            Assert.True(new XUiC_MainMenu().GetBindingValue(ref mainMenu, "modversion"));
            Assert.True(new XUiC_InGameMenuWindow().GetBindingValue(ref inGameMenu, "modversion"));
            LocalPlayerUI playerUI = new LocalPlayerUI();
            // The in-game menu window group is opened and updated once, so its modVersion element
            // receives the bound text through the normal binding path.
            playerUI.windowManager.Open("ingameMenu", true);
            playerUI.xui.Update(0.1f);

            Assert.Equal(expected, mainMenu);
            Assert.Equal(expected, inGameMenu);
            Assert.Equal(expected, playerUI.xui.FindWindowGroupByName("ingameMenu").GetChildById("modVersion").ViewComponent.Values["text"]);
        }

        /// <summary>
        /// The property exists and is true, the block holds only another property, or no block is
        /// written at all. Only the first case gives true.
        /// </summary>
        [Theory]
        [InlineData("<property name=\"RecipeUnlockedBy\" value=\"true\"/>", true)]
        [InlineData("<property name=\"ShowTips\" value=\"true\"/>", false)]
        [InlineData(null, false)]
        public void ConfigBlock_GivesItsBoolProperty_FalseWithoutTheBlockOrProperty(string property, bool expected)
        {
            GameFolder game = new GameFolder();
            if (property != null)
            {
                game.Write("Mods/IxvaVan/Config/blocks.xml", $"<configs><append xpath=\"/blocks\"><block name=\"GALMEVOConfigBlock\">{property}</block></append></configs>");
            }
            game.Start();

            // Looks up YE_Config in the mod's first loaded assembly by reflection and calls the
            // static GetPropertyValue. The boxed bool it returns is compared directly.
            object value = ModManager.GetMod("IxvaVan").AllAssemblies[0].GetType("IxvaVan.YE_Config").GetMethod("GetPropertyValue").Invoke(null, new object[] { "RecipeUnlockedBy" });

            Assert.Equal(expected, value);
        }
    }
}
