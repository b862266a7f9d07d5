/*
 * Shows a quest's point-of-interest picture on a UI texture. updatePreview first destroys any
 * texture already shown. Then, for a random-POI goto objective, it asks GetPrefabKey for a ".jpg"
 * path next to the matching prefab and loads that file into a new texture. GetPrefabKey scans
 * every prefab instance in the world's dynamic prefab decorator and matches by localized name.
 */
using System;
using System.IO;
using UnityEngine;

namespace IxvaVan
{
    class YE_QuestPoiPreview
    {
        /// <summary>
        /// Returns true once an image file is loaded, even when preview is null and the texture is
        /// destroyed. It returns false for a null quest, a disabled rally marker or no usable
        /// image. The old texture is cleared before the search, so a false result leaves the
        /// preview empty.
        /// </summary>
        public static bool updatePreview(Quest OwnerQuest, XUiV_Texture preview, bool rallyMarkerActivated = true)
		{
            if (OwnerQuest == null)
            {
                return false;
            }

            //[Temp] 重製預覽畫面.
            if (preview != null && preview.Texture != null)
            {
                UnityEngine.Object oldTexture = (Texture2D)preview.Texture;
                preview.Texture = null;
                UnityEngine.Object.Destroy(oldTexture);
            }

            //當 Quest 存在、rallyMarkerActivated 啟用時.
            if (OwnerQuest != null & rallyMarkerActivated)
            {
                for (int index = 0; index < OwnerQuest.Objectives.Count; ++index)
                {
                    // A goto objective with no image does not end the loop. Any later goto
                    // objective repeats the same lookup, since the path depends only on the quest.
                    if (OwnerQuest.Objectives[index] is ObjectiveRandomPOIGoto)
                    {
                        //獲取當前的預製件鍵 + '.jpg'.
                        string prefabImagePath = YE_QuestPoiPreview.GetPrefabKey(OwnerQuest);
                        if (prefabImagePath != null)
                        {
                            //如果存在 GetPrefabKey .
                            if (SdFile.Exists(prefabImagePath))
                            {
                                //使 Texture2D TempTex GetPrefabKey ； 如果 preview 不為 Null ，即到那時，設置 preview 紋理為 TempTex 。
                                Texture2D TempTex = new Texture2D(1, 1, TextureFormat.RGB24, false);
                                byte[] imageBytes = File.ReadAllBytes(prefabImagePath);
                                // LoadImage replaces the 1×1 contents and size with those of the
                                // decoded file.
                                TempTex.LoadImage(imageBytes);

                                if (preview != null)
                                {
                                    preview.Texture = TempTex;
                                }
                                else
                                {
                                    UnityEngine.Object.Destroy(TempTex);
                                }
                                //讓函式返回 true.
                                return true;
                            }
                        }
                    }
                }
            }
            //如果沒有發生以上事件，則讓函式返回 false.
            return false;
        }

        private static string GetPrefabKey(Quest OwnerQuest)
        {
            //不存在 Quest 則讓函式返回 NULL .
            if (OwnerQuest == null)
            {
                return null;
            }
            //取得 QUest 的 POI 名稱.
            string poiName = OwnerQuest.GetPOIName();
            //foreach 取得 GameManager::Instance->World->ChunkCache->ChunkProvider->GetDynamicPrefabDecorator()->allPrefabs 其值為 PrefabInstances类型, 且以 PrefabInstance 名稱.
            foreach (PrefabInstance prefabInstance in GameManager.Instance.World.ChunkCache.ChunkProvider.GetDynamicPrefabDecorator().allPrefabs)
            {
                //如果取得的 PrefabInstance->location->Name 是 QUest 的 POI 名稱； 讓函式返回 PrefabInstance->location->FullPathNoExtension 及 '.jpg'.
                if (Localization.Get(prefabInstance.location.Name, false) == poiName)
                {
                    // The first prefab whose localized name equals the POI name wins. Prefabs
                    // sharing a localized name resolve to whichever the list yields first.
                    return prefabInstance.location.FullPathNoExtension + ".jpg";
                }
            }
            //如果沒有發生以上事件，則讓函式返回 NULL .
            return null;
        }
    }
}
