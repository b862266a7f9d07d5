using System;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using HarmonyLib;
using Xunit;

// Every test starts the game in a folder of its own, and the game's state is the process's: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxvaVan.Tests
{
    // A game folder of the test's own: Mods/IxvaVan/ as the mod's build lays it out, plus what the test writes.
    public sealed class GameFolder
    {
        /// <summary>
        /// A new folder under the system temp path for each instance, so no test sees files another
        /// test wrote.
        /// </summary>
        public readonly string Root = Directory.CreateTempSubdirectory("ixvavan-").FullName;

        public GameFolder()
        {
            // The mod's build is laid out beside the test assembly. Every file under it is copied,
            // with subfolders kept.
            string built = Path.Combine(AppContext.BaseDirectory, "Mods", "IxvaVan");
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                byte[] bytes = File.ReadAllBytes(file);
                // Only DLLs get a new module id. Any other file is copied byte for byte.
                Write("Mods/IxvaVan/" + Path.GetRelativePath(built, file), file.EndsWith(".dll") ? WithOwnModuleId(bytes) : bytes);
            }
        }

        // Each start loads the mod anew, as a new game process would; Harmony finds a patch method by its
        // module's id, so each copy of the DLL gets an id of its own.
        static byte[] WithOwnModuleId(byte[] dll)
        {
            using (PEReader pe = new PEReader(new MemoryStream(dll)))
            {
                MetadataReader metadata = pe.GetMetadataReader();
                // The module's Mvid is read from the metadata. Every place its 16 bytes occur in
                // the file is then overwritten, not only the metadata entry.
                byte[] id = metadata.GetGuid(metadata.GetModuleDefinition().Mvid).ToByteArray();
                byte[] ownId = Guid.NewGuid().ToByteArray();
                // The <= lets a match that ends on the last byte still be found.
                for (int at = 0; at <= dll.Length - id.Length; at++)
                {
                    if (dll.AsSpan(at, id.Length).SequenceEqual(id))
                    {
                        ownId.CopyTo(dll, at);
                    }
                }
            }
            // The array passed in is changed in place, and that same array is returned.
            return dll;
        }

        public void Write(string path, byte[] bytes)
        {
            string full = Path.Combine(Root, path);
            // Parent folders are made first, so a path may name folders that do not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllBytes(full, bytes);
        }

        /// <summary>
        /// UTF8.GetBytes adds no byte order mark, so the file starts with the text itself.
        /// </summary>
        public void Write(string path, string text) => Write(path, System.Text.Encoding.UTF8.GetBytes(text));

        // The game's own data, as its Data/Config folder holds it.
        public void WriteGameData((string File, string Text)[] files)
        {
            foreach ((string file, string text) in files)
            {
                Write("Data/Config/" + file, text);
            }
        }

        // A game controller as the game's XUi makes it.
        public static T Controller<T>(LocalPlayerUI ui) where T : XUiController, new() => new T { xui = ui.xui };

        public static ItemStack Stack(string name, int count = 1) => new ItemStack(ItemClass.GetItem(name), count);

        // A row's hover sprite: grey while hovered, beige once selected, clear on a row with nothing in it.
        public static void AssertHoverColours(XUiC_SelectableEntry row, XUiC_SelectableEntry empty)
        {
            UnityEngine.Color Hover(XUiController entry) => ((XUiV_Sprite)entry.GetChildById("hoverSpriteOne").ViewComponent).Color;
            row.OnHovered(true);
            Assert.Equal(new UnityEngine.Color32(128, 128, 128, 255), (UnityEngine.Color32)Hover(row));
            row.Selected = true;
            Assert.Equal(new UnityEngine.Color32(140, 131, 100, 255), (UnityEngine.Color32)Hover(row));
            empty.OnHovered(true);
            Assert.Equal(new UnityEngine.Color32(0, 0, 0, 0), (UnityEngine.Color32)Hover(empty));
        }

        // The values the controller gives these bindings; each must be answered.
        public static string[] Bindings(XUiController controller, params string[] names) => names.Select(n =>
        {
            string value = "";
            // The binding's name is the failure message, so a binding that goes unanswered is
            // named.
            Assert.True(controller.GetBindingValue(ref value, n), n);
            return value;
        }).ToArray();

        // Starts the game anew here, as a new game process would: no patches of an earlier start, the mods
        // loaded (each InitMod called), then their data read.
        public void Start()
        {
            // With no id, UnpatchAll removes every owner's patches, not only those of this Harmony
            // id.
            new Harmony("IxvaVan.Tests").UnpatchAll();
            // Made current before mods load and data is read, so paths relative to the working
            // folder resolve under Root.
            Environment.CurrentDirectory = Root;
            ModManager.LoadMods();
            WorldStaticData.Init();
        }
    }
}
