/*
 * Loads an audio clip from a file path or URL through UnityWebRequest, checking every 5 ms without
 * blocking until the request is done. It returns null when the request reports a connection or
 * protocol error or throws, and logs the problem.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace IxvaVan
{
	internal class YE_CallMenuMusic
	{
		public static async Task<AudioClip> GetAudioClip(string file, AudioType audioType)
		{
			AudioClip audioClip = null;
            using (UnityWebRequest webRequest = UnityWebRequestMultimedia.GetAudioClip(file, audioType))
            {
				webRequest.SendWebRequest();
				try 
				{
					while (!webRequest.isDone) await Task.Delay(5);
					if (webRequest.result == UnityWebRequest.Result.ConnectionError || webRequest.result == UnityWebRequest.Result.ProtocolError)
						Debug.Log("Failed charger audio clip" + webRequest.error);
					else
						audioClip = DownloadHandlerAudioClip.GetContent(webRequest);
				}
				catch (Exception err)
				{
					Debug.Log(err);
				}
			}
			return audioClip;
		}
	}
}
