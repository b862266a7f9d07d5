using System;
using System.IO;
using HarmonyLib;
using Xunit;

// Every test starts the game in a folder of its own, and the game's state is the process's: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxvaVan.Tests
{
    // A game folder of the test's own: Mods/IxvaVan/ as the mod's build lays it out, plus what the test writes.
    public sealed class GameFolder
    {
        public readonly string Root = Directory.CreateTempSubdirectory("ixvavan-").FullName;

        public GameFolder()
        {
            string built = Path.Combine(AppContext.BaseDirectory, "Mods", "IxvaVan");
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                Write("Mods/IxvaVan/" + Path.GetRelativePath(built, file), File.ReadAllBytes(file));
            }
        }

        public void Write(string path, byte[] bytes)
        {
            string full = Path.Combine(Root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllBytes(full, bytes);
        }

        public void Write(string path, string text) => Write(path, System.Text.Encoding.UTF8.GetBytes(text));

        // Starts the game anew here, as a new game process would: no patches of an earlier start, the mods
        // loaded (each InitMod called), then their data read.
        public void Start()
        {
            new Harmony("IxvaVan.Tests").UnpatchAll();
            Environment.CurrentDirectory = Root;
            ModManager.LoadMods();
            WorldStaticData.Init();
        }
    }
}
