/*
 * Shows one localized journal tip at a time, with a title, body text and an optional preview
 * image, and pages forward or back with the tip-page keys. Init loads tip keys from an XML file
 * into a list that every instance shares. OnOpen resumes from the index stored in the
 * loading-screen hint preference, and OnClose writes the current index back, so the tip position
 * carries across openings. Paging only marks the controller dirty, and Update refreshes the
 * bindings on the next frame. GetBindingValue turns the current key into localized strings and
 * image names.
 */
using Audio;
using InControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;


namespace IxvaVan
{
    internal class XUiC_GALMEVO_JournalTipScreen : XUiController
    {
        /// <summary>
        /// Static, so every instance shares one list. Each Init clears and refills it when a file
        /// is found, and leaves the old contents in place when none is.
        /// </summary>
        private static readonly List<string> tips = new List<string>();

        /// <summary>
        /// Zero-based position in tips. It is -1 when the list is empty (see OnOpen), and the
        /// bindings check for that before indexing.
        /// </summary>
        private int currentTipIndex = -1;

        /// <summary>
        /// Set on open only when tips has entries, so Update never pages through an empty list.
        /// </summary>
        private bool showTips = false;

        private string file;

        /// <summary>
        /// Stays null until the browse_sound clip finishes loading, or for good when no attribute
        /// is given; cycle then plays no sound.
        /// </summary>
        private AudioClip browseSound;

        public override void Init()
        {
            base.Init();
            LoadXml();
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            // Paging keys are ignored while a video is playing.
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
            // cycle only sets IsDirty; the binding refresh happens here on the following frame.
            if (IsDirty)
            {
                RefreshBindings(true);
                IsDirty = false;
            }
        }

        /// <summary>
        /// Moves by _increment and wraps at both ends: with 5 tips, index 4 plus 1 gives 0, and
        /// index 0 minus 1 gives 4. A step that passes the end lands on 0 rather than wrapping by
        /// the remainder.
        /// </summary>
        public void cycle(int _increment)
        {
            currentTipIndex += _increment;
            if (currentTipIndex >= tips.Count)
            {
                currentTipIndex = 0;
            }
            else if (currentTipIndex < 0)
            {
                currentTipIndex = tips.Count - 1;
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
            showTips = (tips.Count > 0);
            // Starts one after the saved index so each opening shows the next tip: a saved 3 with
            // 4 tips gives 4, which wraps to 0.
            currentTipIndex = GamePrefs.GetInt(EnumGamePrefs.LoadingScreenHint) + 1;
            if (currentTipIndex >= tips.Count)
            {
                currentTipIndex = 0;
            }
            // With an empty list the index is 0 here, and Mathf.Clamp(0, 0, -1) returns the max,
            // -1, which the bindings treat as no tip.
            currentTipIndex = Mathf.Clamp(currentTipIndex, 0, tips.Count - 1);
            RefreshBindings(true);
            xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
        }

        public override void OnClose()
        {
            base.OnClose();
            // Stores the shown index so the next OnOpen continues from the tip after it.
            GamePrefs.Set(EnumGamePrefs.LoadingScreenHint, currentTipIndex);
            base.xui.playerUI.CursorController.SetCursorHidden(false);
        }

        public override bool ParseAttribute(string _name, string _value, XUiController _parent)
        {
            if (_name == "browse_sound")
            {
                // The clip loads through xui.LoadData and is assigned in the callback, so
                // browseSound may only be set after parsing returns.
                base.xui.LoadData(_value, delegate (AudioClip _o)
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
                    // One-based for display; shows 0 when the index is -1.
                    _value = (currentTipIndex + 1).ToString();
                    return true;
                case "count":
                    _value = tips.Count.ToString();
                    return true;
                case "title":
                    // The title's localization key is the tip key plus "_title".
                    _value = ((currentTipIndex >= 0) ? Localization.Get(tips[currentTipIndex] + "_title", false) : "");
                    return true;
                case "show_tips":
                    _value = showTips.ToString();
                    return true;
                case "text":
                    _value = ((currentTipIndex >= 0) ? Localization.Get(tips[currentTipIndex], false) : "");
                    return true;
                case "tipsimage":
                    if (currentTipIndex < 0)
                        {
                           _value = "";
                        }
                    else
                        {
                            try
                            {
                            string Name = tips[currentTipIndex];
                            // The image prefix comes from the tips_image_base_name attribute,
                            // default "LTP_". A tip keyed X gives the image name LTP_X when
                            // LoadingTipsView finds it.
                            string imageBaseName = YE_Attributes.ShowStringAttributes(this, "tips_image_base_name", "LTP_");
                            bool showMessageOnConsole = YE_Attributes.ShowBoolAttributes(this, "show_message_on_console", true);
                            if (YE_FindDirectories.LoadingTipsView(Name, imageBaseName) != null)
                            {
                               _value = imageBaseName + Name;
                            }
                            else
                            {
                            // Fallback image name used when no preview is found. The console
                            // warning can be turned off with show_message_on_console.
                            _value = "LTP_NotFileExists";
                            if (showMessageOnConsole == true)
                            {
                                Debug.LogWarning(imageBaseName + tips[currentTipIndex] + ".png preview image not found");
                            }
                            }
                        }
                        catch (Exception ex)
                        {
                        // Any exception during the lookup yields a separate fallback name and is
                        // logged, so the binding refresh carries on.
                        _value = "LTP_NotFileExistsCatch";
                        Debug.Log("Is showing the image of te Catch: " + ex);
                        }
                    }
                    return true;
                case "titlekeyname":
                if (currentTipIndex < 0)
                    {
                        _value = "";
                    }
                    else
                    {
                        string Name = tips[currentTipIndex];
                        string imageBaseName = YE_Attributes.ShowStringAttributes(this, "tips_image_base_name", "LTP_");
                        if (YE_FindDirectories.LoadingTipsView(Name, imageBaseName) == null)
                        {
                         // Shows the expected image file name, tinted by the colour tag, only
                         // while that image is missing; the value is empty once the image exists.
                         _value = "[48FFF3]Required Image Name[-]: " + imageBaseName + Name + ".png";
                        }
                        else
                        {
                        _value = "";
                        }
                    }
                    return true;
            }
            return base.GetBindingValue(ref _value, _bindingName);
        }



        /// <summary>
        /// Without a file attribute, asks PatchNotesView for the JournalTip location. With one,
        /// resolves it through PatchModPathString and returns the GetPatchExists result. Returns
        /// null when neither gives a path.
        /// </summary>
        private string GetFile()
        {
            if (file == null)
            {
                string patch_notes_view = YE_FindDirectories.PatchNotesView("JournalTip");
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
            // Rejects null, the literal text "null" and any path lacking ".xml"; tips then stays
            // as it was.
            if (filePath == null || filePath == "null" || filePath.Contains(".xml") == false)
            {
                Debug.LogWarning(filePath + " [The file does not exist]");
                return;
            }
            XDocument xDocument = XDocument.Load(filePath);
            tips.Clear();
            // Reads root > journal > tip elements and keeps each key attribute in document order;
            // entries without a key are skipped.
            IEnumerable<XElement> source = xDocument.Root.Elements("journal");
            foreach (XElement item in source.Elements("tip"))
            {
                if (!item.HasAttribute("key"))
                {
                    Debug.LogWarning("Loading tips entry is missing file attribute, skipping.");
                    continue;
                }
                tips.Add(item.GetAttribute("key"));
            }
    }
    }
}
