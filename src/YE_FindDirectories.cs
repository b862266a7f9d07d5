/*
 * Finds files and folders that mods supply under the game's Mods directory. Each lookup returns
 * the first match in the order Directory.GetDirectories lists the mod folders, or null when
 * nothing matches or the input is empty. Most lookups build a path under a fixed subfolder, such
 * as UIAtlases/<category> or Config, and test it with File.Exists. PatchModPathString replaces an
 * "@modfolder(Name):" prefix with a loaded mod's path. GetPatchExists checks for an XML file,
 * adding the extension when it is missing.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace IxvaVan
{
	internal class YE_FindDirectories
	{
		public static string GetMusicFolder(string folder)
		{
			if (string.IsNullOrEmpty(folder))
			{
				return null;
			}

			string[] Modsdir = Directory.GetDirectories(ModManager.ModsBasePathLegacy);
			foreach (string str in Modsdir)
			{
				// If str is a rooted path, Path.Combine drops the segments before it, so the
				// checked path becomes that mod directory plus the folder.
				string folderPath = Path.Combine(Environment.CurrentDirectory, "Mods", str, folder);
				if (SdDirectory.Exists(folderPath))
				{
					return folderPath;
				}
			}
			// This warning appears only when no mod directory holds the folder.
			Debug.LogWarning("Create a folder 'Music' in your mod.");
			return null;
		}

		public static string GetXSettingFile(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				return null;
			}

			string[] Modsdir = Directory.GetDirectories(ModManager.ModsBasePathLegacy);
			foreach (string str in Modsdir)
			{
				string filePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, file);
				if (File.Exists(filePath))
				{
					return filePath;
				}
			}
			return null;
		}

		public static string Modsfolders
		{
			// macOS builds go two levels up from the data path to reach Mods, while other
			// platforms go one level up.
			get => (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXServer) ? Application.dataPath+ "/../../Mods" : Application.dataPath + "/../Mods";
		}

		public static bool HasPrefab(string prefabName)
		{
			if (prefabName == null || prefabName == "")
			{
				return false;
			}

			// Looks only in the mod that contains this assembly. prefabName is used as the full
			// file name, with no extension added.
			string prefabPath = ModManager.GetModForAssembly(Assembly.GetExecutingAssembly()).Path + "/UIAtlases/PrefabImages/" + prefabName;
			if (File.Exists(prefabPath))
			{
				return true;
			}
			return false;
		}
		public static string PrefabView(string prefabName)
		{
			//Path of the vanilla game
			string prefabPath = Path.GetFileName(prefabName) + ".jpg";
			if (prefabPath == null || prefabPath == "")
			{
				return null;
			}

			// Only the file-name part of prefabName is kept, with ".jpg" appended. The game's own
			// POI folder is checked before any mod folder, so a game image takes priority over a
			// mod image of the same name.
			string gameImagePath = Path.Combine(Environment.CurrentDirectory, "Data", "Prefabs", "POIs", prefabPath);
			if (File.Exists(gameImagePath))
			{
				return gameImagePath;
			}
			else
			{
				//Path of mods
				string[] moddirs = Directory.GetDirectories(Modsfolders);
				foreach (string str in moddirs)
				{
					string imagePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "Prefabs","POIs", prefabPath);
					if (File.Exists(imagePath))
					{
						return imagePath;
					}
				}
				return null;
			}
		}

		public static string JournalView(string path, string basename)
		{
			if (path == null || path == "")
            {
				return null;
            }

			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				// The file name is basename followed by path and ".png", so basename "a" and path
				// "b" look for "ab.png" in each mod's UIJournalTip folder.
				string imagePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "UIAtlases", "UIJournalTip", basename + path + ".png");
				if (File.Exists(imagePath))
				{
					return imagePath;
				}
			}
			// The warning is logged only after every mod folder has been checked without a match.
			Debug.LogWarning($"{basename+path}.png preview image not found, I will try to load the image of the mod.");
			return null;
		}

		public static string LoadingTipsView(string path, string basename)
		{
			if (path == null || path == "")
			{
				return null;
			}

			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				string imagePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "UIAtlases", "UILoadingTips", basename + path + ".png");
				if (File.Exists(imagePath))
				{
					return imagePath;
				}
			}
			return null;
		}

		public static string HelpWindowPreview(string path, string basename)
		{
			if (path == null || path == "")
			{
				return null;
			}

			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				string imagePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "UIAtlases", "UIHelpWindow", basename + path + ".png");
				if (File.Exists(imagePath))
				{
					return imagePath;
				}
			}
			return null;
		}

		public static string ChallengeView(string path, string basename)
		{
			if (path == null || path == "")
			{
				return null;
			}

			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				string imagePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "UIAtlases", "UIChallenges", basename + path + ".png");
				if (File.Exists(imagePath))
				{
					return imagePath;
				}
			}
			return null;
		}

		public static string TipView(string path, string basename)
		{
			if (path == null || path == "")
			{
				return null;
			}

			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				string imagePath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "UIAtlases", "UITips", basename + path + ".png");
				if (File.Exists(imagePath))
				{
					return imagePath;
				}
			}

			return null;
		}

		public static string PatchNotesView(string path)
		{
			if (path == null || path == "")
			{
				return null;
			}
			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				// Looks for Config/<path>.xml in each mod folder, in listing order.
				string xmlpath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "Config", path + ".xml");
				if (File.Exists(xmlpath))
				{
					return xmlpath;
				}
			}
			return null;
		}

		public static string CreditsLocations(string credits)
		{
			if (credits == null || credits == "")
			{
				return null;
			}
			string[] moddirs = Directory.GetDirectories(Modsfolders);
			foreach (string str in moddirs)
			{
				string xmlpath = Path.Combine(Environment.CurrentDirectory, "Mods", str, "Config", credits + ".xml");
				if (File.Exists(xmlpath))
				{
					return xmlpath;
				}
			}
			Debug.LogWarning($"Not File Exist, {credits}.xml");
			return null;
		}
		[Obsolete]
		public static string GetModCreditsLocations(string credits)
		{
			if (credits == null || credits == "")
			{
				return null;
			}
			// Uses the path of the mod that contains this assembly rather than searching every mod
			// folder.
			string ModPath = ModManager.GetModForAssembly(Assembly.GetExecutingAssembly()).Path;
			string configspath = Path.Combine(Environment.CurrentDirectory, "Mods", ModPath, "Config", credits + ".xml");
			if (File.Exists(configspath))
			{
				return configspath;
			}
			Debug.LogWarning($"Not File Exist, {credits}.xml");
			return null;
		}
		public static string PatchModPathString(string _pathString)
		{
			// If no token contained, assume no replacements
			if (_pathString.IndexOf('@') < 0)
			{
				// The input itself is not returned when it has no token, so callers get null and
				// must keep their original path.
				return null;
			}

			// Find and extract the mod name from the path
			int modToken = _pathString.IndexOf("@modfolder(", StringComparison.OrdinalIgnoreCase);
			if (modToken < 0)
			{
				return null;
			}

			// Finds the first "):" anywhere in the text. Example: "@modfolder(MyMod):Config/x.xml"
			// gives modToken 0, modNameStart 11 and modNameEnd 16. The mod name is therefore
			// "MyMod" and pathEnd is "Config/x.xml".
			int modNameEnd = _pathString.IndexOf("):", StringComparison.Ordinal);
			int modNameStart = modToken + "@modfolder(".Length;
			string modName = _pathString.Substring(modNameStart, modNameEnd - modNameStart);

			// Now that the mod name has been extracted, find its mod directory
			string pathStart = _pathString.Substring(0, modToken);
			string pathEnd = _pathString.Substring(modNameEnd + 2);
			Mod foundMod = ModManager.GetMod(modName, false);

			if (foundMod != null)
			{
				// The text before the token is kept, and the mod's path and a '/' take the place
				// of the token.
				_pathString = pathStart + foundMod.Path + "/" + pathEnd;
				return _pathString;
			}

			// A name that matches no loaded mod is logged as an error and gives null.
			Debug.LogError("[MODS] Mod reference for a mod that is not loaded: '" + modName + "'");
			return null;
		}

		public static string GetPatchExists(string _file)
		{
			// The literal text "null" is treated the same as a missing name.
			if (_file == null || _file == "null" || _file == string.Empty)
			{
				return null;
			}
			// The check is Contains, not EndsWith, so a name with ".xml" anywhere in it gets no
			// extension added. "patch" becomes "patch.xml".
			if (!_file.Contains(".xml"))
			{
				_file += ".xml";
			}
			// A relative name is resolved against the current working directory.
			if (File.Exists(_file))
			{
				return _file;
			}
			else
			{
				Debug.LogWarning($" [The file does not exist in the location] - {_file}");
				return null;
			}
		}
	}
}
