/*
 * Shows a pageable list of journal tips read from an XML file. Init resolves the file and fills
 * the journals list. OnOpen picks the starting tip from the saved loading-tip preference, and
 * Update pages with the tip forward and back actions while no video plays. cycle moves the shared
 * currentTipIndex with wraparound and marks the controller dirty, so the next Update refreshes
 * every binding. GetBindingValue turns the current entry into a localized title and description,
 * an image name and numbered icon values, and OnClose saves the index back to the same preference.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace IxvaVan;

internal class XUiC_NewTest : XUiController
{
	public struct JournalsInfo
	{
		public string Title;

		public string Description;

		public string Image;

		public string Icons;
	}

	/// <summary>
	/// A value of -1 means no tip is selected. The binding getters then return empty or "false"
	/// values.
	/// </summary>
	private int currentTipIndex = -1;

	private bool showTips = false;

	private string file;

	private List<JournalsInfo> journals = new List<JournalsInfo>();

	private AudioClip browseSound;

	public override void Init()
	{
		base.Init();
		LoadXml();
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// Paging is allowed only when the list is non-empty and no video is playing.
		if (showTips && !XUiC_VideoPlayer.IsVideoPlaying)
		{
			if (base.xui.playerUI.playerInput.PermanentActions.PageTipsForward.WasPressed)
			{
				cycle(1);
			}
			else if (base.xui.playerUI.playerInput.PermanentActions.PageTipsBack.WasPressed)
			{
				cycle(-1);
			}
		}
		if (IsDirty)
		{
			// Forces all bindings so that every numbered icon and hasicon binding is re-read.
			RefreshBindings(_forceAll: true);
			IsDirty = false;
		}
	}

	public void cycle(int _increment)
	{
		// Wraps around. With 3 tips, index 2 plus 1 becomes 0, and index 0 minus 1 becomes 2.
		currentTipIndex += _increment;
		if (currentTipIndex >= journals.Count)
		{
			currentTipIndex = 0;
		}
		else if (currentTipIndex < 0)
		{
			currentTipIndex = journals.Count - 1;
		}
		if (browseSound != null)
		{
			Audio.Manager.PlayXUiSound(browseSound, 1f);
		}
		IsDirty = true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		showTips = journals.Count > 0;
		// Resumes after the last saved tip. With 5 tips and a saved value of 4, the index becomes
		// 5 and then wraps to 0. With an empty list, the clamp upper bound is -1, so the index
		// ends at -1.
		currentTipIndex = GamePrefs.GetInt(EnumGamePrefs.LoadingTipLast) + 1;
		if (currentTipIndex >= journals.Count)
		{
			currentTipIndex = 0;
		}
		currentTipIndex = Mathf.Clamp(currentTipIndex, 0, journals.Count - 1);
		RefreshBindings(_forceAll: true);
		base.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.All);
	}

	public override void OnClose()
	{
		base.OnClose();
		// Shares the preference with the loading tips, so the next open continues after this tip.
		GamePrefs.Set(EnumGamePrefs.LoadingTipLast, currentTipIndex);
		base.xui.playerUI.CursorController.SetCursorHidden(isHidden: false);
	}

	public override bool ParseAttribute(string _name, string _value, XUiController _parent)
	{
		if (_name == "browse_sound")
		{
			// The clip arrives through a callback, so browseSound may still be null; cycle checks
			// for that.
			base.xui.LoadData(_value, delegate(AudioClip _o)
			{
				browseSound = _o;
			});
			return true;
		}
		if (_name == "file")
		{
			file = _value;
			return true;
		}
		return base.ParseAttribute(_name, _value, _parent);
	}

	public override bool GetBindingValue(ref string _value, string _bindingName)
	{
		switch (_bindingName)
		{
		case "index":
			_value = (currentTipIndex + 1).ToString();
			return true;
		case "count":
			_value = journals.Count.ToString();
			return true;
		case "show_tips":
			_value = showTips.ToString();
			return true;
		case "title":
			_value = ((currentTipIndex >= 0) ? GetTitle(journals[currentTipIndex].Title) : "");
			return true;
		case "description":
			_value = ((currentTipIndex >= 0) ? GetDescription(journals[currentTipIndex].Description, journals[currentTipIndex].Title) : "");
			return true;
		case "image":
			_value = ((currentTipIndex >= 0) ? GetImage(journals[currentTipIndex].Image, journals[currentTipIndex].Title) : "");
			return true;
		default:
			if (_bindingName.StartsWith("icon"))
			{
				if (currentTipIndex < 0)
				{
					_value = "";
				}
				else
				{
					// The suffix must parse as an integer. For example, "icon2" becomes index 1,
					// which is the second comma-separated icon.
					int iconIndex = int.Parse(_bindingName.Replace("icon", "")) - 1;
					_value = GetIcons(journals[currentTipIndex].Icons, iconIndex);
				}
				return true;
			}
			if (_bindingName.StartsWith("hasicon"))
			{
				if (currentTipIndex < 0)
				{
					_value = "false";
				}
				else
				{
					int iconIndex = int.Parse(_bindingName.Replace("hasicon", "")) - 1;
					_value = ((!string.IsNullOrEmpty(GetIcons(journals[currentTipIndex].Icons, iconIndex))) ? "true" : "false");
				}
				return true;
			}
			return base.GetBindingValue(ref _value, _bindingName);
		}
	}

	private string GetTitle(string title)
	{
		// The localization key is the title plus "_title". GetDescription falls back to the bare
		// title as its key.
		return Localization.Get(title + "_title");
	}

	private string GetDescription(string description, string title)
	{
		if (string.IsNullOrEmpty(description))
		{
			return Localization.Get(title);
		}
		return Localization.Get(description);
	}

	private string GetImage(string image, string title)
	{
		if (string.IsNullOrEmpty(image))
		{
			// When no image is given, the name is the base name plus the title, for example "JTP_"
			// plus "Crafting". If no preview is found, it returns "JTP_NotFileExists".
			image = title;
			string imageBaseName = YE_Attributes.ShowStringAttributes(this, "preview_image_base_name", "JTP_");
			bool show_image_missing_warning = YE_Attributes.ShowBoolAttributes(this, "show_message_on_console", true);
			if (YE_FindDirectories.HelpWindowPreview(image, imageBaseName) != null)
			{
				return imageBaseName + image;
			}
			if (show_image_missing_warning)
			{
				Debug.LogWarning(imageBaseName + image + ".png preview image not found");
			}
			return "JTP_NotFileExists";
		}
		return image;
	}

	private string GetIcons(string icon, int index)
	{
		string[] icons = icon.Split(',');
		if (icons.Length != 0)
		{
			// An index past the last entry gives "". For example, "a,b" with index 2 returns "".
			if (icons.Length <= index)
			{
				return "";
			}
			return icons[index];
		}
		return icon;
	}

	private string GetFile()
	{
		// Without a file attribute, it looks up the "JournalTip2" default. With one, it resolves
		// the path through the YE_FindDirectories helpers and returns null if that fails.
		if (file == null)
		{
			string patch_notes_view = YE_FindDirectories.PatchNotesView("JournalTip2");
			if (patch_notes_view != null)
			{
				return patch_notes_view;
			}
		}
		if (file != null)
		{
			string path = YE_FindDirectories.PatchModPathString(file);
			if (path != null && YE_FindDirectories.GetPatchExists(path) != null)
			{
				return YE_FindDirectories.GetPatchExists(path);
			}
		}
		return null;
	}

	public void LoadXml()
	{
		string filePath = GetFile();
		// Requires a path containing ".xml" that is not the literal text "null".
		if (filePath != null && !(filePath == "null") && filePath.Contains(".xml"))
		{
			XDocument xDocument = XDocument.Load(filePath);
			journals.Clear();
			// Collects tip elements under every journal element of the root.
			foreach (XElement item in xDocument.Root.Elements("journal").Elements("tip"))
			{
				// The first three branches cover a title with exactly one of image, icons or
				// description, and set the other fields to "". The last branch takes every other
				// combination. Tips without a title are skipped.
				if (item.HasAttribute("title") && item.HasAttribute("image") && !item.HasAttribute("icons") && !item.HasAttribute("description"))
				{
					journals.Add(new JournalsInfo
					{
						Title = item.GetAttribute("title"),
						Image = item.GetAttribute("image"),
						Icons = "",
						Description = ""
					});
				}
				else if (item.HasAttribute("title") && !item.HasAttribute("image") && item.HasAttribute("icons") && !item.HasAttribute("description"))
				{
					journals.Add(new JournalsInfo
					{
						Title = item.GetAttribute("title"),
						Image = "",
						Icons = item.GetAttribute("icons"),
						Description = ""
					});
				}
				else if (item.HasAttribute("title") && !item.HasAttribute("image") && !item.HasAttribute("icons") && item.HasAttribute("description"))
				{
					journals.Add(new JournalsInfo
					{
						Title = item.GetAttribute("title"),
						Image = "",
						Icons = "",
						Description = item.GetAttribute("description")
					});
				}
				else if (item.HasAttribute("title"))
				{
					journals.Add(new JournalsInfo
					{
						Title = item.GetAttribute("title"),
						Image = item.GetAttribute("image"),
						Icons = item.GetAttribute("icons"),
						Description = item.GetAttribute("description")
					});
				}
			}
			return;
		}
		// The list keeps its previous contents when no usable file is found.
		Debug.LogWarning(filePath + " [The file does not exist]");
	}
}
