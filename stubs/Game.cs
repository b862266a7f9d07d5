// A stand-in for the game 7 Days to Die (its data, text and file helpers), written for this mod from the
// mod's own calls; not the game's code. Data comes from the loaded mods' Config folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public class GameManager
{
    public static bool IsDedicatedServer;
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

// Loads every loaded mod's data from its Config folder, after the mods are loaded.
public static class WorldStaticData
{
    public static void Init()
    {
        Localization.Init();
        Block.list = Block.list.Take(1)
            .Concat(ModConfigElements("blocks.xml", "block").Select(e => new Block { blockName = e.GetAttribute("name"), Properties = DynamicProperties.Parse(e) }))
            .ToArray();
    }

    // The named elements of Config/<file> of every loaded mod, wherever they stand in it (plain or in <append>).
    public static IEnumerable<XElement> ModConfigElements(string _file, string _element) =>
        ModManager.GetLoadedMods().Select(m => Path.Combine(m.Path, "Config", _file)).Where(File.Exists)
            .SelectMany(f => XDocument.Load(f).Descendants(_element));
}

// Text keys from each loaded mod's Config/Localization.txt (a CSV file: Key first, the "english" column).
public static class Localization
{
    static readonly Dictionary<string, string> english = new Dictionary<string, string>();

    public static void Init()
    {
        english.Clear();
        foreach (Mod mod in ModManager.GetLoadedMods())
        {
            string file = Path.Combine(mod.Path, "Config", "Localization.txt");
            if (!File.Exists(file))
            {
                continue;
            }
            string[] lines = File.ReadAllLines(file);
            int column = Array.FindIndex(SplitCsv(lines[0]), c => c.Equals("english", StringComparison.OrdinalIgnoreCase));
            foreach (string[] fields in lines.Skip(1).Select(SplitCsv).Where(f => f.Length > column && f[0] != ""))
            {
                english[fields[0]] = fields[column];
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
}

public static class XmlExtensions
{
    public static string GetAttribute(this XElement _element, XName _name) => _element.Attribute(_name)?.Value ?? "";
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

public class DynamicProperties
{
    public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

    public static DynamicProperties Parse(XElement _element)
    {
        DynamicProperties properties = new DynamicProperties();
        foreach (XElement property in _element.Elements("property"))
        {
            properties.Values[property.GetAttribute("name")] = property.GetAttribute("value");
        }
        return properties;
    }

    public bool Contains(string _propName) => Values.ContainsKey(_propName);

    public bool GetBool(string _propName) => StringParsers.ParseBool(Values[_propName], 0, -1, true);
}

public class Block
{
    // Id 0 is air; the others come from the mods' Config/blocks.xml, in order.
    public static Block[] list = { new Block { blockName = "air" } };

    public string blockName;
    public DynamicProperties Properties = new DynamicProperties();

    public static BlockValue GetBlockValue(string _blockName, bool _caseInsensitive = false) =>
        new BlockValue { type = Math.Max(0, Array.FindIndex(list, b => string.Equals(b.blockName, _blockName, _caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))) };
}

public struct BlockValue
{
    public int type;
    public Block Block => Block.list[type];
}
