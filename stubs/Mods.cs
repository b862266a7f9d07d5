// A stand-in for the game's mod loader (7 Days to Die), written for this mod; not the game's code.
// It loads each Mods/*/ folder that has a ModInfo.xml, loads its DLLs once, and calls InitMod
// on each IModApi class in them, as the game does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

public interface IModApi
{
    void InitMod(Mod _modInstance);
}

public class Mod
{
    public string Name;
    public string Path;
    public readonly List<Assembly> AllAssemblies = new List<Assembly>();
}

public static class ModManager
{
    static readonly List<Mod> loadedMods = new List<Mod>();

    public static string ModsBasePathLegacy => Path.Combine(Environment.CurrentDirectory, "Mods");

    public static List<Mod> GetLoadedMods() => loadedMods;

    public static void LoadMods()
    {
        loadedMods.Clear();
        foreach (string folder in Directory.GetDirectories(ModsBasePathLegacy).OrderBy(f => f, StringComparer.Ordinal))
        {
            string modInfo = Path.Combine(folder, "ModInfo.xml");
            if (!File.Exists(modInfo))
            {
                continue;
            }
            Mod mod = new Mod { Path = folder, Name = XDocument.Load(modInfo).Root.Element("Name")?.GetAttribute("value") ?? Path.GetFileName(folder) };
            foreach (string dll in Directory.GetFiles(folder, "*.dll"))
            {
                mod.AllAssemblies.Add(Assembly.LoadFile(dll));
            }
            loadedMods.Add(mod);
        }
        foreach (Mod mod in loadedMods)
        {
            foreach (Type type in mod.AllAssemblies.SelectMany(a => a.GetTypes()).Where(t => typeof(IModApi).IsAssignableFrom(t) && !t.IsAbstract))
            {
                ((IModApi)Activator.CreateInstance(type)).InitMod(mod);
            }
        }
    }

    public static Mod GetModForAssembly(Assembly _assembly) => loadedMods.Find(m => m.AllAssemblies.Contains(_assembly));

    public static Mod GetMod(string _modName, bool _onlyLoaded = false) => loadedMods.Find(m => m.Name == _modName);
}
