/*
 * Registers the mod with the game through IModApi. InitMod logs its load, turns off stack traces
 * for plain log and warning messages, and applies every Harmony patch in this assembly. It then
 * starts the settings and copies the skip-news setting into the main menu. The nested postfix runs
 * after BackgroundMusicMono.Start and, when menu music is enabled, loads a randomly chosen file
 * from the music folder and swaps it in as the background track.
 */
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace IxvaVan
{
    public class IxvaVanInit : IModApi
    {
        public void InitMod(Mod _modInstance)
        {
            Debug.Log("[IxvaVanInit] Loading Patch: " + GetType().ToString());
            Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
            Application.SetStackTraceLogType(LogType.Warning, StackTraceLogType.None);

            Harmony harmony = new Harmony(GetType().ToString());

            // PatchAll finds each [HarmonyPatch] class in this assembly, so the nested
            // BackgroundMusicMono_Start is applied here without being listed by name.
            harmony.PatchAll(Assembly.GetExecutingAssembly());

            StartMod();
        }

        private void StartMod()
        {
            YE_Settings.StartModInstance();
            // The settings must be started first so that SkipNews is read after the settings
            // instance exists.
            XUiC_MainMenu.shownNewsScreenOnce = YE_Settings.SkipNews;
        }

        [HarmonyPatch(typeof(BackgroundMusicMono), "Start")]
        public class BackgroundMusicMono_Start
        {
            /// <summary>
            /// Because this is async void, Harmony's call returns at the first await and Start
            /// completes before the clip is ready. The try/catch keeps a failed load from escaping
            /// as an unobserved exception.
            /// </summary>
            private static async void Postfix(BackgroundMusicMono __instance)
            {
                if (YE_Settings.MenuMusic)
                {
                    if (YE_FindDirectories.GetMusicFolder("Music") != null)
                    {
                        string[] musicFiles = SdDirectory.GetFiles(YE_FindDirectories.GetMusicFolder("Music"));
                        if (musicFiles.Length != 0)
                        {
                            try
                            {
                                // UnityEngine's int Random.Range excludes its upper bound, so with
                                // 3 files the index is 0, 1 or 2.
                                string music = musicFiles[Random.Range(0, musicFiles.Length)];
                                AudioClip audioFile = await YE_CallMenuMusic.GetAudioClip(music, YE_AudioTypes.GetAudioFormat(music));
                                if (audioFile == null)
                                {
                                    Debug.LogWarning("Failed to load audio clip, null");
                                    return;
                                }
                                // The existing BackgroundMusic entry is removed before the loaded
                                // clip is added under the same track.
                                __instance.musicTrackStates.Remove(BackgroundMusicMono.MusicTrack.BackgroundMusic);
                                __instance.AddMusicTrack(BackgroundMusicMono.MusicTrack.BackgroundMusic, audioFile);
                            }
                            catch
                            {
                                Debug.LogWarning("Failed to load audio clip, null");
                            }
                        }
                    }
                }
            }
        }
    }
}
