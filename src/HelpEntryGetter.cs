/*
 * Turns help-entry data into display values for a help window. LoadXml reads entries from an XML
 * file into the shared static journals list. The other methods resolve localized titles and
 * descriptions, preview image names, icon slots and icon background colors, mostly reading
 * attributes from the calling XUiController through YE_Attributes. Icon strings are split by
 * YE_HelpWindowSeparartor helpers and indexed by slot number, and an out-of-range slot gives an
 * empty result.
 */
using System;
using System.Xml.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace IxvaVan
{
	internal class HelpEntryGetter
	{
		public static string GetID(string id)
		{
			return id;
		}
		/// <summary>
		/// With normal_title set, the key is used as is; otherwise "_title" is appended, the same
		/// key form ForTipWindow and JournalEntryTip use for titles.
		/// </summary>
		public static string GetTitle(XUiController xUiController, string title)
		{
			bool showtitle = YE_Attributes.ShowBoolAttributes(xUiController, "normal_title", false);
			if (showtitle)
			{
				return Localization.Get(title, false);
			}
			else
            {
				return Localization.Get(title + "_title", false);
			}
		}
		/// <summary>
		/// Falls back to the title key when no description key is given. With
		/// activate_highlighted_text on, text in parentheses or single angle brackets is wrapped in
		/// the highlight color tag and a closing [-]; for example "(x)" becomes "(" + hexcolor +
		/// "x[-])". GetReplaceKeyNames runs only when both "&lt;&lt;|" and "|&gt;&gt;" are present,
		/// and those markers are then stripped.
		/// </summary>
		public static string GetDescription(XUiController xUiController, string description, string title)
		{
			bool highlighted = YE_Attributes.ShowBoolAttributes(xUiController, "activate_highlighted_text", false);
			string hexcolor = YE_Attributes.ShowColorToHexAttributes(xUiController, "highlighted_text_color", "[FFF200]");
			if (string.IsNullOrEmpty(description))
			{
				if (highlighted)
                {
					if (!Localization.Get(title, false).Contains("<<|") || !Localization.Get(title, false).Contains("|>>"))
						return Localization.Get(title, false).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<", hexcolor).Replace(">", "[-]");

					else
					{
						// The markers are removed before the single "<" and ">" replacements, so
						// their brackets never become color tags.
						return YE_HelpWindowSeparartor.GetReplaceKeyNames(Localization.Get(title, false), hexcolor).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<<|", "").Replace("|>>", "").Replace("<", hexcolor).Replace(">", "[-]");
					}
				}
				
				else
				{
					if (!Localization.Get(title, false).Contains("<<|") || !Localization.Get(title, false).Contains("|>>"))
						return Localization.Get(title, false);

					else
                    {
						return YE_HelpWindowSeparartor.GetReplaceKeyNames(Localization.Get(title, false)).Replace("<<|", "").Replace("|>>", "");
					}
				}
			}

			else
			{
				if (highlighted)
				{
					if (!Localization.Get(description, false).Contains("<<|") || !Localization.Get(description, false).Contains("|>>"))
						return Localization.Get(description, false).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<", hexcolor).Replace(">", "[-]");

					else
					{
						return YE_HelpWindowSeparartor.GetReplaceKeyNames(Localization.Get(description, false), hexcolor).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<<|", "").Replace("|>>", "").Replace("<", hexcolor).Replace(">", "[-]");
					}
				}
                else
                {
					if (!Localization.Get(description, false).Contains("<<|") || !Localization.Get(description, false).Contains("|>>"))
						return Localization.Get(description, false);

					else
                    {
						return YE_HelpWindowSeparartor.GetReplaceKeyNames(Localization.Get(description, false)).Replace("<<|", "").Replace("|>>", "");
					}
				}

			}
		}

		/// <summary>
		/// Without an explicit image, the title is checked as a preview under the base prefix; with
		/// the default prefix, title "Foo" returns "Help_Foo" if found. A missing file gives
		/// "Help_NotFileExists". Only the title path logs a warning, and iconDebug false silences
		/// it.
		/// </summary>
		public static string GetImage(XUiController xUiController, string image, string title, bool iconDebug = true)
		{
			if (string.IsNullOrEmpty(image))
			{
				image = title;
				var previewimagebase = YE_Attributes.ShowStringAttributes(xUiController, "preview_image_base_name", "Help_");
				bool debug = YE_Attributes.ShowBoolAttributes(xUiController, "show_message_on_console", true);
				if (YE_FindDirectories.HelpWindowPreview(image, previewimagebase) != null)
				{
					return previewimagebase + image;
				}
				else
				{
					if (debug && iconDebug)
					{
						Debug.LogWarning(previewimagebase + image + ".png preview image not found");
					}
					return "Help_NotFileExists";
				}
			}
			else
			{
				if (YE_FindDirectories.HelpWindowPreview(image, "") != null)
				{
					return image;
				}
				else
				{
					return "Help_NotFileExists";
				}
			}
		}
		/// <summary>
		/// Unlike GetImage, an explicit image counts as shown without checking that the file
		/// exists.
		/// </summary>
		public static bool ShowImage(XUiController xUiController, string image, string title)
        {
			if (string.IsNullOrEmpty(image))
			{
				image = title;
				var previewimagebase = YE_Attributes.ShowStringAttributes(xUiController, "preview_image_base_name", "Help_");
				
				if (YE_FindDirectories.HelpWindowPreview(image, previewimagebase) != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Returns the raw slot text without localization; if the separated string is "a,b", num 1
		/// gives "b" and num 2 gives "".
		/// </summary>
		public static string GetItemName(string icon, int num)
        {
			var itemicon = YE_HelpWindowSeparartor.GetIconSeparator(icon);
			var icons = itemicon.Split(',');
            if (icons.Length > 0 && icons.Length > num)
            {
				return icons[num];
            }
            else
            {
				return "";
            }
        }
		/// <summary>
		/// An empty value falls back to the entry_icon attribute; a "UGS_" prefix is expanded, so
		/// "UGS_x" becomes "ui_game_symbol_x".
		/// </summary>
		public static string GetEntryIcon(XUiController xUiController, string entryicon)
		{
			if (string.IsNullOrEmpty(entryicon))
			{
				return YE_Attributes.ShowStringAttributes(xUiController, "entry_icon", "ui_game_symbol_pen");
			}
			else
			{
				return entryicon.StartsWith("UGS_") ? entryicon.Replace("UGS_", "ui_game_symbol_") : entryicon;
			}
		}
		/// <summary>
		/// When the entry has no preview image and slot 0 is empty, slot 0 becomes
		/// "Symbol_Help_Folder", which only matters when num is 0. GetImage is called with
		/// iconDebug false so this check logs nothing.
		/// </summary>
		public static string GetIcons(XUiController xUiController, string icon, int num, string image, string title)
		{
			var itemicon = YE_HelpWindowSeparartor.GetIconSeparator(icon);
			var icons = itemicon.Split(',');
			if (icons.Length > 0 && icons.Length > num)
			{
				if(GetImage(xUiController, image, title, false) == "Help_NotFileExists" && icons[0] == "")
                {
					icons[0] = "Symbol_Help_Folder";
				}
				return icons[num];
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// Gives an RGBA string: transparent for out-of-range slots or when GetArrows is true,
		/// opaque white otherwise.
		/// </summary>
		public static string GetIconsBackgroundColor(string icon, int num)
		{
			var itemicon = YE_HelpWindowSeparartor.GetIconSeparator(icon);
			var icons = itemicon.Split(',');
			if (icons.Length > 0 && icons.Length > num)
			{
				if (YE_HelpWindowSeparartor.GetArrows(icons[num]))
                {
					return "0,0,0,0";
				}
                else
                {
					return "255,255,255,255";
				}
			}
			else
			{
				return "0,0,0,0";
			}
		}
		public static string GetTypeIcons(string icon, int num)
        {
			var itemicon = YE_HelpWindowSeparartor.GetTypeIconSeparator(icon);
			var icons = itemicon.Split(',');
			if (icons.Length > 0 && icons.Length > num)
			{
				return icons[num];
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// Static, so every instance shares it; each LoadXml that finds a file clears it, and the
		/// newest file replaces earlier entries.
		/// </summary>
		public static List<HelpEntry> journals = new List<HelpEntry>();
		/// <summary>
		/// Without a file attribute, uses the path PatchNotesView returns for "JournalTip";
		/// otherwise resolves the attribute through PatchModPathString and GetPatchExists. Null
		/// means no file was found.
		/// </summary>
		private string GetFile(XUiController xUiController)
		{
			var xml = YE_Attributes.ShowStringAttributes(xUiController, "file");
			if(xml == null)
            {
				var file = YE_FindDirectories.PatchNotesView("JournalTip");
				if(file != null)
                {
					return file;
                }
			}
			if(xml != null)
            {
				var xmlpath = YE_FindDirectories.PatchModPathString(xml);
				if (xmlpath != null && YE_FindDirectories.GetPatchExists(xmlpath) != null)
				{
					return YE_FindDirectories.GetPatchExists(xmlpath);
				}
			}
			return null;
		}
		/// <summary>
		/// Leaves journals untouched unless the path contains ".xml". Under root/journal/tip, a tip
		/// with a title attribute takes its values from attributes, while one with a name attribute
		/// takes them from image, itemicon and description children, where a later child of the
		/// same kind wins. The title doubles as ID; tips with neither attribute are skipped.
		/// </summary>
		public void LoadXml(XUiController xUiController)
		{
			string window_file = GetFile(xUiController);
			if (window_file == null || window_file == "null" || !window_file.Contains(".xml"))
			{
				return;
			}
			XDocument xmlDocument = XDocument.Load(window_file);
			journals.Clear();
			IEnumerable<XElement> tipElements = xmlDocument.Root.Elements("journal").Elements("tip");
			foreach (XElement tipElement in tipElements)
			{
				if (tipElement.HasAttribute("title"))
				{
					journals.Add(new HelpEntry
					{
						Title = tipElement.GetAttribute("title"),
						ID = tipElement.GetAttribute("title"),
						Image = tipElement.HasAttribute("image") ? tipElement.GetAttribute("image") : "",
						ItemIcons = tipElement.HasAttribute("itemicons") ? tipElement.GetAttribute("itemicons") : "",
						Description = tipElement.HasAttribute("description") ? tipElement.GetAttribute("description") : "",
						EntryIcon = tipElement.HasAttribute("icon") ? tipElement.GetAttribute("icon") : "",
					});
					continue;
				}
                else
                {
					if (tipElement.HasAttribute("name"))
					{
						string myimage = "";
						string myitemicons = "";
						string mydesc = "";
						foreach (var childElement in tipElement.Elements())
						{
							if (childElement.Name == "image")
							{
								myimage = childElement.HasAttribute("image") ? childElement.GetAttribute("image") : "";
							}
							if (childElement.Name == "itemicon")
							{
								myitemicons = childElement.HasAttribute("icons") ? childElement.GetAttribute("icons") : "";
							}
							if (childElement.Name == "description")
							{
								mydesc = childElement.HasAttribute("description") ? childElement.GetAttribute("description") : "";
							}
						}

						journals.Add(new HelpEntry
						{
							Title = tipElement.GetAttribute("name"),
							ID = tipElement.GetAttribute("name"),
							Image = myimage,
							ItemIcons = myitemicons,
							Description = mydesc,
							EntryIcon = tipElement.HasAttribute("icon") ? tipElement.GetAttribute("icon") : "",
						});

					}
				}
			}
		}
	}
}
