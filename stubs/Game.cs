// A stand-in for the game 7 Days to Die (its data, text and file helpers), written for this mod from the
// mod's own calls; not the game's code. Data comes from the loaded mods' Config folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class GameManager
{
    public static bool IsDedicatedServer;
    public static GameManager Instance = new GameManager();

    // Set while a game is running: its world.
    public World World;
    public PersistentPlayerList persistentPlayers = new PersistentPlayerList();

    // Shows the text to the player (the stand-in prints it), then tells the handler.
    public static void ShowTooltip(EntityPlayerLocal _player, string _text, string _arg, string _alertSound, ToolTipEvent _handler, bool _bForce)
    {
        Console.WriteLine("TIP " + _text);
        _handler?.HandleEvent();
    }
}

public class World
{
    // In ticks: 1000 an hour, 24000 a day, from day 1 at 00:00.
    public ulong worldTime;
    public readonly ChunkCluster ChunkCache = new ChunkCluster();

    public EntityPlayerLocal GetPrimaryPlayer() => LocalPlayerUI.GetUIForPrimaryPlayer()?.entityPlayer;
}

public static class GameUtils
{
    // The text as it can be shown: no markup brackets.
    public static string SafeStringFormat(string _s) => _s.Replace("[", "(").Replace("]", ")");

    public static int WorldTimeToDays(ulong _worldTime) => (int)(_worldTime / 24000) + 1;

    public static (int Days, int Hours, int Minutes) WorldTimeToElements(ulong _worldTime) =>
        ((int)(_worldTime / 24000) + 1, (int)(_worldTime / 1000 % 24), (int)(_worldTime % 1000 * 60 / 1000));
}

public static class ValueDisplayFormatters
{
    public static string WorldTime(ulong _worldTime, string _format)
    {
        (int days, int hours, int minutes) = GameUtils.WorldTimeToElements(_worldTime);
        return string.Format(_format, days, hours, minutes);
    }
}

public class ToolTipEvent
{
    public event Action<object> EventHandler;
    public object Parameter;

    public void HandleEvent() => EventHandler?.Invoke(Parameter);
}

public enum EnumGameStats { BloodMoonDay, BloodMoonWarning }

// The running game's stats.
public static class GameStats
{
    static readonly Dictionary<EnumGameStats, int> values = new Dictionary<EnumGameStats, int>();

    public static int GetInt(EnumGameStats _stat) => values.GetValueOrDefault(_stat);

    public static void Set(EnumGameStats _stat, int _value) => values[_stat] = _value;
}

public enum EnumGamePrefs { LoadingScreenHint, LoadingTipLast, ShowJournalTips }

// The player's preferences, kept for the process (the game saves them).
public static class GamePrefs
{
    static readonly Dictionary<EnumGamePrefs, object> values = new Dictionary<EnumGamePrefs, object>();

    public static int GetInt(EnumGamePrefs _pref) => values.TryGetValue(_pref, out object value) ? (int)value : 0;

    public static bool GetBool(EnumGamePrefs _pref) => values.TryGetValue(_pref, out object value) && (bool)value;

    public static void Set(EnumGamePrefs _pref, int _value) => values[_pref] = _value;

    public static void Set(EnumGamePrefs _pref, bool _value) => values[_pref] = _value;
}

namespace Audio
{
    // Nothing is played: the sounds are kept in the order they were played.
    public static class Manager
    {
        public static readonly List<AudioClip> played = new List<AudioClip>();

        public static void PlayXUiSound(AudioClip _clip, float _volume) => played.Add(_clip);
    }
}

public class VersionInformation
{
    public string LongString;
}

public static class Constants
{
    // The stand-in game's own version.
    public static readonly VersionInformation cVersionInformation = new VersionInformation { LongString = "V 2.4 (b7)" };
}

// Loads the game's data from Data/Config in the game folder and from each loaded mod's Config folder,
// after the mods are loaded.
public static class WorldStaticData
{
    static readonly XElement bareHands = XElement.Parse("<item name='meleeHandPlayer'><property class='Action0'><property name='Class' value='Melee'/></property></item>");

    /// <summary>
    /// Unlike the game, which applies each mod's XPath patches (append, set, remove, insert and the
    /// rest) to the base XML before reading it, this stub only gathers the matching elements from
    /// every config folder in turn, so set and remove patches have no effect here and each matching
    /// element, wherever it stands, is read as one more entry.
    /// </summary>
    public static void Init()
    {
        Localization.Init();
        MaterialBlock.materials = ConfigElements("materials.xml", "material")
            .ToDictionary(e => e.GetAttribute("id"), e => new MaterialBlock { ForgeCategory = DynamicProperties.Parse(e).Value("forge_category", null) });
        Block.list = Block.list.Take(1)
            .Concat(ConfigElements("blocks.xml", "block").Select(e => new Block { blockName = e.GetAttribute("name"), Properties = DynamicProperties.Parse(e) }))
            .ToArray();
        // Blocks are items too, under their block ids; the items follow them, the game's bare hands first.
        ItemClass.list = Block.list.Select((b, i) => new ItemClass { Name = b.blockName, Id = i, Properties = b.Properties })
            .Concat(ConfigElements("items.xml", "item").Concat(ConfigElements("item_modifiers.xml", "item_modifier")).Prepend(bareHands)
                .Select((e, i) =>
                {
                    ItemClass item = e.Name == "item" ? new ItemClass() : new ItemClassModifier();
                    item.Name = e.GetAttribute("name");
                    item.Id = Block.list.Length + i;
                    item.Properties = DynamicProperties.Parse(e);
                    return item;
                }))
            .ToArray();
        ItemClass.itemNames = ItemClass.list.Skip(Block.list.Length).Select(c => c.Name).ToList();
        XUiM_Recipes.recipes = ConfigElements("recipes.xml", "recipe").Select(e => new Recipe
        {
            itemValueType = ItemClass.GetItemClass(e.GetAttribute("name")).Id,
            count = e.HasAttribute("count") ? int.Parse(e.GetAttribute("count")) : 1,
            craftingArea = e.GetAttribute("craft_area"),
            craftingToolType = e.HasAttribute("craft_tool") ? ItemClass.GetItemClass(e.GetAttribute("craft_tool")).Id : 0,
            wildcardForgeCategory = e.GetAttribute("wildcard_forge_category") == "true",
            materialBasedRecipe = e.GetAttribute("material_based") == "true",
            ingredients = e.Elements("ingredient").Select(i => new ItemStack(ItemClass.GetItem(i.GetAttribute("name")), int.Parse(i.GetAttribute("count")))).ToList(),
        }).ToList();
        LootContainer.containers = ConfigElements("loot.xml", "lootcontainer").ToDictionary(e => e.GetAttribute("name"), e => new LootContainer
        {
            size = new Vector2i { x = int.Parse(e.GetAttribute("size").Split(',')[0]), y = int.Parse(e.GetAttribute("size").Split(',')[1]) },
        });
        UIDisplayInfoManager.Current = new UIDisplayInfoManager();
        foreach (XElement display in ConfigElements("ui_display.xml", "item_display_info"))
        {
            UIDisplayInfoManager.Current.itemDisplays[display.GetAttribute("display_type")] = new ItemDisplayEntry
            {
                DisplayStats = DisplayEntries(display).ToList(),
            };
        }
        UIDisplayInfoManager.Current.characterDisplay.AddRange(ConfigElements("ui_display.xml", "character_display_info").SelectMany(DisplayEntries));
        LoadLoadingScreen();
        LoadProgression();
        BuffManager.Buffs = ConfigElements("buffs.xml", "buff").ToDictionary(b => b.GetAttribute("name"), b => new BuffClass
        {
            Name = b.GetAttribute("name"),
            Description = Localization.Get(b.GetAttribute("description_key")),
            IconColor = b.HasAttribute("icon_color") ? StringParsers.ParseColor32(b.GetAttribute("icon_color")) : Color.white,
            Effects = new MinEffectController
            {
                EffectGroups = b.Elements("effect_group").Select(g => new MinEffectGroup
                {
                    PassiveEffects = g.Elements("passive_effect").Select(e => new PassiveEffect
                    {
                        Type = Enum.Parse<PassiveEffects>(e.GetAttribute("name")),
                        Value = float.Parse(e.GetAttribute("value"), System.Globalization.CultureInfo.InvariantCulture),
                    }).ToList(),
                }).ToList(),
            },
        });
    }

    // progression.xml: attribute, skill, perk, book_group, book and crafting_skill elements with name, name_key, icon,
    // parent, max_level, base_skill_point_cost; a crafting skill's display_entry elements give qualitystarts.
    static void LoadProgression()
    {
        Progression.ProgressionClasses = new Dictionary<string, ProgressionClass>();
        string[] types = { "attribute", "skill", "perk", "book_group", "book", "crafting_skill" };
        ProgressionType[] progressionTypes = { ProgressionType.Attribute, ProgressionType.Skill, ProgressionType.Perk, ProgressionType.BookGroup, ProgressionType.Book, ProgressionType.Crafting };
        foreach (XElement element in ConfigElements("progression.xml", "progression").Descendants().Where(e => types.Contains(e.Name.LocalName)))
        {
            ProgressionClass progressionClass = new ProgressionClass
            {
                Name = element.GetAttribute("name"),
                NameKey = element.HasAttribute("name_key") ? element.GetAttribute("name_key") : element.GetAttribute("name"),
                Icon = element.GetAttribute("icon"),
                ParentName = element.GetAttribute("parent"),
                Type = progressionTypes[Array.IndexOf(types, element.Name.LocalName)],
                MaxLevel = element.HasAttribute("max_level") ? int.Parse(element.GetAttribute("max_level")) : 1,
                BaseCostToLevel = element.HasAttribute("base_skill_point_cost") ? int.Parse(element.GetAttribute("base_skill_point_cost")) : 1,
            };
            progressionClass.DisplayDataList = element.Elements("display_entry")
                .Select(d => new ProgressionClass.DisplayData { Owner = progressionClass, QualityStarts = d.GetAttribute("qualitystarts").Split(',').Select(int.Parse).ToArray() }).ToList();
            Progression.ProgressionClasses[progressionClass.Name] = progressionClass;
        }
    }

    // The <display_entry name="<stat>" title_override=""/> rows of ui_display.xml.
    static IEnumerable<DisplayInfoEntry> DisplayEntries(XElement _display) => _display.Elements("display_entry").Select(d => new DisplayInfoEntry
    {
        StatType = Enum.Parse<PassiveEffects>(d.GetAttribute("name")),
        TitleOverride = d.Attribute("title_override")?.Value,
    });

    // The game's loading screen reads loadingscreen.xml (the last config folder's).
    static void LoadLoadingScreen()
    {
        string file = ConfigFolders().Select(f => Path.Combine(f, "loadingscreen.xml")).LastOrDefault(File.Exists);
        for (System.Collections.IEnumerator loading = file == null ? null : XUiC_LoadingScreen.LoadXml(new XmlFile(XDocument.Load(file))); loading?.MoveNext() == true;) { }
    }

    public static IEnumerable<string> ConfigFolders() =>
        ModManager.GetLoadedMods().Select(m => Path.Combine(m.Path, "Config")).Prepend(Path.Combine(Environment.CurrentDirectory, "Data", "Config"));

    // The named elements of <file> in every config folder, wherever they stand in it (plain or in <append>).
    public static IEnumerable<XElement> ConfigElements(string _file, string _element) =>
        ConfigFolders().Select(f => Path.Combine(f, _file)).Where(File.Exists).SelectMany(f => XDocument.Load(f).Descendants(_element));
}

// Text keys from Localization.txt of each config folder (a CSV file: Key first, the "english" column;
// a "\n" in a text is a new line).
public static class Localization
{
    static readonly Dictionary<string, string> english = new Dictionary<string, string>();

    public static void Init()
    {
        english.Clear();
        foreach (string file in WorldStaticData.ConfigFolders().Select(f => Path.Combine(f, "Localization.txt")).Where(File.Exists))
        {
            string[] lines = File.ReadAllLines(file);
            int column = Array.FindIndex(SplitCsv(lines[0]), c => c.Equals("english", StringComparison.OrdinalIgnoreCase));
            foreach (string[] fields in lines.Skip(1).Select(SplitCsv).Where(f => f.Length > column && f[0] != ""))
            {
                english[fields[0]] = fields[column].Replace("\\n", "\n");
            }
        }
    }

    static string[] SplitCsv(string _line)
    {
        List<string> fields = new List<string>();
        System.Text.StringBuilder field = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < _line.Length; i++)
        {
            char c = _line[i];
            if (c == '"' && quoted && i + 1 < _line.Length && _line[i + 1] == '"') { field.Append('"'); i++; }
            else if (c == '"') quoted = !quoted;
            else if (c == ',' && !quoted) { fields.Add(field.ToString()); field.Clear(); }
            else field.Append(c);
        }
        fields.Add(field.ToString());
        return fields.ToArray();
    }

    static string Find(string _key, bool _caseInsensitive) =>
        english.TryGetValue(_key, out string text) ? text
        : _caseInsensitive ? english.FirstOrDefault(p => p.Key.Equals(_key, StringComparison.OrdinalIgnoreCase)).Value : null;

    public static bool Exists(string _key, bool _caseInsensitive = false) => Find(_key, _caseInsensitive) != null;

    // A missing key reads as the key itself.
    public static string Get(string _key, bool _caseInsensitive = false) => Find(_key, _caseInsensitive) ?? _key;
}

public static class StringParsers
{
    // "r,g,b" or "r,g,b,a", each 0-1.
    public static Color ParseColor(string _input)
    {
        float[] c = _input.Split(',').Select(f => float.Parse(f, System.Globalization.CultureInfo.InvariantCulture)).Append(1f).ToArray();
        return new Color(c[0], c[1], c[2], c[3]);
    }

    public static bool ParseBool(string _input, int _startIndex = 0, int _endIndex = -1, bool _ignoreCase = false)
    {
        string text = _input.Substring(_startIndex, (_endIndex < 0 ? _input.Length : _endIndex + 1) - _startIndex);
        StringComparison comparison = _ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        if (text.Equals("true", comparison))
        {
            return true;
        }
        if (text.Equals("false", comparison))
        {
            return false;
        }
        throw new FormatException("Not a bool: " + _input);
    }

    // "r,g,b" or "r,g,b,a", each 0-255.
    public static Color ParseColor32(string _input)
    {
        byte[] c = _input.Split(',').Select(byte.Parse).Append((byte)255).ToArray();
        return new Color32(c[0], c[1], c[2], c[3]);
    }

    // "RRGGBB" or "RRGGBBAA", with or without "#".
    public static Color ParseHexColor(string _input)
    {
        string hex = _input.TrimStart('#') + "FF";
        return new Color32(Convert.ToByte(hex[0..2], 16), Convert.ToByte(hex[2..4], 16), Convert.ToByte(hex[4..6], 16), Convert.ToByte(hex[6..8], 16));
    }
}

public static class Utils
{
    public static string ColorToHex(Color32 _color) => $"{_color.r:X2}{_color.g:X2}{_color.b:X2}";
}

public static class StringExtensions
{
    public static bool EqualsCaseInsensitive(this string _s, string _other) => string.Equals(_s, _other, StringComparison.OrdinalIgnoreCase);

    public static bool ContainsCaseInsensitive(this string _s, string _other) => _s.Contains(_other, StringComparison.OrdinalIgnoreCase);

    public static string ToStringCached<T>(this T _value) where T : struct, Enum => _value.ToString();

    public static bool ContainsCaseInsensitive(this List<string> _list, string _s) => _list.Any(e => e.EqualsCaseInsensitive(_s));

    public static string ToCultureInvariantString(this float _value) => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
}

public class XmlFile
{
    public readonly XDocument XmlDoc;

    public XmlFile(XDocument _xmlDoc) => XmlDoc = _xmlDoc;
}

public static class XmlExtensions
{
    public static string GetAttribute(this XElement _element, XName _name) => _element.Attribute(_name)?.Value ?? "";

    public static bool HasAttribute(this XElement _element, XName _name) => _element.Attribute(_name) != null;
}

public static class SdFile
{
    public static bool Exists(string _path) => File.Exists(_path);
}

public static class SdDirectory
{
    public static bool Exists(string _path) => Directory.Exists(_path);
    public static string[] GetFiles(string _path) => Directory.GetFiles(_path);
}

public class DictionarySave<TKey, TValue>
{
    public readonly Dictionary<TKey, TValue> Dict = new Dictionary<TKey, TValue>();

    public TValue this[TKey _key]
    {
        get => Dict[_key];
        set => Dict[_key] = value;
    }

    public bool ContainsKey(TKey _key) => Dict.ContainsKey(_key);
}

// The <property name= value= param1= param2=/> elements of an item or block; <property class=> ones hold more.
public class DynamicProperties
{
    public readonly DictionarySave<string, string> Values = new DictionarySave<string, string>();
    public readonly DictionarySave<string, string> Params1 = new DictionarySave<string, string>();
    public readonly DictionarySave<string, string> Params2 = new DictionarySave<string, string>();
    public readonly DictionarySave<string, DynamicProperties> Classes = new DictionarySave<string, DynamicProperties>();

    public static DynamicProperties Parse(XElement _element)
    {
        DynamicProperties properties = new DynamicProperties();
        foreach (XElement property in _element.Elements("property"))
        {
            string name = property.GetAttribute("name");
            if (property.HasAttribute("class"))
            {
                properties.Classes[property.GetAttribute("class")] = Parse(property);
                continue;
            }
            properties.Values[name] = property.GetAttribute("value");
            if (property.HasAttribute("param1"))
            {
                properties.Params1[name] = property.GetAttribute("param1");
            }
            if (property.HasAttribute("param2"))
            {
                properties.Params2[name] = property.GetAttribute("param2");
            }
        }
        return properties;
    }

    internal string Value(string _propName, string _default) => Values.ContainsKey(_propName) ? Values[_propName] : _default;

    public bool Contains(string _propName) => Values.ContainsKey(_propName);

    public bool GetBool(string _propName) => StringParsers.ParseBool(Values[_propName], 0, -1, true);

    public string GetLocalizedString(string _propName) => Localization.Get(Values[_propName]);
}

public class Block
{
    // Id 0 is air; the others come from the config folders' blocks.xml, in order.
    public static Block[] list = { new Block { blockName = "air" } };

    public string blockName;
    public DynamicProperties Properties = new DynamicProperties();

    // Read from the block's properties, as the game reads them when it loads blocks.xml.
    public string DescriptionKey => Properties.Value("DescriptionKey", blockName + "Desc");
    public string DisplayType => Properties.Value("DisplayType", "");
    public RecipeUnlockData[] UnlockedBy => ItemClass.GetForId(Array.IndexOf(list, this)).UnlockedBy;
    public int EconomicBundleSize => int.Parse(Properties.Value("EconomicBundleSize", "1"));
    public string[] GroupNames => ItemClass.Split(Properties.Value("Group", ""));

    public string GetBlockName() => blockName;

    public string GetLocalizedBlockName() => Localization.Get(blockName);

    public static BlockValue GetBlockValue(string _blockName, bool _caseInsensitive = false) =>
        new BlockValue { type = Math.Max(0, Array.FindIndex(list, b => string.Equals(b.blockName, _blockName, _caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))) };
}

public struct BlockValue
{
    public int type;
    public Block Block => Block.list[type];
}
