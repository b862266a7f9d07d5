/*
 * After the main menu's Start runs, appends the localized ModVersion text to the game's version
 * label, skipping dedicated servers; a missing ModVersion key appends nothing and leaves the
 * standard version string.
 */
using HarmonyLib;

namespace IxvaVan.PatchPostfix
{
    internal class PatchPostfix_ModVersion
    {
        [HarmonyPatch(typeof(MainMenuMono))]
        [HarmonyPatch("Start")]
        public static class MainMenuMono_Start
        {
            private static void Postfix(MainMenuMono __instance, NGUIWindowManager ___nguiWindowManager)
            {
                if (!GameManager.IsDedicatedServer)
                {
                    string modVersion = Localization.Exists("ModVersion") ? Localization.Get("ModVersion") : "";
                    ___nguiWindowManager.SetLabelText(EnumNGUIWindow.MainMenu, Constants.cVersionInformation.LongString + modVersion);
                }
            }
        }
    }
}
