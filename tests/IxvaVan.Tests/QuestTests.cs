/*
 * Tests the mod's quest, dialog, challenge and unlock bindings, and its point-of-interest preview
 * images, against a small game data set. StartGame writes the data into a GameFolder, starts it
 * and sets an empty World. The folder is either new or passed in by the test, so the test can add
 * files under the same root. Jpg writes a real JPEG under Data/Prefabs/POIs, and Place adds a
 * prefab instance pointing at that path to the dynamic prefab decorator, so code that looks up
 * previews by prefab can find the image. Several tests write files into the mod folder after Start
 * and then read the bindings again. The expected values show that those bindings look at the file
 * system when they are read, not only when the mod loads.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;
using static IxvaVan.Tests.GameFolder;

namespace IxvaVan.Tests
{
    public class QuestTests
    {
        // The game's data, as its Data/Config folder holds it.
        static readonly (string File, string Text)[] gameData =
        {
            ("items.xml", @"<items>
                <item name='gunPistol'><property name='ShowQualityBar' value='true'/><property name='UnlockedBy' value='perkGunslinger,bookGunsmith' param1='3'/></item>
                <item name='ammo9mmBulletBall'><property name='Stacknumber' value='300'/></item>
                <item name='schematicPistol'><property name='Unlocks' value='gunPistol'/></item>
            </items>"),
            ("item_modifiers.xml", "<item_modifiers><item_modifier name='modGunScope'><property name='ModQuality' value='T2'/></item_modifier></item_modifiers>"),
            ("recipes.xml", "<recipes><recipe name='gunPistol'/></recipes>"),
            ("progression.xml", "<progression><perk name='perkGunslinger' max_level='5'/></progression>"),
            ("Localization.txt", "Key,english\ngunPistol,Pistol\nhouse_old_01,Old House\n" +
                "dialog_trader_response_shop,Shop\nperkGunslinger,Gunslinger\nbookGunsmith,Gunsmith Handbook\n"),
        };

        /// <summary>
        /// A dialog response text that packs a job name with its distance, an image marker between
        /// &lt;&lt;| and |&gt;&gt;, a biome between &lt;|| and ||&gt;, a tier tag and a night tag.
        /// The dialog and helper tests pull each part out of this layout.
        /// </summary>
        const string job = "[DECEA3]Clear: Old House (1.2 km)[-] <<|house_old_01.jpg|>> <||Forest||> [TIER II] [Night Only]";

        static LocalPlayerUI StartGame(GameFolder game = null)
        {
            game ??= new GameFolder();
            game.WriteGameData(gameData);
            game.Start();
            GameManager.Instance.World = new World();
            return new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };
        }

        /// <summary>
        /// Returns the path without ".jpg", matching the FullPathNoExtension form that Place
        /// stores. The image is a blank bitmap, 4 by 3 unless the caller asks otherwise.
        /// </summary>
        static string Jpg(GameFolder game, string name, int width = 4, int height = 3)
        {
            string path = Path.Combine(game.Root, "Data/Prefabs/POIs", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path + ".jpg", ImageFormat.Jpeg);
            }
            return path;
        }

        // A prefab the world generator placed in the world.
        static void Place(string name, string fullPathNoExtension) =>
            GameManager.Instance.World.ChunkCache.ChunkProvider.GetDynamicPrefabDecorator().allPrefabs.Add(new PrefabInstance
            {
                prefab = new Prefab { PrefabName = name },
                location = new PathAbstractions.AbstractedLocation { Name = name, FullPathNoExtension = fullPathNoExtension },
            });

        /// <summary>
        /// Builds a quest whose POIName variable carries the shown name. A random POI goto
        /// objective is added whose OwnerQuest is set back to the quest.
        /// </summary>
        static Quest PoiQuest(string poiName)
        {
            // "Old House" is the localized name of house_old_01 in the data above. The tests
            // expect a preview for it, but none for "Another House", which has no placed prefab.
            Quest quest = new Quest { DataVariables = { ["POIName"] = poiName } };
            quest.Objectives.Add(new ObjectiveRandomPOIGoto { OwnerQuest = quest });
            return quest;
        }

        [Fact]
        public void QuestRowsAndTrackerObjectives_ColoursByStateAndWidth()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_QuestEntry row = Controller<XUiC_QuestEntry>(ui);
            // Quest rows use the same three colours as skill rows: plain, hovered
            // (128,128,128,255) and selected (140,131,100,255).
            Assert.Equal("160,160,160,255", Bindings(row, "hoverspriteone")[0]);
            row.OnHovered(true);
            Assert.Equal("128,128,128,255", Bindings(row, "hoverspriteone")[0]);
            row.Selected = true;
            Assert.Equal("140,131,100,255", Bindings(row, "hoverspriteone")[0]);

            XUiC_QuestTrackerObjectiveEntry objective = Controller<XUiC_QuestTrackerObjectiveEntry>(ui);
            objective.Owner = new XUiC_QuestTrackerObjectiveList();
            // With no objective set, the entry gives an almost transparent colour, white hex and a
            // text width of 300.
            Assert.Equal(new[] { "0,0,0,1", "FFFFFF", "300" }, Bindings(objective, "objectivecompletecolor", "objectivecompletehexcolor", "objectivetextwidth"));
            objective.questObjective = new BaseObjective { OwnerQuest = new Quest(), ObjectiveState = BaseObjective.ObjectiveStates.Warning };
            objective.isBool = true;
            // A Warning state gives yellow. With isBool set, the text width narrows from 300 to
            // 280.
            Assert.Equal(new[] { "255,255,0,255", "FFFF00", "280" }, Bindings(objective, "objectivecompletecolor", "objectivecompletehexcolor", "objectivetextwidth"));
            objective.questObjective.ObjectiveState = BaseObjective.ObjectiveStates.InProgress;
            objective.CustomAttributes["inprogress_color"] = "1,2,3,255";
            // The custom hex attribute is given as 0 to 1 components. 1,0,0 becomes FF0000 because
            // each component is scaled to 0 to 255.
            objective.CustomAttributes["inprogress_hex_color"] = "1,0,0";
            Assert.Equal(new[] { "1,2,3,255", "FF0000" }, Bindings(objective, "objectivecompletecolor", "objectivecompletehexcolor"));
            objective.questObjective.ObjectiveState = BaseObjective.ObjectiveStates.Complete;
            Assert.Equal(new[] { "0,255,0,255", "00FF00" }, Bindings(objective, "objectivecompletecolor", "objectivecompletehexcolor"));
            objective.questObjective = null;
            objective.challengeObjective = new Challenges.BaseChallengeObjective { Complete = false };
            // A challenge objective that is not complete is shown in white.
            Assert.Equal(new[] { "255,255,255,255", "FFFFFF" }, Bindings(objective, "objectivecompletecolor", "objectivecompletehexcolor"));
        }

        [Fact]
        public void QuestTracker_PoiNamePreviewAndSharedBy()
        {
            GameFolder game = new GameFolder();
            LocalPlayerUI ui = StartGame(game);
            Place("house_old_01", Jpg(game, "house_old_01"));
            // Persistent player 7 is registered so that a quest with SharedOwnerID 7 can resolve
            // the display name "Ann".
            GameManager.Instance.persistentPlayers.Players[7] = new PersistentPlayerData { PlayerName = new PlayerName { DisplayName = "Ann" } };
            ui.windowManager.Open("questTracker", true);
            XUiC_QuestTrackerWindow tracker = ui.xui.FindWindowGroupByName("questTracker").GetChildByType<XUiC_QuestTrackerWindow>();
            XUiV_Texture preview = (XUiV_Texture)tracker.GetChildById("poipreview").ViewComponent;

            tracker.CurrentQuest = PoiQuest("Old House");
            tracker.CurrentQuest.SharedOwnerID = 7;
            Assert.Equal(new[] { "Old House", "True", "[00ECFF]Shared by[-]: Ann" }, Bindings(tracker, "prefabname", "prefabPreview", "playername"));
            // The preview texture holds exactly the bytes of the placed prefab's JPEG, so the
            // tracker loads the file as it is.
            Assert.Equal(File.ReadAllBytes(Path.Combine(game.Root, "Data/Prefabs/POIs/house_old_01.jpg")), ((UnityEngine.Texture2D)preview.Texture).bytes);
            tracker.CurrentQuest.RallyMarkerActivated = true;
            // Once a rally marker is active, the preview is hidden for the same quest.
            Assert.Equal("False", Bindings(tracker, "prefabPreview")[0]);
            tracker.CurrentQuest = PoiQuest("Another House");
            // A quest for an unplaced POI gets no preview. Its new quest has no shared owner, so
            // the playername binding is empty.
            Assert.Equal(new[] { "False", "" }, Bindings(tracker, "prefabPreview", "playername"));
        }

        [Fact]
        public void QuestTurnInRewards_OnTheGamesRow_AndTheModsRowColours()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_QuestTurnInEntry reward = Controller<XUiC_QuestTurnInEntry>(ui);
            ItemValue pistol = ItemClass.GetItem("gunPistol");
            pistol.Quality = 3;
            string[] names = { "itemcount", "onlyrewardname", "onlydurabilityvalue", "qualitysprite", "itemtypemodicon", "modqualitysprite", "itemunlock" };

            reward.Reward = new BaseReward { Item = new ItemStack(pistol, 1) };
            // A single pistol shows no count. Quality 3 drives the durability text and the sprite.
            // Pistol is not a modifier and unlocks nothing, so its modifier-quality and unlock
            // sprites are the empty sprite.
            Assert.Equal(new[] { "", "Pistol", "3", "QualitySprite_3", "", "ui_sprite_empty", "ui_sprite_empty" }, Bindings(reward, names));
            reward.Reward = new BaseReward { Item = Stack("ammo9mmBulletBall", 50) };
            Assert.Equal("50", Bindings(reward, "itemcount")[0]);
            reward.Reward = new BaseReward { Item = Stack("modGunScope") };
            // The scope's ModQuality of T2 becomes both the sprite QualitySprite_2 and the text
            // "2".
            Assert.Equal(new[] { "ui_game_symbol_assemble", "QualitySprite_2", "2" }, Bindings(reward, "itemtypemodicon", "modqualitysprite", "modqualitytext"));
            reward.Reward = new BaseReward { Item = Stack("schematicPistol") };
            Assert.Equal("ui_game_sprite_Book_lock", Bindings(reward, "itemunlock")[0]);

            ui.windowManager.Open("questTurnIn", true);
            XUiC_QuestTurnInEntry row = (XUiC_QuestTurnInEntry)ui.xui.FindWindowGroupByName("questTurnIn").GetChildById("reward0");
            XUiC_QuestTurnInEntry empty = (XUiC_QuestTurnInEntry)ui.xui.FindWindowGroupByName("questTurnIn").GetChildById("reward1");
            // Only reward0 is filled, so reward1 stays empty for the shared hover-colour check.
            row.Reward = new BaseReward { Item = Stack("ammo9mmBulletBall", 50) };
            AssertHoverColours(row, empty);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void QuestDescriptionAndOffer_PoiPreview_OnTheModsAndTheGamesWindows(bool gameWindows)
        {
            GameFolder game = new GameFolder();
            // When true, another mod defines both windows with the game's own controllers, so the
            // game's window classes are tested. Otherwise the mod's own windows are used.
            if (gameWindows)
            {
                game.Write("Mods/ZOther/ModInfo.xml", "<xml><Name value=\"ZOther\"/></xml>");
                game.Write("Mods/ZOther/Config/XUi/windows.xml", "<windows><window name='windowQuestDescription' controller='QuestDescriptionWindow'><texture name='poipreview'/></window>" +
                    "<window name='windowQuestOffer' controller='QuestOfferWindow'><texture name='poipreview'/></window></windows>");
            }
            LocalPlayerUI ui = StartGame(game);
            Place("house_old_01", Jpg(game, "house_old_01"));
            XUiC_QuestDescriptionWindow description = ui.xui.FindWindowGroupByName("questDescription").GetChildByType<XUiC_QuestDescriptionWindow>();
            XUiC_QuestOfferWindow offer = ui.xui.FindWindowGroupByName("questOffer").GetChildByType<XUiC_QuestOfferWindow>();
            // GetChildByType also finds a derived controller, so an exact type check is what tells
            // the mod's window from the game's.
            Assert.Equal(gameWindows, description.GetType() == typeof(XUiC_QuestDescriptionWindow));

            description.CurrentQuest = PoiQuest("Old House");
            // The offer window gets its quest through OpenQuestOfferWindow, which is one of the
            // patched methods.
            offer.OpenQuestOfferWindow(ui.xui, PoiQuest("Old House"));

            Assert.Equal(new[] { "True", "True" }, new[] { Bindings(description, "prefabPreview")[0], Bindings(offer, "prefabPreview")[0] });
            Assert.NotNull(((XUiV_Texture)offer.GetChildById("poipreview").ViewComponent).Texture);
            offer.OpenQuestOfferWindow(ui.xui, PoiQuest("Another House"));
            // Reopening the offer for an unplaced POI turns the preview off again.
            Assert.Equal("False", Bindings(offer, "prefabPreview")[0]);
        }

        [Fact]
        public void DialogResponses_PoiNameBiomeTierDistanceNightAndPreview_RequirementsAndPortrait()
        {
            GameFolder game = new GameFolder();
            LocalPlayerUI ui = StartGame(game);
            XUiC_DialogResponseEntry entry = Controller<XUiC_DialogResponseEntry>(ui);
            string[] names = { "prefabname", "prefabbiome", "prefabtier", "prefabdistance", "prefabnight", "prefabimage", "prefabPreview", "response", "responseicon", "hoverspriteone" };

            entry.CurrentResponse = new DialogResponse { Text = job };
            const string response = "[DECEA3]Clear: Old House (1.2 km)[-]   [TIER II] [Night Only]";
            // The job text is split into POI name, biome, tier, distance and night tag. The image
            // name is the prefab name house_old_01. The response text keeps its other parts but
            // drops the image and biome markers, which leaves the spaces around them. The preview
            // stays false because no PNG exists yet.
            Assert.Equal(new[] { "Old House", "Forest", "TIER II", "1.2 km", "Night Only", "house_old_01", "false", response, "YE_ui_nothing", "96,96,96,255" },
                Bindings(entry, names));
            // The PNG is written after Start, and the next read already sees it.
            game.Write("Mods/IxvaVan/UIAtlases/PrefabImages/house_old_01.png", new byte[] { 1 });
            // With a preview image present, newresponse adds a POI line with the name.
            Assert.Equal(new[] { "true", response + "\nPOI: Old House" }, Bindings(entry, "prefabPreview", "newresponse"));
            entry.CurrentResponse = new DialogResponse { Text = "Shop" };
            entry.OnHovered(true);
            // Shop maps to its own icon, and hovering changes the row colour.
            Assert.Equal(new[] { "YE_PrefabSymbolShop", "128,128,128,255" }, Bindings(entry, "responseicon", "hoverspriteone"));
            entry.CurrentResponse = new DialogResponse { Text = job, RequirementList = { new DialogRequirement { CVar = "questDone", Description = "Finish your quest first" } } };
            // When the response has a requirement, its description replaces the response text and
            // the POI fields are cleared.
            Assert.Equal(new[] { "Finish your quest first", "", "ui_sprite_empty", "96,96,96,255", "200,200,200,255" }, Bindings(entry, "response", "prefabname", "responseicon", "hoverspriteone", "hovertextone"));

            XUiC_DialogRespondentName respondent = Controller<XUiC_DialogRespondentName>(ui);
            // With no respondent the portrait falls back to ui_nothing. An NPC uses its own
            // portrait, and a drone gets a fixed junk drone sprite.
            Assert.Equal("ui_nothing", Bindings(respondent, "npcPortrait")[0]);
            ui.xui.Dialog.Respondent = new EntityNPC { NPCInfo = { Portrait = "npc_trader_rekt" } };
            Assert.Equal("npc_trader_rekt", Bindings(respondent, "npcPortrait")[0]);
            ui.xui.Dialog.Respondent = new EntityDrone();
            Assert.Equal("ui_npc_junkDrone", Bindings(respondent, "npcPortrait")[0]);
        }

        [Fact]
        public void Challenges_CheckColour_AndTheDescriptionsImageObjectivesAndHeight()
        {
            GameFolder game = new GameFolder();
            LocalPlayerUI ui = StartGame(game);
            Challenges.Challenge challenge = new Challenges.Challenge
            {
                ChallengeClass = new Challenges.ChallengeClass { Name = "challengeKillZombies" },
                ChallengeState = Challenges.Challenge.ChallengeStates.Redeemed,
                ObjectiveList = { new Challenges.BaseChallengeObjective { DescriptionText = "Kill Zombies", StatusText = "3/10", ObjectiveText = "Kill", FillAmount = 0.3f } },
            };
            XUiC_ChallengeEntry row = Controller<XUiC_ChallengeEntry>(ui);
            row.Entry = challenge;
            // A redeemed challenge shows a grey check. A completed one shows green, and a hidden
            // row makes the check transparent.
            Assert.Equal("128,128,128,255", Bindings(row, "challengecheckcolor")[0]);
            challenge.ChallengeState = Challenges.Challenge.ChallengeStates.Completed;
            Assert.Equal("0,255,0,255", Bindings(row, "challengecheckcolor")[0]);
            row.IsChallengeVisible = false;
            Assert.Equal("0,0,0,0", Bindings(row, "challengecheckcolor")[0]);

            XUiC_ChallengeEntryDescriptionWindow window = Controller<XUiC_ChallengeEntryDescriptionWindow>(ui);
            window.CurrentChallengeEntry = challenge;
            string[] names = { "entryimage", "showpreview", "objectivetitle1", "objectivevalue1", "objective1", "hasobjective1", "hasobjective2", "objectivefill1", "descriptiomheight" };
            // Until a matching PNG exists the image name is CP_NotFileExists and the preview is
            // off. The objective rows come from the challenge's objective list, and only one is
            // filled.
            Assert.Equal(new[] { "CP_NotFileExists", "false", "Kill Zombies", "3/10", "Kill", "True", "False", "0.3", "156" }, Bindings(window, names));
            game.Write("Mods/IxvaVan/UIAtlases/UIChallenges/CP_challengeKillZombies.png", new byte[] { 1 });
            // The image name is CP_ plus the challenge class name, and it is found through the
            // file written after Start.
            Assert.Equal(new[] { "CP_challengeKillZombies", "true" }, Bindings(window, "entryimage", "showpreview"));
        }

        [Fact]
        public void UnlockedByRows_WithAndWithoutALevel()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_UnlockByEntry entry = Controller<XUiC_UnlockByEntry>(ui);
            // GetRecipes()[0] is the only recipe in the data, gunPistol.
            entry.Recipe = XUiM_Recipes.GetRecipes()[0];
            string[] names = { "level", "improvedlevel", "onlylevel", "tooltipname", "onlyname", "hasentry" };
            // Without UnlockData every text is empty and hasentry is a lowercase "false", unlike
            // the "True" given once data is set.
            Assert.Equal(new[] { "", "", "", "", "", "false" }, Bindings(entry, names));

            entry.UnlockData = ItemClass.GetItem("gunPistol").ItemClass.UnlockedBy[0];
            // The first UnlockedBy entry is perkGunslinger with param1 of 3, so level 3 appears in
            // several forms. It is shown in red while the player's perk level is below 3.
            Assert.Equal(new[] { "3", "[FF2400]3[-]", "\n[759FA5]Level[-]: [FF2400]3[-]", "[7DDFE0]Unlocked by[-]: Gunslinger", "Gunslinger", "True" }, Bindings(entry, names));
            ui.entityPlayer.Progression.GetProgressionValue("perkGunslinger").Level = 3;
            // At perk level 3 the required level turns green.
            Assert.Equal("[00FF91]3[-]", Bindings(entry, "improvedlevel")[0]);
            entry.UnlockData = ItemClass.GetItem("gunPistol").ItemClass.UnlockedBy[1];
            // The second entry, the book, has no level, so only the name fields are filled.
            Assert.Equal(new[] { "", "", "", "[7DDFE0]Unlocked by[-]: Gunsmith Handbook", "Gunsmith Handbook", "True" }, Bindings(entry, names));
        }

        [Fact]
        public void SpawnScreen_TurnsEachPoiPreviewIntoAPngOfTheMod_LeavingAnExistingOne()
        {
            GameFolder game = new GameFolder();
            LocalPlayerUI ui = StartGame(game);
            // The 4 by 3 size is checked on the converted PNG below, so the conversion keeps the
            // image's dimensions.
            Place("house_old_01", Jpg(game, "house_old_01", 4, 3));
            Place("rwg_tile_gateway", Jpg(game, "rwg_tile_gateway"));
            Place("part_barn_door", Jpg(game, "part_barn_door"));
            Place("house_new_02", Jpg(game, "house_new_02"));
            string images = Path.Combine(game.Root, "Mods/IxvaVan/UIAtlases/PrefabImages");
            // A PNG already present for house_new_02 must survive opening the window unchanged.
            game.Write("Mods/IxvaVan/UIAtlases/PrefabImages/house_new_02.png", new byte[] { 1, 2 });

            ui.windowManager.Open("spawnSelection", true);

            using (Bitmap png = new Bitmap(Path.Combine(images, "house_old_01.png")))
            {
                Assert.Equal((ImageFormat.Png.Guid, 4, 3), (png.RawFormat.Guid, png.Width, png.Height));
            }
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(images, "house_new_02.png")));
            // Only the README and the two house PNGs end up in the folder. The rwg_tile_ and part_
            // prefabs get no image.
            Assert.Equal(new[] { "README.txt", "house_new_02.png", "house_old_01.png" }.Order(), Directory.GetFiles(images).Select(Path.GetFileName).Order());
        }

        [Fact]
        public void PreviewHelperRules_TextParsingAndResponseIcons()
        {
            StartGame();
            object Helper(string method, params object[] args) =>
                ModManager.GetMod("IxvaVan").AllAssemblies[0].GetType("IxvaVan.YE_QuestPreviewHelpers").GetMethod(method).Invoke(null, args);

            // Among the cases here, "[TIER X]" gives its tag without brackets, while "[TIER XI]"
            // and empty text give an empty string.
            Assert.Equal(new object[] { "", "TIER X", "" }, new[] { Helper("GetTier", ""), Helper("GetTier", "[TIER X]"), Helper("GetTier", "[TIER XI]") });
            // The first parenthesised text "500 m" is taken, not the one inside the image marker.
            // "3 km to go" gives "3 km to", and empty text gives an empty string.
            Assert.Equal(new object[] { "500 m", "3 km to", "" }, new[] { Helper("GetDistance", "Go (500 m) <<|a (b)|>>"), Helper("GetDistance", "3 km to go"), Helper("GetDistance", "") });
            Assert.Equal(new object[] { "Desert", "" }, new[] { Helper("GetBiomeName", "x <||Desert||>"), Helper("GetBiomeName", "x") });
            // Night Only inside the image marker is not reported. Bare, it is returned as it
            // stands.
            Assert.Equal(new object[] { "", "Night Only" }, new[] { Helper("GetNightOnly", "<<|Night Only|>>"), Helper("GetNightOnly", "Night Only") });
            // The work name is the text before the distance in parentheses.
            Assert.Equal(new object[] { "Clear: Old House", "Fetch" }, new[] { Helper("GetWorkName", "Clear: Old House (1.2 km) <<|x|>>"), Helper("GetWorkName", "Fetch (300 m)") });
            Assert.Equal(new object[] { "b", "" }, new[] { Helper("GetInsideText", "a(b)c", "(", ")"), Helper("GetInsideText", "abc", "(", ")") });
            // Shop and [Next] have their own icons, and any other response gets YE_ui_nothing.
            Assert.Equal(new object[] { "YE_PrefabSymbolShop", "YE_PrefabSymbolNext", "YE_ui_nothing" }, new[] { Helper("GetResponsesIcon", "Shop"), Helper("GetResponsesIcon", "[Next]"), Helper("GetResponsesIcon", "Bye") });
        }
    }
}
