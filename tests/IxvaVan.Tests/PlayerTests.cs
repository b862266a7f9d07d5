/*
 * Tests the mod's bindings on player-facing windows: character stats, the HUD stat bar, buffs,
 * skills, vehicle, compass and trader rows. It also tests the skill-cost and buff-text helpers
 * directly. StartGame writes a small set of game data into a new GameFolder and starts it. It then
 * sets a World with a chosen world time and returns a LocalPlayerUI holding a fresh local player.
 * Controllers come from GameFolder's Controller helper. Their values are read through Bindings,
 * whose results the assertions compare in the order the names are passed. The rule helpers are
 * reached by reflection into the mod's assembly, since the tests only know the type and method
 * names.
 */
using System.Linq;
using Xunit;
using static IxvaVan.Tests.GameFolder;

namespace IxvaVan.Tests
{
    public class PlayerTests
    {
        // The game's data, as its Data/Config folder holds it.
        static readonly (string File, string Text)[] gameData =
        {
            ("items.xml", @"<items>
                <item name='gunPistol'><property name='ShowQualityBar' value='true'/><property name='EconomicValue' value='300'/>
                    <property class='Action0'><property name='Class' value='Ranged'/><property name='Magazine_items' value='ammo9mmBulletBall'/></property></item>
                <item name='ammo9mmBulletBall'><property name='EconomicValue' value='2'/><property name='EconomicBundleSize' value='50'/></item>
                <item name='schematicPistol'><property name='Unlocks' value='gunPistol'/></item>
            </items>"),
            ("item_modifiers.xml", "<item_modifiers><item_modifier name='modGunScope'/><item_modifier name='modDyeRed'><property name='Tags' value='cosmetic'/></item_modifier></item_modifiers>"),
            ("ui_display.xml", "<ui_display_guide><character_display_info><display_entry name='HealthMax'/><display_entry name='StaminaMax' title_override='statStamina'/></character_display_info></ui_display_guide>"),
            ("buffs.xml", @"<buffs><buff name='buffDrugSteroids' description_key='buffDrugSteroidsDesc' icon_color='255,128,0'>
                <effect_group><passive_effect name='HealthMax' value='10'/><passive_effect name='RunSpeed' value='-5'/></effect_group></buff></buffs>"),
            ("progression.xml", @"<progression>
                <attribute name='attPerception' max_level='10'/>
                <skill name='skillPerceptionCombat' parent='attPerception' max_level='5'/>
                <perk name='perkDeadEye' parent='skillPerceptionCombat' max_level='5'/>
                <crafting_skill name='craftingHandguns' max_level='100'><display_entry qualitystarts='1,20,40,60,80,100'/></crafting_skill>
            </progression>"),
            ("Localization.txt", "Key,english\nstatHealthMax,Health\nstatStamina,Stamina\nHealthMax,Max health\n" +
                "RunSpeed,Run speed\nbuffDrugSteroidsDesc,Steroids make you strong.\nskillPerceptionCombat,Combat\nattPerception,Perception\n" +
                "ammo9mmBulletBall,9mm Ammo\nitemCost,Cost: {0}{1}\n"),
        };

        /// <summary>
        /// The default world time is 30500, which is one 24000-tick day plus 6500 ticks. The HUD
        /// shows this as 2/06:30, at 1000 ticks per hour.
        /// </summary>
        static LocalPlayerUI StartGame(ulong worldTime = 30500)
        {
            GameFolder game = new GameFolder();
            game.WriteGameData(gameData);
            game.Start();
            // The World is replaced after Start, so the windows read this world time.
            GameManager.Instance.World = new World { worldTime = worldTime };
            return new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };
        }

        [Fact]
        public void CharacterStats_TitlesAndValuesOfTheCharacterDisplayInfo()
        {
            LocalPlayerUI ui = StartGame();
            ui.entityPlayer.SetCVar("HealthMax", 120);
            XUiC_CharacterFrameWindow window = Controller<XUiC_CharacterFrameWindow>(ui);
            // Before OnOpen the character window has not read the display guide, so the first row
            // is blank.
            Assert.Equal(new[] { "", "" }, Bindings(window, "playerstattitle1", "playerstat1"));

            window.OnOpen();

            // Rows follow the display entries of ui_display.xml. HealthMax gets its title from
            // statHealthMax and its value from the cvar, which is 120. StaminaMax uses its
            // title_override statStamina and shows 0 because no cvar is set. The third row stays
            // blank because only two entries exist.
            Assert.Equal(new[] { "Health", "120", "Stamina", "0", "", "" }, Bindings(window, "playerstattitle1", "playerstat1", "playerstattitle2", "playerstat2", "playerstattitle3", "playerstat3"));
        }

        [Fact]
        public void HudStatBar_TheModsBindings()
        {
            LocalPlayerUI ui = StartGame();
            EntityPlayerLocal player = ui.entityPlayer;
            // XP to next level is 250 out of 1000, so the level fill becomes (1000 - 250) / 1000 =
            // 0.75.
            player.Progression.Level = 5;
            player.Progression.ExpToNextLevel = 250;
            player.Progression.ExpForNextLevel = 1000;
            player.inventory.SetItem(0, Stack("gunPistol"));
            // The pistol's magazine item is ammo9mmBulletBall, so the 45 rounds in the bag become
            // statammocountmax.
            player.bag.SetItem(0, Stack("ammo9mmBulletBall", 45));
            XUiC_HUDStatBar bar = Controller<XUiC_HUDStatBar>(ui);
            bar.Update(0.1f);

            Assert.Equal(new[] { "2/06:30", "Level", "5", "Time", "45", "XP to next level", "250", "0.75", "true", "gunPistol" },
                Bindings(bar, "daytime", "playerLevelname", "playerLevel", "daytimetitle", "statammocountmax", "playerxpnexttitle", "playerxpnext", "playerlevelfill", "statnewvisible", "activeitemicon"));
            // statnewvisible is read again without another Update, so the binding reflects the
            // player's health at the time it is read.
            player.Health = 0;
            Assert.Equal("false", Bindings(bar, "statnewvisible")[0]);
        }

        [Fact]
        public void Buffs_StatRowsFromTheBuffsInfo_AndTheActiveBuffEntry()
        {
            LocalPlayerUI ui = StartGame();
            EntityUINotification steroids = new EntityUINotification { Buff = new BuffValue { BuffClass = BuffManager.GetBuff("buffDrugSteroids") } };
            XUiC_BuffInfoWindow window = Controller<XUiC_BuffInfoWindow>(ui);
            window.Notification = steroids;
            XUiC_ActiveBuffEntry entry = Controller<XUiC_ActiveBuffEntry>(ui);

            // The buff's HealthMax effect of +10 is shown in green and RunSpeed -5 in red. Each
            // stat title comes from localization and each icon is "buff_" plus the stat name.
            // There are only two effects, so hasbuffstat3 is false.
            Assert.Equal(new[] { "Steroids make you strong.", "Max health", " [00FF00]+10", "buff_HealthMax", "Run speed", " [FF0000]-5", "true", "false", "328" },
                Bindings(window, "buffdescription", "buffstattitle1", "buffstatvalue1", "buffstaticon1", "buffstattitle2", "buffstatvalue2", "hasbuffstat2", "hasbuffstat3", "descriptionheight"));
            // With no notification the entry reports no entry and a white sprite. Once the
            // notification is set, the buff's icon_color of 255,128,0 is used with an alpha of
            // 255.
            Assert.Equal(new[] { "False", "255,255,255,255" }, Bindings(entry, "hasentry", "buffspritecolor"));
            entry.Notification = steroids;
            Assert.Equal(new[] { "True", "255,128,0,255" }, Bindings(entry, "hasentry", "buffspritecolor"));
        }

        [Fact]
        public void Skills_EntryBindingsByPurpose_CraftingQualities_SkillPoints_AndListRows()
        {
            LocalPlayerUI ui = StartGame();
            Progression progression = ui.entityPlayer.Progression;
            progression.SkillPoints = 3;
            progression.GetProgressionValue("perkDeadEye").Level = 2;
            progression.GetProgressionValue("craftingHandguns").Level = 30;
            XUiC_SkillEntry entry = Controller<XUiC_SkillEntry>(ui);
            // The same binding names are read for a perk and for a skill, so the two expected
            // arrays can be compared position by position.
            string[] names = { "hoverspriteone", "hasattributetitle", "hasperks", "haspointcost", "skillperksgroupscolor", "filledskill", "newcanpurchase", "completecolor", "hasskillmilestone", "milestonewidth" };

            entry.Skill = progression.GetProgressionValue("perkDeadEye");
            // perkDeadEye is at level 2 of a maximum of 5, which gives a fill of 0.4. The first
            // colour is the plain row colour with no hover and no selection.
            Assert.Equal(new[] { "160,160,160,255", "False", "true", "false", "255,0,0,255", "0.4", "False", "30,255,29,255", "false", "78" }, Bindings(entry, names));
            entry.Skill = progression.GetProgressionValue("skillPerceptionCombat");
            entry.OnHovered(true);
            // Hovering changes the row colour to 128,128,128,255. For the skill, with 3 points
            // available, newcanpurchase becomes True.
            Assert.Equal(new[] { "128,128,128,255", "False", "false", "true", "0,0,0,1", "0", "True", "0,0,0,0", "true", "78" }, Bindings(entry, names));
            progression.SkillPoints = 0;
            entry.IsSelected = true;
            // Selection gives 140,131,100,255. With no skill points left, newcanpurchase turns
            // False.
            Assert.Equal(new[] { "140,131,100,255", "False", "30,255,29,255", "Combat" }, Bindings(entry, "hoverspriteone", "newcanpurchase", "completecolor", "skillmilestonetitle"));
            entry.Skill = progression.GetProgressionValue("craftingHandguns");
            // craftingHandguns is at level 30 of 100, so the fill is 0.3.
            Assert.Equal(new[] { "0.3", "true", "false" }, Bindings(entry, "filledskill", "hascraftingskill", "hasskillmilestone"));

            XUiC_SkillCraftingInfoEntry quality = Controller<XUiC_SkillCraftingInfoEntry>(ui);
            quality.Data = Progression.ProgressionClasses["craftingHandguns"].DisplayDataList[0];
            // Level 30 lies between the quality starts 20 and 40, so the current quality sprite is
            // 2 and the next one is 3.
            Assert.Equal(new[] { "QualitySprite_2", "QualitySprite_3" }, Bindings(quality, "qualitysprite", "qualityspritenext"));

            progression.SkillPoints = 3;
            ui.windowManager.Open("skills", true);
            ui.xui.Update(0.1f);
            XUiController skills = ui.xui.FindWindowGroupByName("skills");
            // The skills window, once opened and updated, shows the point label text and the
            // list's row count.
            Assert.Equal(new[] { "Skill points: 3", "15" }, new[] { skills.GetChildById("skillPoints").ViewComponent.Values["text"], skills.GetChildById("skills").ViewComponent.Values["rows"] });
            ((XUiC_SkillList)skills.GetChildById("skills")).DisplayType = ProgressionClass.DisplayTypes.Skills;
            // Switching the list to plain skills and setting only_skill_point on the window
            // changes the label to the bare number and changes the row count.
            skills.GetChildByType<XUiC_SkillListWindow>().CustomAttributes["only_skill_point"] = "true";
            ui.xui.Update(0.1f);
            Assert.Equal(new[] { "3", "11" }, new[] { skills.GetChildById("skillPoints").ViewComponent.Values["text"], skills.GetChildById("skills").ViewComponent.Values["rows"] });
        }

        [Fact]
        public void VehicleWindow_IconsAndTexts_OnlyWithAVehicle()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_VehicleFrameWindow window = Controller<XUiC_VehicleFrameWindow>(ui);
            string[] names = { "vehiclequalitytitle", "vehiclequality", "vehicledurabilityicon", "vehiclespeedicon", "vehiclefuelicon" };

            // With no vehicle every vehicle binding is an empty string.
            Assert.Equal(new[] { "", "", "", "", "" }, Bindings(window, names));
            window.Vehicle = new EntityVehicle();
            Assert.Equal(new[] { "Quality", "NONE", "ui_game_key_de", "ui_game_key_de", "ui_game_key_de" }, Bindings(window, names));
        }

        /// <summary>
        /// World times are day index times 24000 plus the time of day. 6*24000+17000 is day 7 at
        /// 17:00, which is before the warning hour of 18 on blood-moon day 7, so the colours are
        /// normal. At 18:30 on day 7 both colours turn red. At 18:30 on day 6 it is not the
        /// blood-moon day, so the colours stay normal.
        /// </summary>
        [Theory]
        [InlineData(6 * 24000 + 17000, "222,206,163,255", "0,0,0,0", "false", "Sunday")]
        [InlineData(6 * 24000 + 18500, "255,0,0,255", "255,0,0,255", "true", "Sunday")]
        [InlineData(5 * 24000 + 18500, "222,206,163,255", "0,0,0,0", "false", "Saturday")]
        public void Compass_BloodMoonColoursFromTheWarningHourOfTheBloodMoonDay(int worldTime, string timeColor, string screenColor, string bloodMoon, string today)
        {
            LocalPlayerUI ui = StartGame((ulong)worldTime);
            GameStats.Set(EnumGameStats.BloodMoonDay, 7);
            GameStats.Set(EnumGameStats.BloodMoonWarning, 18);

            Assert.Equal(new[] { timeColor, screenColor, bloodMoon, "Blood Moon Day 7", today, "Year 2024" },
                Bindings(Controller<XUiC_CompassWindow>(ui), "timeColor", "ScreenColor", "hasbloodmoonday", "bloodmoonday", "today", "years"));
        }

        [Fact]
        public void TraderRows_CountNameQualityPriceModIconAndLock_TheModsRowColours()
        {
            LocalPlayerUI ui = StartGame();
            ui.windowManager.Open("trader", true);
            XUiC_TraderItemEntry row = (XUiC_TraderItemEntry)ui.xui.FindWindowGroupByName("trader").GetChildById("item0");
            XUiC_TraderItemEntry empty = (XUiC_TraderItemEntry)ui.xui.FindWindowGroupByName("trader").GetChildById("item1");
            ItemValue pistol = ItemClass.GetItem("gunPistol");
            pistol.Quality = 3;

            row.Item = Stack("ammo9mmBulletBall", 100);
            // A stack of 100 ammo shows its count and localized name. Ammo has no quality, so its
            // quality sprite is the empty sprite.
            Assert.Equal(new[] { "100", "9mm Ammo", "\nCost: (50) x 100", "ui_sprite_empty" }, Bindings(row, "itemcount", "onlyitemname", "itemcost", "qualitysprite"));
            row.Item = new ItemStack(pistol, 1);
            // A single pistol shows no count. Its quality of 3 drives both the durability text and
            // the sprite, and its cost is its EconomicValue of 300.
            Assert.Equal(new[] { "", "3", "QualitySprite_3", "\nCost: 300" }, Bindings(row, "itemcount", "onlydurabilityvalue", "qualitysprite", "itemcost"));
            row.Item = Stack("modDyeRed");
            // A modifier tagged cosmetic gets the paint bucket icon, while other modifiers get the
            // assemble icon.
            Assert.Equal("ui_game_symbol_paint_bucket", Bindings(row, "itemtypemodicon")[0]);
            row.Item = Stack("modGunScope");
            Assert.Equal("ui_game_symbol_assemble", Bindings(row, "itemtypemodicon")[0]);
            row.Item = Stack("schematicPistol");
            // An item with an Unlocks property shows the book lock sprite.
            Assert.Equal("ui_game_sprite_Book_lock", Bindings(row, "itemunlock")[0]);

            // The filled row and the empty row from the same trader window go to GameFolder's
            // shared hover-colour check.
            AssertHoverColours(row, empty);
        }

        [Fact]
        public void Rules_SkillPointCost_AndBuffInfoLines()
        {
            StartGame();
            XUiController controller = new XUiController();
            object Cost(string method, params object[] args) => ModManager.GetMod("IxvaVan").AllAssemblies[0].GetType("IxvaVan.ModConditions.YE_SkillPoint_Cost").GetMethod(method).Invoke(null, args);
            object Buff(params object[] args) => ModManager.GetMod("IxvaVan").AllAssemblies[0].GetType("IxvaVan.YE_StatBuffs").GetMethod("GetStatsBuffs").Invoke(null, args);

            // GetCompleteSkill is true for 5,5,5. It is false when the first number is lower
            // (4,5,5) or the third is higher (5,5,6).
            Assert.Equal(new object[] { true, false, false }, new[] { Cost("GetCompleteSkill", controller, 5, 5, 5), Cost("GetCompleteSkill", controller, 4, 5, 5), Cost("GetCompleteSkill", controller, 5, 5, 6) });
            // Matching values give the default green. Otherwise the colour is transparent.
            Assert.Equal(new object[] { "30,255,29,255", "0,0,0,0" }, new[] { Cost("GetCraftingSkillColor", controller, 3, 3, 3), Cost("GetCraftingSkillColor", controller, 3, 2, 2) });
            controller.CustomAttributes["complete_color"] = "1,2,3,4";
            // A complete_color custom attribute on the controller replaces the default green.
            Assert.Equal("1,2,3,4", Cost("GetCraftingSkillColor", controller, 3, 3, 3));
            // The fill is the first number divided by the second, times the scale: 1/4*2 = 0.5 and
            // 4/4*2 = 2.
            Assert.Equal(new object[] { 0.5f, 2f }, new[] { Cost("GetSkillFill", 1, 4, 2f), Cost("GetSkillFill", 4, 4, 2f) });
            // With true the helper returns the text before the colon. With false it returns the
            // text after the colon, including the leading space. Text without a colon gives an
            // empty string.
            Assert.Equal(new object[] { "HealthMax", " +10", "" }, new[] { Buff("HealthMax: +10", true), Buff("HealthMax: +10", false), Buff("no colon", false) });
        }
    }
}
