/*
 * Resolves display values for loading-tip entries the way HelpEntryGetter does for help entries,
 * but with the "LTP_" preview prefix and LoadingTipsView for file checks. Item names are localized
 * when a key exists, icon backgrounds read the iconbg_color attribute, and descriptions read
 * highlighted_text and skip the "<<|" marker handling.
 */
using System;
using UnityEngine;

namespace IxvaVan
{
	internal class LoadingTipsGetter
	{
		/// <summary>
		/// The slot text is used as a localization key; a key with no entry gives an empty string
		/// rather than the raw text.
		/// </summary>
		public static string GetItemName(string icon, int num)
		{
			var itemicon = YE_HelpWindowSeparartor.GetIconSeparator(icon);
			var icons = itemicon.Split(',');
			if (icons.Length > 0 && icons.Length > num)
			{
				return Localization.Exists(icons[num],false) ? Localization.Get(icons[num], false) : "";
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// With no explicit image and the default prefix, title "Foo" gives "LTP_Foo" when
		/// LoadingTipsView finds it, otherwise "LTP_NotFileExists" with an optional console
		/// warning.
		/// </summary>
		public static string GetImage(XUiController xUiController, string image, string title, bool iconDebug = true)
		{
			if (string.IsNullOrEmpty(image))
			{
				var previewimagebase = YE_Attributes.ShowStringAttributes(xUiController, "preview_image_base_name", "LTP_");
				bool debug = YE_Attributes.ShowBoolAttributes(xUiController, "show_message_on_console", true);
				if (YE_FindDirectories.LoadingTipsView(title, previewimagebase) != null)
				{
					return previewimagebase + title;
				}
				else
				{
					if (debug && iconDebug)
					{
						UnityEngine.Debug.LogWarning(previewimagebase + title + ".png preview image not found");
					}
					return "LTP_NotFileExists";
				}
			}
			else
			{
				if (YE_FindDirectories.LoadingTipsView(image, "") != null)
				{
					return image;
				}
				else
				{
					return "LTP_NotFileExists";
				}
			}
		}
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
		public static string GetIcons(XUiController xUiController, string icon, int num, string image, string title)
		{
			var itemicon = YE_HelpWindowSeparartor.GetIconSeparator(icon);
			var icons = itemicon.Split(',');
			if (icons.Length > 0 && icons.Length > num)
			{
				// This comparison must match GetImage's fallback name for the folder placeholder
				// to appear.
				if (GetImage(xUiController, image, title, false) == "LTP_NotFileExists" && icons[0] == "")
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
		/// Non-arrow slots use the iconbg_color attribute, opaque white by default; arrows and
		/// out-of-range slots are transparent.
		/// </summary>
		public static string GetIconsBackgroundColor(string icon, int num, XUiController xUiController)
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
					return YE_Attributes.ShowStringAttributes(xUiController, "iconbg_color", "255,255,255,255");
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
		/// Parameters run title then description, the reverse of HelpEntryGetter.GetDescription.
		/// </summary>
		public static string GetDescription(XUiController xUiController, string title, string description)
		{
			bool highlighted = YE_Attributes.ShowBoolAttributes(xUiController, "highlighted_text", false);
			string hexcolor = YE_Attributes.ShowColorToHexAttributes(xUiController, "highlighted_text_color", "[FFF200]");
			if (string.IsNullOrEmpty(description))
			{
				if (highlighted)
				{
					return Localization.Get(title, false).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<", hexcolor).Replace(">", "[-]");
				}
				else
				{
					return Localization.Get(title, false);
				}
			}
			else
			{
				if (highlighted)
				{
					return Localization.Get(description, false).Replace("(", "(" + hexcolor).Replace(")", "[-])").Replace("<", hexcolor).Replace(">", "[-]");
				}
				else
				{
					return Localization.Get(description, false);
				}
			}
		}


		/// <summary>
		/// Checks the title-based preview first even when an explicit image is given, and either
		/// file existing counts as shown.
		/// </summary>
		public static bool ShowImage(XUiController xUiController, string title, string myimage)
		{
			var previewimagebase = YE_Attributes.ShowStringAttributes(xUiController, "preview_image_base_name", "LTP_");
			if (YE_FindDirectories.LoadingTipsView(title, previewimagebase) != null)
			{
				return true;
			}
            else if (YE_FindDirectories.LoadingTipsView(myimage, "") != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
