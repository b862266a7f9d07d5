// A stand-in for the game's items, recipes, loot containers and item stats (7 Days to Die), written for
// this mod from its calls; not the game's code. The data comes from the config folders (see WorldStaticData).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class ItemClass
{
    public static ItemClass[] list = Array.Empty<ItemClass>();
    public static List<string> itemNames = new List<string>();

    public string Name;
    public int Id;
    public DynamicProperties Properties = new DynamicProperties();

    // Read from the item's properties, as the game reads them when it loads items.xml.
    public string DescriptionKey => Properties.Value("DescriptionKey", Name + "Desc");
    public string Unlocks => Properties.Value("Unlocks", "");
    public string DisplayType => Properties.Value("DisplayType", "");
    public string[] Groups => Split(Properties.Value("Group", ""));
    public int Stacknumber => int.Parse(Properties.Value("Stacknumber", "1"));
    public bool ShowQualityBar => StringParsers.ParseBool(Properties.Value("ShowQualityBar", "false"), 0, -1, true);
    public MaterialBlock MadeOfMaterial => MaterialBlock.materials.GetValueOrDefault(Properties.Value("Material", ""));
    public int EconomicBundleSize => int.Parse(Properties.Value("EconomicBundleSize", "1"));
    public bool HasSubItems => StringParsers.ParseBool(Properties.Value("HasSubItems", "false"), 0, -1, true);
    // UnlockedBy names them; its param1 gives their levels, in the same order.
    public RecipeUnlockData[] UnlockedBy
    {
        get
        {
            string[] levels = Split(Properties.Params1.ContainsKey("UnlockedBy") ? Properties.Params1["UnlockedBy"] : "");
            return Split(Properties.Value("UnlockedBy", "")).Select((u, i) => new RecipeUnlockData(u, i < levels.Length ? int.Parse(levels[i]) : 0)).ToArray();
        }
    }
    public DataItem<string>[] RepairTools => Split(Properties.Value("RepairTools", "")).Select(t => new DataItem<string> { Value = t }).ToArray();

    // Action0..Action2 from <property class="ActionN">, typed by their Class property.
    public ItemAction[] Actions => Enumerable.Range(0, 3).Select(i => Properties.Classes.ContainsKey("Action" + i) ? ItemAction.Create(Properties.Classes["Action" + i]) : null).ToArray();

    // A property's comma-separated list.
    internal static string[] Split(string _list) => _list.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    // The game computes an item's stats from its passive effects; the stand-in reads the property named
    // after the effect.
    internal float StatValue(PassiveEffects _stat) => float.Parse(Properties.Value(_stat.ToString(), "0"), CultureInfo.InvariantCulture);

    public bool IsBlock() => Id < Block.list.Length;

    public bool IsGun() => Actions[0] is ItemActionRanged;

    public string GetIconName() => Properties.Value("CustomIcon", Name);

    public Color GetIconTint(ItemValue _instance) => Properties.Contains("CustomIconTint") ? StringParsers.ParseHexColor(Properties.Value("CustomIconTint", "")) : Color.white;

    // The item's Tags property.
    public bool HasAnyTags(string[] _tags) => Split(Properties.Value("Tags", "")).Intersect(_tags).Any();

    public static ItemValue GetItem(string _itemName) => GetItemClass(_itemName) is ItemClass itemClass ? new ItemValue(itemClass.Id) : ItemValue.None;

    public Block GetBlock() => Block.list[Id];

    public string GetItemName() => Name;

    public string GetLocalizedItemName() => Localization.Get(Name);

    public string GetItemDescriptionKey() => DescriptionKey;

    public static ItemClass GetItemClass(string _itemName, bool _caseInsensitive = false) =>
        list.FirstOrDefault(c => string.Equals(c.Name, _itemName, _caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));

    public static ItemClass GetForId(int _id) => _id >= 0 && _id < list.Length ? list[_id] : null;

    public static int GetFuelValue(ItemValue _itemValue) => int.Parse(_itemValue.ItemClass.Properties.Value("FuelValue", "0"));
}

// Items of item_modifiers.xml.
public class ItemClassModifier : ItemClass
{
    public static readonly string[] CosmeticModTypes = { "cosmetic" };
}

public class ItemAction
{
    internal static ItemAction Create(DynamicProperties _properties)
    {
        ItemAction action = _properties.Value("Class", "") switch
        {
            "Ranged" => new ItemActionRanged(),
            "Launcher" => new ItemActionLauncher(),
            "Melee" => new ItemActionMelee(),
            "TextureBlock" => new ItemActionTextureBlock(),
            _ => new ItemAction(),
        };
        if (action is ItemActionAttack attack)
        {
            attack.MagazineItemNames = ItemClass.Split(_properties.Value("Magazine_items", ""));
        }
        return action;
    }

    // A tool that edits blocks (the paint tool).
    public virtual bool IsEditingTool() => false;

    // Whether an editing tool's own ammo changed since the UI last looked; the stand-in's never does.
    public virtual bool IsStatChanged() => false;
}

public class ItemActionAttack : ItemAction
{
    public string[] MagazineItemNames;
}

public class ItemActionMelee : ItemActionAttack { }

public class ItemActionRanged : ItemActionAttack { }

public class ItemActionLauncher : ItemActionRanged { }

public class ItemActionTextureBlock : ItemActionRanged
{
    public override bool IsEditingTool() => true;
}

public class DataItem<T>
{
    public T Value;
}

// Materials of materials.xml, by id.
public class MaterialBlock
{
    internal static Dictionary<string, MaterialBlock> materials = new Dictionary<string, MaterialBlock>();

    public string ForgeCategory;
}

public class ItemValue
{
    public int type;
    public ushort Quality;
    public byte SelectedAmmoTypeIndex;
    // The rounds in a gun's magazine.
    public int Meta;
    public ItemValue[] Modifications = Array.Empty<ItemValue>();
    public ItemValue[] CosmeticMods = Array.Empty<ItemValue>();

    public static ItemValue None => new ItemValue();

    public ItemValue() { }

    public ItemValue(int _type, bool _bCreateDefaultParts = false) => type = _type;

    // A new item of a quality between the two (the stand-in takes the lowest), if the item has quality.
    public ItemValue(int _type, int minQuality, int maxQuality, bool _bCreateDefaultModItems = false, string[] modsToInstall = null, float modInstallDescendantsChance = 1f) : this(_type)
    {
        Quality = (ushort)(HasQuality ? minQuality : 0);
    }

    // None for an empty value.
    public ItemClass ItemClass => IsEmpty() ? null : ItemClass.GetForId(type);
    public bool HasQuality => ItemClass?.ShowQualityBar == true;
    public bool HasModSlots => Modifications.Length > 0;
    public bool IsMod => ItemClass is ItemClassModifier;
    public int MaxUseTimes => (int)(ItemClass?.StatValue(PassiveEffects.DegradationMax) ?? 0f);

    public bool IsEmpty() => type == 0;

    public ItemValue Clone()
    {
        ItemValue copy = (ItemValue)MemberwiseClone();
        copy.Modifications = (ItemValue[])Modifications.Clone();
        copy.CosmeticMods = (ItemValue[])CosmeticMods.Clone();
        return copy;
    }
}

public class ItemStack
{
    public ItemValue itemValue;
    public int count;

    public static ItemStack Empty => new ItemStack(ItemValue.None, 0);

    public ItemStack(ItemValue _itemValue, int _count)
    {
        itemValue = _itemValue;
        count = _count;
    }

    public bool IsEmpty() => count < 1 || itemValue.IsEmpty();
}

public class Recipe
{
    public int itemValueType;
    public int count = 1;
    // "" is the backpack.
    public string craftingArea = "";
    public int craftingToolType;
    public bool wildcardForgeCategory;
    public bool materialBasedRecipe;
    public bool isChallenge, isQuest;
    // The tier the recipe tracker shows.
    public int craftingTier = 1;
    public List<ItemStack> ingredients = new List<ItemStack>();

    public bool IsTracked { get; set; }

    public string GetName() => GetOutputItemClass().Name;

    public ItemClass GetOutputItemClass() => ItemClass.GetForId(itemValueType);

    // An item whose UnlockedBy names what teaches it is locked until the player knows one of them (a cvar).
    public bool IsUnlocked(EntityPlayer _player) => GetOutputItemClass().UnlockedBy.Length == 0 || GetOutputItemClass().UnlockedBy.Any(u => _player.GetCVar(u.name) > 0f);

    // The quality the player crafts: the level of the skill the item's CraftingSkill property names, 1 to 6.
    public int GetCraftingTier(EntityPlayer _player) =>
        Math.Clamp(_player.Progression.GetProgressionValue(GetOutputItemClass().Properties.Value("CraftingSkill", ""))?.Level ?? 1, 1, 6);
}

// What unlocks a recipe (a perk, a book): its name and the level it takes (0: none).
public class RecipeUnlockData
{
    internal readonly string name;
    readonly int level;

    public RecipeUnlockData(string _name, int _level = 0)
    {
        name = _name;
        level = _level;
    }

    public string GetName() => Localization.Get(name);

    // "--" without a level, else the level, green once the player has it and red before.
    public string GetLevel(EntityPlayer _player, string _recipeName) =>
        level == 0 ? "--" : ((_player.Progression.GetProgressionValue(name)?.Level ?? 0) >= level ? "[00FF91]" : "[FF2400]") + level + "[-]";
}

// The workstations are blocks; their WorkstationIcon property names their icon.
public class WorkstationData
{
    public string WorkstationIcon;
}

public static class CraftingManager
{
    public static WorkstationData GetWorkstationData(string _blockName) =>
        Block.list.FirstOrDefault(b => b.blockName == _blockName) is Block block ? new WorkstationData { WorkstationIcon = block.Properties.Value("WorkstationIcon", "") } : null;
}

public static class XUiM_Recipes
{
    internal static List<Recipe> recipes = new List<Recipe>();

    public static List<Recipe> GetRecipes() => recipes;

    public static bool GetRecipeIsUnlocked(XUi _xui, Recipe _recipe) => _recipe.IsUnlocked(_xui.playerUI.entityPlayer);

    // Whether the recipe is learnt at all (its item names what teaches it).
    public static bool GetRecipeIsUnlockable(XUi _xui, Recipe _recipe) => _recipe.GetOutputItemClass().UnlockedBy.Length > 0;

    public static int GetRecipeCraftOutputCount(XUi _xui, Recipe _recipe) => _recipe.count;
}

public struct Vector2i
{
    public int x, y;
}

// Loot containers of loot.xml, by name, with their size.
public class LootContainer
{
    internal static Dictionary<string, LootContainer> containers = new Dictionary<string, LootContainer>();

    public Vector2i size;

    public static LootContainer GetLootContainer(string _name, bool _errorOnMiss = true) => containers.GetValueOrDefault(_name);
}

public static class QualityInfo
{
    // The stand-in's own colours of the quality tiers 0 to 6.
    static readonly Color32[] tierColors =
    {
        new Color32(128, 128, 128, 255), new Color32(150, 100, 50, 255), new Color32(230, 140, 20, 255), new Color32(220, 210, 40, 255),
        new Color32(60, 180, 60, 255), new Color32(40, 110, 220, 255), new Color32(150, 60, 200, 255),
    };

    public static Color GetTierColor(int _tier) => tierColors[Math.Clamp(_tier, 0, tierColors.Length - 1)];
}

public enum PassiveEffects { None, EntityDamage, RoundsPerMinute, MagazineSize, DegradationMax, HealthMax, StaminaMax, RunSpeed, Count }

public class DisplayInfoEntry
{
    public PassiveEffects StatType;
    public string TitleOverride;
}

public class ItemDisplayEntry
{
    public List<DisplayInfoEntry> DisplayStats = new List<DisplayInfoEntry>();
}

// The stat rows an item shows, by the item's DisplayType, from ui_display.xml:
// <item_display_info display_type=""><display_entry name="<stat>" title_override=""/></item_display_info>.
public class UIDisplayInfoManager
{
    public static UIDisplayInfoManager Current = new UIDisplayInfoManager();

    internal readonly Dictionary<string, ItemDisplayEntry> itemDisplays = new Dictionary<string, ItemDisplayEntry>();

    public ItemDisplayEntry GetDisplayStatsForTag(string _tag) => itemDisplays.GetValueOrDefault(_tag);

    internal readonly List<DisplayInfoEntry> characterDisplay = new List<DisplayInfoEntry>();

    public string GetLocalizedName(PassiveEffects _statType) => Localization.Get("stat" + _statType);

    // The character window's stat rows.
    public List<DisplayInfoEntry> GetCharacterDisplayInfo() => characterDisplay;
}

public static class XUiM_ItemStack
{
    // The item's stat (see ItemClass.StatValue), with those of its installed mods when asked.
    internal static float Value(ItemStack _stack, PassiveEffects _stat, bool _useMods) =>
        _stack.itemValue.ItemClass.StatValue(_stat)
        + (_useMods ? _stack.itemValue.Modifications.Concat(_stack.itemValue.CosmeticMods).Where(m => m != null && !m.IsEmpty()).Sum(m => m.ItemClass.StatValue(_stat)) : 0f);

    static string Text(float _value) => _value.ToString("0.##", CultureInfo.InvariantCulture);

    static string Difference(float _difference) => _difference == 0f ? "" : " (" + (_difference > 0f ? "+" : "") + Text(_difference) + ")";

    // The value, and how much more or less it is than the compared item's (the other way round when flipped).
    public static string GetStatItemValueTextWithCompareInfo(ItemStack _itemStack, ItemStack _compareStack, EntityPlayerLocal _player, DisplayInfoEntry _infoEntry, bool _flipCompare = false, bool _useMods = true)
    {
        float value = Value(_itemStack, _infoEntry.StatType, _useMods);
        if (_compareStack.IsEmpty())
        {
            return Text(value);
        }
        float difference = value - Value(_compareStack, _infoEntry.StatType, _useMods);
        return Text(value) + Difference(_flipCompare ? -difference : difference);
    }

    // The item's own value, and what its mods add.
    public static string GetStatItemValueTextWithModInfo(ItemStack _itemStack, EntityPlayerLocal _player, DisplayInfoEntry _infoEntry)
    {
        float value = Value(_itemStack, _infoEntry.StatType, false);
        return Text(value) + Difference(Value(_itemStack, _infoEntry.StatType, true) - value);
    }

    public static bool HasItemStats(ItemStack _itemStack) =>
        !_itemStack.IsEmpty() && UIDisplayInfoManager.Current.GetDisplayStatsForTag(_itemStack.itemValue.ItemClass.DisplayType) != null;

    // What unlocks the player knows is kept in cvars of their names.
    public static bool CheckKnown(EntityPlayerLocal _player, ItemClass _itemClass, ItemValue _itemValue) => _player.GetCVar(_itemClass.Unlocks) > 0f;
}

public static class EffectManager
{
    // The item's stat with its mods' (see XUiM_ItemStack), added to the value given.
    public static float GetValue(PassiveEffects _passiveEffect, ItemValue _originalItemValue, float _originalValue, EntityAlive _entity) =>
        _originalValue + XUiM_ItemStack.Value(new ItemStack(_originalItemValue, 1), _passiveEffect, true);
}

public class CachedStringFormatterInt : CachedStringFormatter<int>
{
    public CachedStringFormatterInt() : base(_value => _value.ToString()) { }
}

public class CachedStringFormatterXuiRgbaColor
{
    public string Format(Color _color)
    {
        Color32 c = _color;
        return $"{c.r},{c.g},{c.b},{c.a}";
    }
}

/// <summary>
/// Formats the value on every call and keeps nothing between calls, unlike the game's formatter,
/// which keeps the last value's string and only formats again when the value changes; the text
/// returned is the same either way.
/// </summary>
public class CachedStringFormatter<T>
{
    readonly Func<T, string> formatter;

    public CachedStringFormatter(Func<T, string> _formatter) => formatter = _formatter;

    public string Format(T _value) => formatter(_value);
}

public class CachedStringFormatter<T1, T2>
{
    readonly Func<T1, T2, string> formatter;

    public CachedStringFormatter(Func<T1, T2, string> _formatter) => formatter = _formatter;

    public string Format(T1 _v1, T2 _v2) => formatter(_v1, _v2);
}

public class CachedStringFormatter<T1, T2, T3>
{
    readonly Func<T1, T2, T3, string> formatter;

    public CachedStringFormatter(Func<T1, T2, T3, string> _formatter) => formatter = _formatter;

    public string Format(T1 _v1, T2 _v2, T3 _v3) => formatter(_v1, _v2, _v3);
}
