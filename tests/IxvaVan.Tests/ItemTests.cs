/*
 * Exercises the mod's item interface through the game's own UI controllers and through static
 * helpers in the mod's assembly. Every test first calls StartGame, which writes the small data set
 * below and starts the game with it, so that item names resolve. Tests then compare binding
 * strings, sprite colours, player CVars or reflected return values against fixed expected text.
 * Helpers such as Item, ModdedPistol and InfoWindow build stacks and windows from that data, and
 * the expected values trace back to it: damage 32 plus the extender's 4, a 6 by 8 crate, wood with
 * fuel value 15.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static IxvaVan.Tests.GameFolder;

namespace IxvaVan.Tests
{
    public class ItemTests
    {
        // The game's data, as its Data/Config folder holds it.
        static readonly (string File, string Text)[] gameData =
        {
            ("items.xml", @"<items>
                <item name='gunPistol'>
                    <property name='DisplayType' value='rangedGun'/><property name='Group' value='Ammo/Weapons,Ranged Weapons'/>
                    <property name='Material' value='Mmetal'/><property name='RepairTools' value='resourceRepairKit'/>
                    <property name='ShowQualityBar' value='true'/><property name='ItemType' value='Handgun'/>
                    <property name='IsFoundIn' value='Gun Safe,Trader'/><property name='EntityDamage' value='32'/>
                    <property name='DegradationMax' value='300'/><property name='stat_range' value='statRangeShort' param1='true'/>
                    <property class='Action0'><property name='Class' value='Ranged'/><property name='Magazine_items' value='ammo9mmBulletBall'/></property>
                </item>
                <item name='ammo9mmBulletBall'/>
                <item name='schematicPistol'><property name='Unlocks' value='gunPistol'/></item>
                <item name='resourceWood'><property name='Stacknumber' value='500'/><property name='FuelValue' value='15'/></item>
                <item name='resourceRepairKit'/>
                <item name='toolAnvil'/>
            </items>"),
            ("item_modifiers.xml", @"<item_modifiers>
                <item_modifier name='modGunBarrelExtender'><property name='ModQuality' value='T3'/><property name='EntityDamage' value='4'/></item_modifier>
                <item_modifier name='modGunScope'><property name='ModQuality' value='T6'/></item_modifier>
                <item_modifier name='modGunFlashlight'><property name='ModQuality' value='T7'/></item_modifier>
            </item_modifiers>"),
            ("blocks.xml", "<blocks><block name='cntWoodCrate'><property name='LootList' value='woodCrate'/></block></blocks>"),
            ("loot.xml", "<lootcontainers><lootcontainer name='woodCrate' size='6,8'/></lootcontainers>"),
            ("materials.xml", "<materials><material id='Mmetal'><property name='forge_category' value='iron'/></material></materials>"),
            ("recipes.xml", "<recipes><recipe name='gunPistol' craft_area='workbench'/><recipe name='gunPistol' craft_area='assembly'/></recipes>"),
            ("ui_display.xml", @"<ui_display_guide><item_display_info display_type='rangedGun'>
                <display_entry name='EntityDamage'/><display_entry name='DegradationMax' title_override='statDurability'/>
            </item_display_info></ui_display_guide>"),
            ("Localization.txt", "Key,english\ngunPistol,Pistol\ngunPistolDesc,A handgun.\nschematicPistolDesc,Learn the pistol.\n" +
                "ammo9mmBulletBall,9mm Ammo\nresourceRepairKit,Repair Kit\ntoolAnvil,Anvil\nstatEntityDamage,Damage\nstatDurability,Durability\n" +
                "stat_range,Range\nstatRangeShort,Short\niron,Iron\nworkbench,Workbench\nTypeNameAmmoWeapons,Weapon\n"),
        };

        /// <summary>
        /// Data is written before Start is called, so the game loads this set rather than an empty
        /// folder. The returned UI holds a fresh local player, which the lock tests read and write
        /// through CVars.
        /// </summary>
        static LocalPlayerUI StartGame()
        {
            GameFolder game = new GameFolder();
            game.WriteGameData(gameData);
            game.Start();
            return new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };
        }

        /// <summary>
        /// Builds an item value from the class id looked up by name, so it needs StartGame to have
        /// run first.
        /// </summary>
        static ItemValue Item(string name) => new ItemValue(ItemClass.GetItemClass(name).Id);

        // A pistol of quality 4 with a barrel extender in the first of two mod slots and an empty cosmetic slot.
        static ItemStack ModdedPistol()
        {
            ItemValue pistol = Item("gunPistol");
            pistol.Quality = 4;
            // The array lengths set the slot counts: two mod entries give two mod slots, so the
            // info window reports a third slot as absent.
            pistol.Modifications = new[] { Item("modGunBarrelExtender"), ItemValue.None };
            pistol.CosmeticMods = new[] { ItemValue.None };
            return new ItemStack(pistol, 1);
        }

        /// <summary>
        /// Returns only the first value of a single-name Bindings call.
        /// </summary>
        static string Binding(XUiController controller, string name) => Bindings(controller, name)[0];

        /// <summary>
        /// The attributes are written before the stack is set, so they are already in place when
        /// the window takes the stack. Later values for the same name overwrite earlier ones.
        /// </summary>
        static XUiC_ItemInfoWindow InfoWindow(LocalPlayerUI ui, ItemStack stack, params (string Name, string Value)[] attributes)
        {
            XUiC_ItemInfoWindow window = new XUiC_ItemInfoWindow { xui = ui.xui };
            foreach ((string name, string value) in attributes)
            {
                // Indexer assignment, so a repeated attribute name keeps its last value instead of
                // throwing.
                window.CustomAttributes[name] = value;
            }
            window.SetItemStack(new XUiC_ItemStack { ItemStack = stack });
            return window;
        }

        /// <summary>
        /// Finds a public static method by its name and by the runtime types of the arguments, then
        /// calls it with no instance. A null argument would throw inside the Select, because
        /// GetType is called on each argument. Ints are boxed, so they match int parameters.
        /// </summary>
        static object Call(string type, string method, params object[] args) =>
            ModManager.GetMod("IxvaVan").AllAssemblies[0].GetType(type).GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);

        /// <summary>
        /// The cast assumes the child with this id has a sprite view; any other view type throws
        /// InvalidCastException.
        /// </summary>
        static Color Sprite(XUiController controller, string id) => ((XUiV_Sprite)controller.GetChildById(id).ViewComponent).Color;

        /// <summary>
        /// Fully transparent black. The tests expect this colour wherever a tint or highlight is
        /// switched off.
        /// </summary>
        static readonly Color clear = new Color32(0, 0, 0, 0);

        [Fact]
        public void ItemSlot_ShowsBookLock_ModQuality_QualityAndDurability()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_ItemStack slot = new XUiC_ItemStack { xui = ui.xui, ItemStack = Stack("schematicPistol") };

            // A schematic shows the lock sprite until the player has a CVar named after the item
            // it unlocks.
            Assert.Equal("ui_game_sprite_Book_lock", Binding(slot, "itemunlock"));
            // Setting the gunPistol CVar to 1 counts as having learned the schematic's Unlocks
            // target.
            ui.entityPlayer.SetCVar("gunPistol", 1);
            Assert.Equal("ui_game_sprite_Book_unlock", Binding(slot, "itemunlock"));
            slot.ItemStack = Stack("modGunBarrelExtender");
            // The extender's ModQuality T3 gives tier 3. The unlock binding falls back to an empty
            // sprite for a stack that is not a schematic.
            Assert.Equal(new[] { "ui_sprite_empty", "220,210,40,255", "QualitySprite_3", "3" }, Bindings(slot, "itemunlock", "modqualitycolor", "modqualitysprite", "modqualitytext"));
            slot.ItemStack = ModdedPistol();
            // The pistol is not a mod, so its mod-quality bindings come back as clear colour,
            // empty sprite and empty text. Its own quality 4 still shows.
            Assert.Equal(new[] { "QualitySprite_4", "True", "0,0,0,0", "ui_sprite_empty", "" }, Bindings(slot, "qualitysprite", "hasdurabilitybar", "modqualitycolor", "modqualitysprite", "modqualitytext"));
        }

        /// <summary>
        /// Slots 0 and 9 take the number-row keys 1 and 0. Slot 11 only gets a label when
        /// max_toolbelt_count is 12, and it gets none by default. show_slot_number false hides the
        /// label even for slot 0.
        /// </summary>
        [Theory]
        [InlineData(0, null, null, "1")]
        [InlineData(9, null, null, "0")]
        [InlineData(11, "12", null, "SHIFT + 2")]
        [InlineData(11, null, null, "")]
        [InlineData(0, null, "false", "")]
        public void ToolbeltSlot_KeyLabel(int slotNumber, string maxToolbeltCount, string showSlotNumber, string expected)
        {
            // Only the loaded game is needed here; the returned UI is not used.
            StartGame();
            XUiC_ItemStack slot = new XUiC_ItemStack { SlotNumber = slotNumber };
            if (maxToolbeltCount != null) slot.CustomAttributes["max_toolbelt_count"] = maxToolbeltCount;
            if (showSlotNumber != null) slot.CustomAttributes["show_slot_number"] = showSlotNumber;

            Assert.Equal(expected, Binding(slot, "toolbeltkeycount"));
        }

        [Fact]
        public void BackpackLockedSlots_FollowTheComboBox_AreTinted_AndComeBackFromThePlayersCVar()
        {
            LocalPlayerUI ui = StartGame();
            // A world is assigned before the backpack opens, ahead of the first update.
            GameManager.Instance.World = new World();
            ui.windowManager.Open("backpack", false);
            ui.xui.Update(0.1f);
            XUiController backpack = ui.xui.FindWindowGroupByName("backpack");
            XUiC_ItemStack[] slots = new[] { "slot0", "slot1", "slot2", "slot3" }.Select(id => (XUiC_ItemStack)backpack.GetChildById(id)).ToArray();

            // Two forward presses raise the locked-slot count from 0 to 2, which the next update
            // writes to the player's CVar.
            backpack.GetChildByType<XUiC_ComboBoxInt>().ForwardPressed();
            backpack.GetChildByType<XUiC_ComboBoxInt>().ForwardPressed();
            ui.xui.Update(0.1f);

            Assert.Equal(2f, ui.entityPlayer.GetCVar("$varXCoreLockedSlots"));
            Assert.Equal(new[] { true, true, false, false }, slots.Select(s => s.UserLockedSlot));
            Color red = new Color32(255, 0, 0, 255);
            // Locked slots get a red lock sprite and unlocked ones stay clear, matching the first
            // two slots that UserLockedSlot marks.
            Assert.Equal(new[] { red, red, clear, clear }, slots.Select(s => Sprite(s, "lockSpriteOne")));

            // A second UI sharing the same player stands in for a new session. Its combo box reads
            // 2 back from the CVar rather than from the first UI.
            LocalPlayerUI nextGame = new LocalPlayerUI { entityPlayer = ui.entityPlayer };
            nextGame.windowManager.Open("backpack", false);
            nextGame.xui.Update(0.1f);
            Assert.Equal(2, nextGame.xui.FindWindowGroupByName("backpack").GetChildByType<XUiC_ComboBoxInt>().Value);
        }

        /// <summary>
        /// The same colour rules hold for assembly part and cosmetic slots and for the vehicle and
        /// drone part slots.
        /// </summary>
        [Theory]
        [InlineData("assemble", "part0")]
        [InlineData("assemble", "cosmetic0")]
        [InlineData("vehicle", "part0")]
        [InlineData("drone", "part0")]
        public void PartSlot_HoverAndSelectedColours(string group, string id)
        {
            LocalPlayerUI ui = StartGame();
            ui.windowManager.Open(group, false);
            XUiC_SelectableEntry slot = (XUiC_SelectableEntry)ui.xui.FindWindowGroupByName(group).GetChildById(id);

            slot.OnHovered(true);
            // Hovering without selection shows the grey hover colour.
            Assert.Equal((Color)new Color32(128, 128, 128, 255), Sprite(slot, "hoverSpriteOne"));
            slot.Selected = true;
            slot.OnHovered(false);
            // A selected slot keeps a highlight after the hover ends, in a different colour from
            // plain hover.
            Assert.Equal((Color)new Color32(140, 131, 100, 255), Sprite(slot, "hoverSpriteOne"));
            slot.Selected = false;
            // With neither hover nor selection the highlight becomes fully transparent.
            Assert.Equal(clear, Sprite(slot, "hoverSpriteOne"));
            // The hover_sprite_color attribute replaces the default hover colour.
            slot.CustomAttributes["hover_sprite_color"] = "10,20,30,255";
            slot.OnHovered(true);
            Assert.Equal((Color)new Color32(10, 20, 30, 255), Sprite(slot, "hoverSpriteOne"));
        }

        [Fact]
        public void PartSlot_ModQualityOfItsPart()
        {
            StartGame();
            XUiC_ItemPartStack slot = new XUiC_ItemPartStack { ItemStack = Stack("modGunScope") };
            string[] names = { "modqualitycolor", "modqualitysprite", "modqualitytext" };

            // T6 is the highest tier that still counts, so the scope shows tier 6 with its own
            // colour.
            Assert.Equal(new[] { "150,60,200,255", "QualitySprite_6", "6" }, Bindings(slot, names));
            // An empty stack clears all three mod-quality bindings.
            slot.ItemStack = ItemStack.Empty;
            Assert.Equal(new[] { "0,0,0,0", "ui_sprite_empty", "" }, Bindings(slot, names));
        }

        [Fact]
        public void RequiredToolSlot_TooltipAndColour_ForNoRequirement_EmptyAndFilled()
        {
            LocalPlayerUI ui = StartGame();
            ui.windowManager.Open("workstation", false);
            XUiC_RequiredItemStack slot = (XUiC_RequiredItemStack)ui.xui.FindWindowGroupByName("workstation").GetChildById("tool0");
            // Each read first runs an update, because the tooltip and background colour are read
            // from view values that the update refreshes.
            string[] Shown()
            {
                ui.xui.Update(0.1f);
                return new[] { slot.ViewComponent.Values["tooltip"], slot.GetChildById("background").ViewComponent.Values["color"] };
            }

            // With no required class the slot shows no tooltip and a transparent background.
            Assert.Equal(new[] { "", "0,0,0,0" }, Shown());
            slot.RequiredItemClass = ItemClass.GetItemClass("toolAnvil");
            // Once a tool is required but missing, the tooltip asks for it by its localized name
            // and the background turns red.
            Assert.Equal(new[] { "Add Anvil", "255,0,0,150" }, Shown());
            slot.ItemStack = Stack("toolAnvil");
            // A filled slot shows just the tool name and a green background.
            Assert.Equal(new[] { "Anvil", "0,255,0,150" }, Shown());
        }

        [Fact]
        public void ItemInfo_DescriptionAndTooltip_AddWhatTheBookUnlocks()
        {
            LocalPlayerUI ui = StartGame();

            // A schematic's description is its own Desc text, a blank line, then the Desc text of
            // the item it unlocks. The tooltip puts coloured Tip and Description labels before the
            // same text.
            Assert.Equal(new[] { "Learn the pistol.\n\nA handgun.", "[18FF9B]Tip[-]\n[00DEFF]Description[-]: Learn the pistol.\n\nA handgun.", "true" },
                Bindings(InfoWindow(ui, Stack("schematicPistol")), "newitemdescription", "tooltipitemdescription", "newshowonlydescription"));
            // The pistol has stats as well as a description, so it is not shown as description
            // only.
            Assert.Equal(new[] { "A handgun.", "false", "true" }, Bindings(InfoWindow(ui, ModdedPistol()), "newitemdescription", "newshowonlydescription", "newshowstatanddescription"));
        }

        [Fact]
        public void ItemInfo_StatRows_WithTitlesIconsCompareColours_AndTheModsStatProperties()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_ItemInfoWindow window = InfoWindow(ui, ModdedPistol());
            // Comparing against a plain pistol: 32 base plus 4 from the barrel extender gives 36.
            // The gain of 4 is coloured green.
            window.CompareStack = Stack("gunPistol");

            // Titles come from stat-prefixed localization keys or from title_override, and only
            // the overridden row gets an icon. Two display entries mean there is no third stat
            // row.
            Assert.Equal(new[] { "[DECEA3]36 [DECEA3]([00FF00]+4[DECEA3])", "[DECEA3]300", "Damage", "Durability", "", "stat_icon_statDurability", "true", "false" },
                Bindings(window, "itemstat1", "itemstat2", "itemstattitle1", "itemstattitle2", "itemstaticon1", "itemstaticon2", "hasitemstat2", "hasitemstat3"));
            // The extra stat row comes from the stat_range property: its key and its value
            // statRangeShort are both localized, and the key itself is the icon.
            Assert.Equal(new[] { "Range", "Short", "stat_range", "true", "false" }, Bindings(window, "xstattitle-1", "xstatvalue-1", "xstaticon-1", "hasxstat-1", "hasxstat-2"));
            window.CompareStack = ItemStack.Empty;
            window.EquippedStack = Stack("gunPistol");
            // Setting the equipped stack instead flips the sign: the plain pistol sits 4 below the
            // modded one, shown as red -4.
            Assert.Equal("[DECEA3]36 [DECEA3]([FF0000]-4[DECEA3])", Binding(window, "itemstat1"));
        }

        [Fact]
        public void ItemInfo_ModAndCosmeticSlots()
        {
            LocalPlayerUI ui = StartGame();

            // Two mod entries and one cosmetic entry give mod slots 1 and 2 and a cosmetic slot.
            // With no has_mod_pos attribute the position defaults to 0,0.
            Assert.Equal(new[] { "menu_empty", "ui_game_symbol_modded", "", "True", "True", "False", "ui_game_symbol_paint_bucket", "False", "True", "True", "0,0" },
                Bindings(InfoWindow(ui, ModdedPistol()), "modslot1", "modslot2", "modslot3", "hasmodslot1", "hasmodslot2", "hasmodslot3",
                    "modcosmeticslot", "hasmodcosmeticslot", "hasmodcosmeticslotview", "hasmods", "hasmodpos"));
            // The has_mod_pos attribute replaces that default.
            Assert.Equal("0,-40", Binding(InfoWindow(ui, ModdedPistol(), ("has_mod_pos", "0,-40")), "hasmodpos"));
        }

        [Fact]
        public void ItemInfo_MaterialRepairAmmoTypesAndGroups_WithTheirFlags_CutAtStatMaxChar()
        {
            LocalPlayerUI ui = StartGame();

            // stat_max_char 6 keeps six characters and appends an ellipsis: Repair Kit becomes
            // Repair..., 9mm Ammo becomes 9mm Am... and Handgun becomes Handgu.... Iron and Weapon
            // fit in six and stay whole. The tooltip variant keeps the full name.
            Assert.Equal(new[] { "Material: Iron", "Iron", "True", "Repair with: Repair Kit", "Repair...", "Repair Kit", "True", "Ammo: 9mm Ammo", "9mm Am...", "True",
                    "Type: Weapon", "Weapon", "True", "Item type: Handgun", "Handgu...", "True", "Groups: Ammo/Weapons, Ranged Weapons", "group_icon_AmmoWeapons" },
                Bindings(InfoWindow(ui, ModdedPistol(), ("stat_max_char", "6")), "materialName", "onlymaterial", "hasmaterialName", "repairName", "onlyrepair",
                    "tooltiponlyrepair", "hasrepairName", "ammoName", "onlyammo", "hasammoName", "typeName", "onlyGroupTypeName", "hasgroupTypeName",
                    "itemTypeName", "onlyType", "hasitemTypeName", "groupsName", "groupsIcon"));
            // The schematic has no material, repair tool, ammo or groups, so those texts are empty
            // and their flags False, and the group icon takes another sprite.
            Assert.Equal(new[] { "", "", "False", "", "False", "False", "", "ui_game_symbol_campfire" },
                Bindings(InfoWindow(ui, Stack("schematicPistol")), "materialName", "onlymaterial", "hasmaterialName", "repairName", "hasammoName",
                    "hasgroupTypeName", "groupsName", "groupsIcon"));
        }

        [Fact]
        public void ItemInfo_ContainerSizeFuelCraftingAreaAndFoundIn()
        {
            LocalPlayerUI ui = StartGame();

            // The loot container size 6,8 gives 6 × 8 = 48 slots. The value is found through the
            // block's LootList.
            Assert.Equal(new[] { "Slots: 48", "48", "True" }, Bindings(InfoWindow(ui, Stack("cntWoodCrate")), "containerSizeName", "onlycontainersize", "hascontainerSizeName"));
            // Burn time is fuel value times count: 15 × 10 = 150 seconds, shown as 02:30. Wood is
            // not a block, so it has no container size.
            Assert.Equal(new[] { "Burn time: 02:30 min", "02:30 min", "True", "False" }, Bindings(InfoWindow(ui, Stack("resourceWood", 10)), "fuelValueName", "onlyfuelValue", "hasfuelValueName", "hascontainerSizeName"));
            // With two recipes, only the first crafting area appears in the full text. IsFoundIn
            // entries are joined with a comma and a space.
            Assert.Equal(new[] { "Crafting area: Workbench", "Workbench", "True", "Found in: Gun Safe, Trader", "False" },
                Bindings(InfoWindow(ui, ModdedPistol()), "craftingAreaName", "onlycraftingArea", "hascraftingAreaName", "isFoundIn", "hasfuelValueName"));
        }

        [Fact]
        public void ItemInfo_CountQualityModQualityAndBookLock()
        {
            LocalPlayerUI ui = StartGame();

            // A stack of 10 shows its count and, with no quality, no quality sprite.
            Assert.Equal(new[] { "10", "", "false" }, Bindings(InfoWindow(ui, Stack("resourceWood", 10)), "itemcount", "qualitysprite", "hasqualitysprite"));
            // The single pistol shows no count but does show its quality-4 sprite.
            Assert.Equal(new[] { "", "QualitySprite_4", "true" }, Bindings(InfoWindow(ui, ModdedPistol()), "itemcount", "qualitysprite", "hasqualitysprite"));
            Assert.Equal(new[] { "QualitySprite_3", "3", "220,210,40,255", "true" },
                Bindings(InfoWindow(ui, Stack("modGunBarrelExtender")), "modqualitysprite", "modqualitytext", "modqualitycolor", "hasqualitysprite"));
            XUiC_ItemInfoWindow book = InfoWindow(ui, Stack("schematicPistol"));
            // The lock and unlock flags are opposites and flip once the unlocked item's CVar is
            // set.
            Assert.Equal(new[] { "true", "false" }, Bindings(book, "itemlock", "itemunlock"));
            ui.entityPlayer.SetCVar("gunPistol", 1);
            Assert.Equal(new[] { "false", "true" }, Bindings(book, "itemlock", "itemunlock"));
        }

        [Fact]
        public void ItemInfo_Heights_FollowTheStatRowsAndTheLayoutAttributes()
        {
            LocalPlayerUI ui = StartGame();

            // Without layout attributes the defaults apply. The text height is 10 less than the
            // description height, which holds with the attributes too.
            Assert.Equal(new[] { "328", "318", "0" }, Bindings(InfoWindow(ui, ModdedPistol()), "descriptionheight", "descriptiontextheight", "hasmodheight"));
            // These attributes shrink the description to 250 and give the mod area a height of
            // 380.
            Assert.Equal(new[] { "250", "240", "380" }, Bindings(InfoWindow(ui, ModdedPistol(), ("stat_repair", "true"), ("more_stats", "true"), ("reduced_desc_height", "6"),
                ("background_height", "500"), ("hasmod_background_height", "120")), "descriptionheight", "descriptiontextheight", "hasmodheight"));
        }

        [Fact]
        public void AssembleWindow_StatRowsLayoutFlagsAndShortTexts()
        {
            LocalPlayerUI ui = StartGame();
            XUiC_AssembleWindow window = new XUiC_AssembleWindow { xui = ui.xui };
            window.CustomAttributes["stat_max_char"] = "6";
            window.CustomAttributes["stat_repair"] = "true";
            // The attributes are set before the stack, as in InfoWindow.
            window.ItemStack = ModdedPistol();

            // Unlike the info window with a compare stack, the assembly window shows the base 32
            // with the extender's +4 as a difference.
            Assert.Equal(new[] { "[DECEA3]32 [DECEA3]([00FF00]+4[DECEA3])", "Durability", "true", "false", "508", "-504", "0,-108" },
                Bindings(window, "itemstat1", "itemstattitle2", "hasitemstat2", "hasitemstat3", "backgroundheight", "cornerpos", "hasstatspos"));
            Assert.Equal(new[] { "True", "True", "True", "True", "True", "True" },
                Bindings(window, "hasmaterialName", "hasrepairName", "hascraftingAreaName", "hasammoName", "hasgroupTypeName", "hasitemTypeName"));
            // Short texts are cut at six characters, while tooltips keep full names. The
            // crafting-area tooltip lists both recipes' areas; assembly has no localization key
            // and stays as written.
            Assert.Equal(new[] { "Iron", "Iron", "Repair...", "Repair Kit", "Workbe...", "Workbench, assembly", "9mm Am...", "9mm Ammo", "Weapon", "Weapon", "Handgu...", "Handgun" },
                Bindings(window, "onlymaterial", "tooltiponlymaterial", "onlyrepair", "tooltiponlyrepair", "onlycraftingArea", "tooltiponlycraftingArea",
                    "onlyammo", "tooltiponlyammo", "onlyGroupTypeName", "tooltiponlyGroupTypeName", "onlyType", "tooltiponlyType"));
            // Clearing the stack empties the stat rows, the background height and the info flags.
            window.ItemStack = ItemStack.Empty;
            Assert.Equal(new[] { "", "false", "", "false" }, Bindings(window, "itemstat1", "hasitemstat1", "backgroundheight", "hasmaterialName"));
        }

        /// <summary>
        /// Tiers T3 and T6 are read as 3 and 6. T7 is above six and counts as 0, as does an item
        /// with no ModQuality. Tier 0 comes with a transparent colour.
        /// </summary>
        [Theory]
        [InlineData("modGunBarrelExtender", 3, "220,210,40,255")]
        [InlineData("modGunScope", 6, "150,60,200,255")]
        [InlineData("modGunFlashlight", 0, "0,0,0,0")]
        [InlineData("gunPistol", 0, "0,0,0,0")]
        public void ModQuality_IsTheTierOfItsTnProperty_UpToSix(string item, int tier, string colour)
        {
            StartGame();

            Assert.Equal(tier, Call("IxvaVan.YourEndGlobalSettings", "ModQualityValue", ItemClass.GetItemClass(item)));
            Assert.Equal(colour, Call("IxvaVan.YourEndGlobalSettings", "ModQualityProperties", ItemClass.GetItemClass(item)));
        }

        [Fact]
        public void TextRules_TrackerCount_ArrayToString_LimitCharacter()
        {
            StartGame();
            XUiController controller = new XUiController();
            string Tracker(int have) => (string)Call("IxvaVan.YourEndGlobalSettings", "GetTrackerCount", controller, have, 4, 2);
            string Limit(string text) => (string)Call("IxvaVan.YE_TextForDescriptions", "LimitCharacter", controller, text);

            // With arguments 4 and 2, a count of 25 gives "3" and a count of 7 gives nothing.
            Assert.Equal(new[] { "3", "" }, new[] { Tracker(25), Tracker(7) });
            // Entries are joined with a trailing newline each. Past the limit of 2 the rest is
            // replaced by the marker.
            Assert.Equal("a\nb\n[more]", Call("IxvaVan.YourEndGlobalSettings", "GetArrayToString", new[] { "a", "b", "c" }, 2, "[more]"));
            // A single entry under the limit still ends with a newline and gets no marker.
            Assert.Equal("a\n", Call("IxvaVan.YourEndGlobalSettings", "GetArrayToString", new[] { "a" }, 2, "[more]"));
            // Without stat_max_char, text comes back unchanged, including empty text.
            Assert.Equal(new[] { "Repair Kit", "" }, new[] { Limit("Repair Kit"), Limit("") });
            controller.CustomAttributes["reach_for_value"] = "2";
            controller.CustomAttributes["stat_max_char"] = "6";
            // With reach_for_value set, the tracker shows pluses instead of a number.
            // stat_max_char 6 cuts Repair Kit to Repair....
            Assert.Equal(new[] { "++", "Repair..." }, new[] { Tracker(25), Limit("Repair Kit") });
        }

        [Fact]
        public void PropertyRules_ContainerSizeOnlyForBlocks_StatRangeReachesItsMaximumAtTopQuality()
        {
            StartGame();
            DynamicProperties properties = new DynamicProperties();
            properties.Values["stat_damage"] = "10,60";
            // The stat_damage value holds a range from 10 to 60, read at the given quality.
            float Stat(int quality) => (float)Call("IxvaVan.YE_DynamicProperties", "PropertiesItemStatsExtended", new XUiController(), properties, "stat_damage", quality);

            // A plain item, not a block with a loot list, yields no container size.
            Assert.Equal("", Call("IxvaVan.YourEndGlobalSettings", "ShowContainerSize", ItemClass.GetItemClass("gunPistol")));
            // Quality 1 gives the low end and quality 6 the high end. Quality 2 gives 20, one step
            // of 10 along a straight line from 10 to 60.
            Assert.Equal(new[] { 10f, 20f, 60f }, new[] { Stat(1), Stat(2), Stat(6) });
        }

        /// <summary>
        /// A negative difference is coloured red, and a value with no difference only gets the base
        /// colour. stat_increase_color sets the colour of a gain. default_stat_value_color true
        /// leaves the text untouched.
        /// </summary>
        [Theory]
        [InlineData("30 (-2)", null, null, "[DECEA3]30 [DECEA3]([FF0000]-2[DECEA3])")]
        [InlineData("30", null, null, "[DECEA3]30")]
        [InlineData("1 (+1)", "stat_increase_color", "0,0,255", "[DECEA3]1 [DECEA3]([0000FF]+1[DECEA3])")]
        [InlineData("30 (-2)", "default_stat_value_color", "true", "30 (-2)")]
        public void StatColor_ColoursTheDifference(string stat, string attribute, string value, string expected)
        {
            StartGame();
            XUiController controller = new XUiController();
            // The attribute is only written when a case supplies one, so the other cases run on
            // the defaults.
            if (attribute != null) controller.CustomAttributes[attribute] = value;

            Assert.Equal(expected, Call("IxvaVan.YE_Method_ReplaceStatColor", "StatColor", controller, stat));
        }
    }
}
