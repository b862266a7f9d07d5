// The start: does the game's part and no more. It loads the mods of the game folder (this program's
// folder) as the game does, starts the main menu and prints what the mod changed there; given a window
// group name, it opens that group and prints each view's id with its bound values.
using System;
using System.Linq;

Environment.CurrentDirectory = AppContext.BaseDirectory;
ModManager.LoadMods();
WorldStaticData.Init();

MainMenuMono mainMenu = new MainMenuMono();
mainMenu.Start();
BackgroundMusicMono music = new BackgroundMusicMono();
music.Start();
Console.WriteLine("News screen: " + (XUiC_MainMenu.shownNewsScreenOnce ? "skipped" : "shown"));
Console.WriteLine("Background music: " + music.musicTrackStates[BackgroundMusicMono.MusicTrack.BackgroundMusic].name);
Console.WriteLine("Version label: " + mainMenu.nguiWindowManager.labels[EnumNGUIWindow.MainMenu]);

if (args.Length > 0)
{
    // A game with its local player runs; the group opens and shows its first frames.
    GameManager.Instance.World = new World();
    LocalPlayerUI playerUI = new LocalPlayerUI { entityPlayer = new EntityPlayerLocal() };
    playerUI.windowManager.Open(args[0], true);
    playerUI.xui.Update(0.1f);
    playerUI.xui.Update(0.1f);
    Print(playerUI.xui.FindWindowGroupByName(args[0]) ?? throw new ArgumentException("No window group " + args[0]), "");
}

static void Print(XUiController controller, string indent)
{
    XUiView view = controller.ViewComponent;
    Console.WriteLine($"{indent}{view.ID}: " + string.Join(", ", view.Attributes.Select(a => $"{a.Key}=\"{(view.Values.TryGetValue(a.Key, out string value) ? value : a.Value)}\"")));
    controller.children.ForEach(c => Print(c, indent + "  "));
}
