/*
 * Drives the mod's crafting screens through the game's own UI in a fresh game folder and checks
 * what their controllers show: recipe rows, ingredient rows, the crafting info window, the recipe
 * tracker and category tabs. Each test calls Open, which writes the shared gameData (one pistol
 * recipe needing 5 forged iron and 2 wood), starts the game, readies a player and opens a window
 * group with one UI update. Tests then press rows, change counts, slots or cvars, and call
 * xui.Update wherever a view must refresh before it is read through Bindings, Sprite or a view's
 * Values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static IxvaVan.Tests.GameFolder;

namespace IxvaVan.Tests
{
    /// <summary>
    /// Game state belongs to the process and GameFolder turns off parallel runs, so each test
    /// builds its own folder, world, player and UI rather than leaning on an earlier test.
    /// </summary>
    public class CraftingTests
    {
        // The game's data, as its Data/Config folder holds it.
        static readonly (string File, string Text)[] gameData =
        {
            ("items.xml", @"<items>
                <item name='gunPistol'>
                    <property name='ShowQualityBar' value='true'/><property name='UnlockedBy' value='perkGunslinger'/>
                    <property name='CraftingSkill' value='craftingHandguns'/><property name='DisplayType' value='rangedGun'/>
                    <property name='EntityDamage' value='32'/><property name='RepairTools' value='resourceRepairKit'/>
                </item>
                <item name='resourceForgedIron'><property name='Material' value='Miron'/></item>
                <item name='resourceWood'><property name='Material' value='Mwood'/></item>
                <item name='resourceRepairKit'/>
                <item name='toolAnvil'/>
            </items>"),
            ("blocks.xml", "<blocks><block name='workbench'><property name='WorkstationIcon' value='ui_game_symbol_workbench'/></block></blocks>"),
            ("materials.xml", "<materials><material id='Miron'><property name='forge_category' value='iron'/></material><material id='Mwood'><property name='forge_category' value='wood'/></material></materials>"),
            ("recipes.xml", @"<recipes><recipe name='gunPistol' craft_area='workbench' craft_tool='toolAnvil'>
                <ingredient name='resourceForgedIron' count='5'/><ingredient name='resourceWood' count='2'/></recipe></recipes>"),
            ("ui_display.xml", "<ui_display_guide><item_display_info display_type='rangedGun'><display_entry name='EntityDamage'/></item_display_info></ui_display_guide>"),
            ("Localization.txt", "Key,english\ngunPistol,Pistol\ngunPistolDesc,A handgun.\nresourceForgedIron,Forged Iron\nresourceWood,Wood\nworkbench,Workbench\n" +
                "resourceRepairKit,Repair Kit\ntoolAnvil,Anvil\nstatEntityDamage,Damage\n"),
        };

        /// <summary>
        /// Data is written before Start because Start loads the mods and reads the data. The
        /// optional blocks text goes to the mod's own Config/blocks.xml, so the mod reads it while
        /// loading. The bag is filled before the window opens so the first update already sees the
        /// resources.
        /// </summary>
        static LocalPlayerUI Open(string group, string blocks = null)
        {
            GameFolder game = new GameFolder();
            game.WriteGameData(gameData);
            if (blocks != null)
            {
                game.Write("Mods/IxvaVan/Config/blocks.xml", blocks);
            }
            game.Start();
            GameManager.Instance.World = new World();
            EntityPlayerLocal player = new EntityPlayerLocal();
            // perkGunslinger is the pistol's UnlockedBy value in items.xml, so a cvar of 1 makes
            // the recipe learned; tests set it to 0 to see the locked look.
            player.SetCVar("perkGunslinger", 1);
            // craftingHandguns is the pistol's CraftingSkill; at level 2 the rows expect quality 2
            // (QualitySprite_2).
            player.Progression.ProgressionValues["craftingHandguns"] = new ProgressionValue { Level = 2 };
            // 10 iron and 4 wood cover exactly two crafts of 5 iron and 2 wood, so a count of 3
            // runs short on iron: 3 × 5 = 15 needed against 10 held.
            player.bag.SetItem(0, new ItemStack(ItemClass.GetItem("resourceForgedIron"), 10));
            player.bag.SetItem(1, new ItemStack(ItemClass.GetItem("resourceWood"), 4));
            LocalPlayerUI ui = new LocalPlayerUI { entityPlayer = player };
            ui.windowManager.Open(group, true);
            ui.xui.Update(0.1f);
            return ui;
        }

        /// <summary>
        /// Finds a child by id anywhere under the named window group.
        /// </summary>
        static XUiController Child(LocalPlayerUI ui, string group, string id) => ui.xui.FindWindowGroupByName(group).GetChildById(id);

        /// <summary>
        /// Reads the tint of a sprite child; the tests use it for the hover sprite of rows and
        /// tabs.
        /// </summary>
        static Color Sprite(XUiController controller, string id) => ((XUiV_Sprite)controller.GetChildById(id).ViewComponent).Color;

        /// <summary>
        /// Fully transparent black, the hover colour expected on a row that holds no recipe.
        /// </summary>
        static readonly Color clear = new Color32(0, 0, 0, 0);

        [Fact]
        public void RecipeRows_TooltipAreaEnoughAndColours_TheModsRowHoverAndSelection()
        {
            // recipes.xml defines one recipe, so recipe0 holds the pistol and recipe1 stays empty.
            LocalPlayerUI ui = Open("crafting");
            XUiC_RecipeEntry row = (XUiC_RecipeEntry)Child(ui, "crafting", "recipe0");
            XUiC_RecipeEntry empty = (XUiC_RecipeEntry)Child(ui, "crafting", "recipe1");
            // These attributes turn on the row's optional tooltip parts; the expected tooltip
            // holds the name, the crafting area and the quality line.
            foreach (string attribute in new[] { "tooltip_area_name", "tooltip_have_name", "tooltip_unlearned_name" })
            {
                row.CustomAttributes[attribute] = "true";
            }

            Assert.Equal(new[] { "Pistol\nCrafted at: Workbench\nYou have the resources for quality 2", "Area: Workbench", "True", "False", "196,255,11,120", "255,28,17,70", "QualitySprite_2" },
                Bindings(row, "tooltip", "areaname", "enough", "notenough", "enoughcolor", "notenoughcolor", "qualitysprite"));
            // A row with no recipe still answers every binding: an empty tooltip, enough false,
            // notenough true and a clear colour.
            Assert.Equal(new[] { "", "false", "true", "0,0,0,0" }, Bindings(empty, "tooltip", "enough", "notenough", "enoughcolor"));
            // Unlearning the recipe adds a Not learned line and turns enough False, though the bag
            // is unchanged.
            ui.entityPlayer.SetCVar("perkGunslinger", 0);
            Assert.Equal(new[] { "Pistol\nCrafted at: Workbench\nYou have the resources for quality 2\nNot learned", "False" }, Bindings(row, "tooltip", "enough"));

            // Hover is grey; once Pressed has selected the row, leaving hover shows the selected
            // beige rather than the plain look.
            row.OnHovered(true);
            Assert.Equal((Color)new Color32(128, 128, 128, 255), Sprite(row, "hoverSpriteOne"));
            row.Pressed();
            row.OnHovered(false);
            Assert.Equal((Color)new Color32(140, 131, 100, 255), Sprite(row, "hoverSpriteOne"));
            empty.OnHovered(true);
            Assert.Equal(clear, Sprite(empty, "hoverSpriteOne"));
        }

        [Fact]
        public void IngredientRows_NeedAndHave_FollowTheCraftCount_TheForgesWeight_AndHideALockedRecipe()
        {
            LocalPlayerUI ui = Open("crafting");
            // Pressing the pistol row selects it, and the next update fills the ingredient rows;
            // ingredient0 is forged iron, the first ingredient in recipes.xml.
            Child(ui, "crafting", "recipe0").Pressed();
            ui.xui.Update(0.1f);
            XUiController iron = Child(ui, "crafting", "ingredient0");
            // Each "child.attribute" pair names a child view and the value to read from it.
            string[] Shown() => new[] { "name.text", "icon.sprite", "count.text", "count.color" }.Select(v => iron.GetChildById(v.Split('.')[0]).ViewComponent.Values[v.Split('.')[1]]).ToArray();

            // One craft needs 5 of the 10 iron held, so the count shows in the enough colour.
            Assert.Equal(new[] { "Forged Iron", "resourceForgedIron", "\nNeed 5, have 10", "54,255,0,255" }, Shown());
            ((XUiC_RecipeCraftCount)Child(ui, "crafting", "craftCount")).Count = 3;
            ui.xui.Update(0.1f);
            // At count 3 the need is 15 against 10 held, so the count text takes the short colour
            // and the check sprite becomes an x.
            Assert.Equal(new[] { "Forged Iron", "resourceForgedIron", "\nNeed 15, have 10", "255,28,17,255" }, Shown());
            Assert.Equal(new[] { "15", "10", "ui_game_symbol_x", "255,0,0,255" }, Bindings(iron, "isneedcount", "ishavecount", "onlyspritecheck", "onlyspritecheckcolor"));
            ui.entityPlayer.SetCVar("perkGunslinger", 0);
            ui.xui.Update(0.1f);
            // With the recipe unlearned the ingredient is hidden: no name, the unknown icon,
            // Unknown as count text and a clear colour.
            Assert.Equal(new[] { "", "ui_game_symbol_ingredient_unknown", "Unknown", "0,0,0,0" }, Shown());

            LocalPlayerUI forge = Open("forge");
            Child(forge, "forge", "recipe0").Pressed();
            forge.xui.Update(0.1f);
            XUiController forgeIron = Child(forge, "forge", "ingredient0");
            // In the forge the have count comes from the material slot, not the bag: 0 despite 10
            // bag iron, then 40 once material0 holds 40.
            Assert.Equal(new[] { "0", "ui_game_symbol_x" }, Bindings(forgeIron, "ishavecount", "onlyspritecheck"));
            ((XUiC_ItemStack)Child(forge, "forge", "material0")).ItemStack = new ItemStack(ItemClass.GetItem("resourceForgedIron"), 40);
            Assert.Equal(new[] { "40", "ui_game_symbol_check", "54,255,0,255" }, Bindings(forgeIron, "ishavecount", "onlyspritecheck", "ctenoughtextcolor"));
        }

        [Theory]
        [InlineData(null, XUiC_CraftingInfoWindow.TabTypes.Description, 3)]
        [InlineData("false", XUiC_CraftingInfoWindow.TabTypes.Description, 3)]
        [InlineData("true", XUiC_CraftingInfoWindow.TabTypes.Ingredients, 1)]
        public void CraftingInfo_SetRecipe_TakesTheModsPathOnlyWithRecipeUnlockedBy(string recipeUnlockedBy, XUiC_CraftingInfoWindow.TabTypes tab, int count)
        {
            // GALMEVOConfigBlock is written only when the case gives a value. With none or false,
            // selecting the recipe keeps the Description tab and the count of 3; with true it
            // switches to Ingredients and the count resets to 1.
            LocalPlayerUI ui = Open("crafting", recipeUnlockedBy == null ? null :
                $"<blocks><block name='GALMEVOConfigBlock'><property name='RecipeUnlockedBy' value='{recipeUnlockedBy}'/></block></blocks>");
            ((XUiC_RecipeCraftCount)Child(ui, "crafting", "craftCount")).Count = 3;

            Child(ui, "crafting", "recipe0").Pressed();
            ui.xui.Update(0.1f);

            XUiC_CraftingInfoWindow window = ui.xui.FindWindowGroupByName("crafting").GetChildByType<XUiC_CraftingInfoWindow>();
            Assert.Equal((tab, count), (window.TabType, window.recipeCraftCount.Count));
            // The description view shows the pistol's gunPistolDesc text in every case.
            Assert.Equal("A handgun.", Child(ui, "crafting", "description").ViewComponent.Values["text"]);
        }

        [Fact]
        public void CraftingInfo_BindingsByPurpose()
        {
            LocalPlayerUI ui = Open("forge");
            Child(ui, "forge", "recipe0").Pressed();
            ui.xui.Update(0.1f);
            XUiC_CraftingInfoWindow window = ui.xui.FindWindowGroupByName("forge").GetChildByType<XUiC_CraftingInfoWindow>();

            // craft_tool gives the tool lines, craft_area the area name and its WorkstationIcon,
            // EntityDamage 32 the first stat listed by ui_display.xml, and RepairTools the repair
            // kit name. The tool check is an x while tool0 is empty.
            Assert.Equal(new[] { "A handgun.", "Tool: Anvil", "Requires Anvil", "True", "ui_game_symbol_x", "255,0,0,255", "Crafting area: Workbench", "ui_game_symbol_workbench",
                    "QualitySprite_2", "[DECEA3]32", "true", "Repair Kit" },
                Bindings(window, "newitemdescription", "toolRequiredName", "toolRequiredNameMain", "hasRequiredtoolvisible", "toolRequiredCheck", "toolRequiredCheckColor",
                    "craftingAreaName", "craftingAreaIcon", "qualitysprite", "itemstat1", "hasitemstat1", "onlyrepair"));
            ((XUiC_ItemStack)Child(ui, "forge", "tool0")).ItemStack = new ItemStack(ItemClass.GetItem("toolAnvil"), 1);
            // With an anvil in tool0 the check turns into a tick with its own colour.
            Assert.Equal(new[] { "ui_game_symbol_check", "0,255,145,255" }, Bindings(window, "toolRequiredCheck", "toolRequiredCheckColor"));
            window.CustomAttributes["stat_repair"] = "true";
            window.CustomAttributes["stat_tool"] = "true";
            // With both stat attributes on, the learned layout gives height 225 at offset 0,0;
            // unlearned gives 197 at 0,-28, so it is 28 shorter and shifted by 28.
            Assert.Equal(new[] { "225", "0,0" }, Bindings(window, "descriptionheight", "showunlockedpos"));
            ui.entityPlayer.SetCVar("perkGunslinger", 0);
            Assert.Equal(new[] { "197", "0,-28" }, Bindings(window, "descriptionheight", "showunlockedpos"));
        }

        [Fact]
        public void RecipeTracker_WindowAndIngredientRows_CanCraftCount()
        {
            LocalPlayerUI ui = Open("recipeTracker");
            XUiC_RecipeTrackerWindow tracker = ui.xui.FindWindowGroupByName("recipeTracker").GetChildByType<XUiC_RecipeTrackerWindow>();
            // The tracker is set directly: a count of 2, the only recipe and craftingTier 3, which
            // shows as QualitySprite_3 instead of the player's level 2.
            tracker.Count = 2;
            tracker.CurrentRecipe = XUiM_Recipes.GetRecipes()[0];
            tracker.CurrentRecipe.craftingTier = 3;
            ui.xui.Update(0.1f);
            XUiController iron = Child(ui, "recipeTracker", "ingredient0");
            // Reads the text of a tracker ingredient row's name, count and canCraft views.
            string[] Row(XUiController row) => new[] { "name", "count", "canCraft" }.Select(id => row.GetChildById(id).ViewComponent.Values["text"]).ToArray();

            Assert.Equal(new[] { "2", "Pistol", "Crafted at: Workbench", "220,210,40,255", "QualitySprite_3", "145,-48" },
                Bindings(tracker, "onlyitemcount", "onlyrecipename", "craftingAreaName", "durabilitycolor", "qualitysprite", "hasqualitypos"));
            // Two crafts need 10 iron and 4 wood, exactly what the bag holds, so each row's two
            // counts are equal.
            Assert.Equal(new[] { "Forged Iron", "10/10", "1" }, Row(iron));
            Assert.Equal(new[] { "Wood", "4/4", "1" }, Row(Child(ui, "recipeTracker", "ingredient1")));
            Assert.Equal(new[] { "ui_game_symbol_check", "1", "\nCan craft 1" }, Bindings(iron, "onlyspritecheck", "onlyrecipecount", "onlyhovercount"));
            // Setting reach_for_value to 1 turns the recipe count into the ++ text.
            iron.CustomAttributes["reach_for_value"] = "1";
            Assert.Equal("++", Bindings(iron, "onlyrecipecount")[0]);
            // Three crafts need 15 iron against the 10 held, so the check becomes an x and the
            // recipe count empty.
            tracker.Count = 3;
            ui.xui.Update(0.1f);
            Assert.Equal(new[] { "ui_game_symbol_x", "" }, Bindings(iron, "onlyspritecheck", "onlyrecipecount"));
            ui.entityPlayer.SetCVar("perkGunslinger", 0);
            ui.xui.Update(0.1f);
            // Unlearning blanks the row texts and shows the unknown ingredient icon.
            Assert.Equal(new[] { "", "", "" }, Row(iron));
            Assert.Equal("ui_game_symbol_ingredient_unknown", iron.GetChildById("icon").ViewComponent.Values["sprite"]);
        }

        [Fact]
        public void CategoryTabs_HoverAndSelectedLook_HiddenWithoutAName_TheNamedTabsLabel()
        {
            LocalPlayerUI ui = Open("crafting");
            XUiC_CategoryEntry tab = (XUiC_CategoryEntry)Child(ui, "crafting", "tab0");
            XUiC_CategoryEntry named = (XUiC_CategoryEntry)Child(ui, "crafting", "tab1");
            // tab0 gets no name and tab1 gets Tools: categoryRect stays hidden while
            // categoryWithName and its label show. Naming tab0 shows categoryRect again.
            tab.CategoryDisplayName = "";
            named.CategoryDisplayName = "Tools";
            ui.xui.Update(0.1f);

            Assert.False(Child(ui, "crafting", "categoryRect").ViewComponent.IsVisible);
            Assert.True(Child(ui, "crafting", "categoryWithName").ViewComponent.IsVisible);
            Assert.Equal("Tools", ((XUiV_Label)Child(ui, "crafting", "categoryLabel").ViewComponent).Text);
            tab.CategoryDisplayName = "Weapons";
            ui.xui.Update(0.1f);
            Assert.True(Child(ui, "crafting", "categoryRect").ViewComponent.IsVisible);

            // category0's hover sprite starts blue, turns grey on hover, and is beige once
            // Selected after the hover ends.
            Assert.Equal((Color)new Color(0f, 0f, 1f), Sprite(Child(ui, "crafting", "category0"), "hoverSpriteOne"));
            tab.OnHovered(true);
            Assert.Equal((Color)new Color32(128, 128, 128, 255), Sprite(Child(ui, "crafting", "category0"), "hoverSpriteOne"));
            tab.Selected = true;
            tab.OnHovered(false);
            Assert.Equal((Color)new Color32(140, 131, 100, 255), Sprite(Child(ui, "crafting", "category0"), "hoverSpriteOne"));
        }
    }
}
