/*
 * Maps a file name's extension to the Unity AudioType used to load it. The match ignores case, and
 * any extension not listed, or no extension at all, gives AudioType.UNKNOWN.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace IxvaVan
{
	class YE_AudioTypes
	{
		public static AudioType GetAudioFormat(string musicFile)
		{
			// Path.GetExtension keeps the leading dot, so "Song.MP3" becomes ".mp3" and the case
			// labels include the dot.
			string extension = Path.GetExtension(musicFile).ToLowerInvariant();
			switch (extension) {
				case ".aac": return AudioType.ACC;
				case ".aiff": return AudioType.AIFF;
				case ".it": return AudioType.IT;
				case ".mod": return AudioType.MOD;
				case ".mp3": return AudioType.MPEG;
				case ".ogg": return AudioType.OGGVORBIS;
				case ".s3m": return AudioType.S3M;
				case ".wav": return AudioType.WAV;
				case ".xm": return AudioType.XM;
				case ".xma": return AudioType.XMA;
				case ".vag": return AudioType.VAG;
				case ".audioqueue": return AudioType.AUDIOQUEUE;
			}
			return AudioType.UNKNOWN;
		}
	}
}
