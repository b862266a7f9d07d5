/*
 * When the spawn selection window opens, goes through every prefab placed in the world and passes
 * each one's .jpg path to YE_QuestPreviewHelpers.ComvertPrefabImage.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace IxvaVan.PatchPostfix
{
    [HarmonyPatch(typeof(XUiC_SpawnSelectionWindow))]
    class Patch_SpawnSelectionWindow
    {
        [HarmonyPostfix]
        [HarmonyPatch("OnOpen")]
        public static void OnOpen(XUiC_SpawnSelectionWindow __instance)
        {
            try
            {
                // Null-conditional access returns early when there is no game instance, world or
                // local player yet.
                EntityPlayerLocal entityPlayerLocal = GameManager.Instance?.World?.GetPrimaryPlayer();

                if (entityPlayerLocal == null)
                {
                    return;
                }

                foreach (PrefabInstance prefabInstance in GameManager.Instance.World.ChunkCache.ChunkProvider.GetDynamicPrefabDecorator().allPrefabs)
                {
                    if (prefabInstance != null)
                    {
                        // Prefabs whose name contains rwg_tile or part_ are skipped; the image
                        // path is the prefab's location without extension plus ".jpg".
                        if (!prefabInstance.prefab.PrefabName.Contains("rwg_tile") && !prefabInstance.prefab.PrefabName.Contains("part_"))
                        {
                            YE_QuestPreviewHelpers.ComvertPrefabImage(prefabInstance.location.FullPathNoExtension + ".jpg");
                        }
                    }
                }
            }
            catch
            {
                // Any failure inside the loop is logged and swallowed, so the window still opens,
                // but prefabs after the failing one are not processed.
                Debug.Log("Prefab Comvert: Maybe a problem occurred but you are safe...");
            }
        }
    }
}
