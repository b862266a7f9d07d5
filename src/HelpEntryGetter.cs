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
						var Texts = Localization.Get(title, false);
						return Texts = YE_HelpWindowSeparartor.GetReplaceKeyNames(Texts, hexcolor).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<<|", "").Replace("|>>", "").Replace("<", hexcolor).Replace(">", "[-]");
					}
				}
				
				else
				{
					if (!Localization.Get(title, false).Contains("<<|") || !Localization.Get(title, false).Contains("|>>"))
						return Localization.Get(title, false);

					else
                    {
						var Texts = Localization.Get(title, false);
						return Texts = YE_HelpWindowSeparartor.GetReplaceKeyNames(Texts).Replace("<<|", "").Replace("|>>", "");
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
						var Texts = Localization.Get(description, false);
						return Texts = YE_HelpWindowSeparartor.GetReplaceKeyNames(Texts, hexcolor).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<<|", "").Replace("|>>", "").Replace("<", hexcolor).Replace(">", "[-]");
					}
				}
                else
                {
					if (!Localization.Get(description, false).Contains("<<|") || !Localization.Get(description, false).Contains("|>>"))
						return Localization.Get(description, false);

					else
                    {
						var Texts = Localization.Get(description, false);
						return Texts = YE_HelpWindowSeparartor.GetReplaceKeyNames(Texts).Replace("<<|", "").Replace("|>>", "");
					}
				}

			}
		}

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
		public static string GetEntryIcon(XUiController xUiController, string entryicon)
		{
			if (string.IsNullOrEmpty(entryicon))
			{
				var entryIcon = YE_Attributes.ShowStringAttributes(xUiController, "entry_icon", "ui_game_symbol_pen");
				return entryIcon;
			}
			else
			{
				return entryicon.StartsWith("UGS_") ? entryicon.Replace("UGS_", "ui_game_symbol_") : entryicon;
			}
		}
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
		public static List<HelpEntry> journals = new List<HelpEntry>();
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
		public void LoadXml(XUiController xUiController)
		{
			string window_file = GetFile(xUiController);
			if (window_file == null || window_file == "null" || !window_file.Contains(".xml"))
			{
				return;
			}
			XDocument _xmlfile = XDocument.Load(window_file);
			journals.Clear();
			IEnumerable<XElement> elements1 = _xmlfile.Root.Elements("journal").Elements("tip");
			foreach (XElement element1 in elements1)
			{
				if (element1.HasAttribute("title"))
				{
					journals.Add(new HelpEntry
					{
						Title = element1.GetAttribute("title"),
						ID = element1.GetAttribute("title"),
						Image = element1.HasAttribute("image") ? element1.GetAttribute("image") : "",
						ItemIcons = element1.HasAttribute("itemicons") ? element1.GetAttribute("itemicons") : "",
						Description = element1.HasAttribute("description") ? element1.GetAttribute("description") : "",
						EntryIcon = element1.HasAttribute("icon") ? element1.GetAttribute("icon") : "",
					});
					continue;
				}
                else
                {
					if (element1.HasAttribute("name"))
					{
						string myimage = "";
						string myitemicons = "";
						string mydesc = "";
						foreach (var element2 in element1.Elements())
						{
							if (element2.Name == "image")
							{
								myimage = element2.HasAttribute("image") ? element2.GetAttribute("image") : "";
							}
							if (element2.Name == "itemicon")
							{
								myitemicons = element2.HasAttribute("icons") ? element2.GetAttribute("icons") : "";
							}
							if (element2.Name == "description")
							{
								mydesc = element2.HasAttribute("description") ? element2.GetAttribute("description") : "";
							}
						}

						journals.Add(new HelpEntry
						{
							Title = element1.GetAttribute("name"),
							ID = element1.GetAttribute("name"),
							Image = myimage,
							ItemIcons = myitemicons,
							Description = mydesc,
							EntryIcon = element1.HasAttribute("icon") ? element1.GetAttribute("icon") : "",
						});

					}
				}
			}
		}
	}
}
