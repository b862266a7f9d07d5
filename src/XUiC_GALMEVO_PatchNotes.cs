/*
 * Builds a patch-notes block from an XML file each time the window opens, and exposes it through
 * the patchnotesxml binding. Each root > version element contributes a header built from value or
 * a localization key, plus an optional date, followed by one entry per child element. Two separate
 * switches choose localization: find_localization_title for headers and find_localization for
 * child lines. The collected text is split on newlines and passed, with the line limit and closing
 * text, to GetArrayToString. A missing or non-XML file gives an error line instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_PatchNotes : XUiController
    {
        /// <summary>
        /// Set by find_localization; affects child lines only, not version headers.
        /// </summary>
        private bool tolocal = false;

        /// <summary>
        /// Set by find_localization_title; affects version headers only.
        /// </summary>
        private bool translationtitle = false;

        /// <summary>
        /// Default line limit of 12, overridden by patch_max_line.
        /// </summary>
        private int notesMaxLine = 12;

        private string endtextvalue = "- and more.......";
  
        private string file;

        private string patchNotesText;
        public override void OnOpen()
        {
            base.OnOpen();
            // The file is read again on every open.
            getPatchTextXml();
            RefreshBindings(false);
        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            switch (bindingName)
            {
                case "patchnotesxml":
                    value = patchNotesText;
                    return true;
                default:
                    return base.GetBindingValue(ref value, bindingName);
            }
        }
        public override bool ParseAttribute(string _name, string _value, XUiController _parent)
        {
            if (_name == "file")
            {
                file = _value;
                return true;
            }
            if (_name == "patch_max_line")
            {
                // int.Parse throws on non-numeric input.
                notesMaxLine = int.Parse(_value);
                return true;
            }
            if (_name == "find_localization")
            {
                tolocal = StringParsers.ParseBool(_value, 0, -1, true);
                return true;
            }
            if (_name == "find_localization_title")
            {
                translationtitle = StringParsers.ParseBool(_value, 0, -1, true);
                return true;
            }
            if (_name == "end_text")
            {
                endtextvalue = _value;
                return true;
            }

            return base.ParseAttribute(_name, _value, _parent);
        }

        /// <summary>
        /// Without a file attribute, uses the PatchNotesView("PatchNotes") location. Otherwise
        /// resolves the file attribute through PatchModPathString and checks it with
        /// GetPatchExists. Returns null when neither gives a path.
        /// </summary>
        private string GetFile()
        {
            if (file == null)
            {
                string patch_notes_view = YE_FindDirectories.PatchNotesView("PatchNotes");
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

        private void getPatchTextXml()  
        {
            string filePath = GetFile();

            // Null, the literal "null" or a path without ".xml" all count as missing.
            if (filePath == null || filePath == "null" || filePath.Contains(".xml") == false)
            {
                Debug.LogWarning(this.file + "  [The file does not exist]");
                patchNotesText = "[Patch Notes Error] The file does not exist...";
                return;
            }
            string notesText = string.Empty;

            XDocument xDocument = XDocument.Load(filePath);

            // Only version elements directly under the root are read, in document order.
            IEnumerable<XElement> versions = xDocument.Root.Elements("version");

            foreach (XElement version in versions)
            {
                // A header without localization needs value; the date is appended when present.
                if (translationtitle == false)
                {
                    if (version.HasAttribute("value"))
                    {
                        if (version.HasAttribute("date"))
                        {
                            // Newlines are removed from the coloured version text, so the date
                            // follows it on the same line.
                            notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "value", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(version, "datecolor", "date", false);
                        }
                        else
                        {
                            notesText += YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "value", false);
                        }
                    }
                }
                else
                {
                    // Localized header: uses the key when it is non-empty and known to
                    // Localization, otherwise falls back to value. A version with neither still
                    // contributes its child lines.
                    if (version.HasAttribute("localization") && version.GetAttribute("localization") != string.Empty)
                    {
                        if (Localization.Exists(version.GetAttribute("localization"), false))
                        {
                            if (version.HasAttribute("date"))
                            {
                                notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "localization", true).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(version, "datecolor", "date", false);
                            }
                            else
                            {
                                notesText += YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "localization", true);
                            }
                        }
                        else
                        {
                            if (version.HasAttribute("value"))
                            {
                                if (version.HasAttribute("date"))
                                {
                                    notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "value", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(version, "datecolor", "date", false);
                                }
                                else
                                {
                                    notesText += YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "value", false);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (version.HasAttribute("value"))
                        {
                            if (version.HasAttribute("date"))
                            {
                                notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "value", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(version, "datecolor", "date", false);
                            }
                            else
                            {
                                notesText += YE_Attributes.ShowColorPatchNotesAttributes(version, "color", "value", false);
                            }
                        }
                    }
                }
                // Child lines are added whether or not a header was added, and every child element
                // counts, whatever its tag name.
                foreach (XElement item in version.Elements())
                {
                    if (tolocal == false)
                    {
                        if (item.HasAttribute("value"))
                        {
                            notesText += YE_Attributes.ShowColorPatchNotesAttributes(item, "color", "value", false);
                        }
                    }
                    else
                    {
                        // Same fallback as headers: a known key first, then value; otherwise the
                        // child adds nothing.
                        if (item.HasAttribute("localization") && item.GetAttribute("localization") != string.Empty)
                        {
                            if (Localization.Exists(item.GetAttribute("localization"), false))
                            {
                                notesText += YE_Attributes.ShowColorPatchNotesAttributes(item, "color", "localization", true);
                            }
                            else
                            {
                                if (item.HasAttribute("value"))
                                {
                                    notesText += YE_Attributes.ShowColorPatchNotesAttributes(item, "color", "value", false);
                                }
                            }
                        }
                        else
                        {
                            if (item.HasAttribute("value"))
                            {
                                notesText += YE_Attributes.ShowColorPatchNotesAttributes(item, "color", "value", false);
                            }
                        }
                    }
                }

            }
            // Split yields at least one element even for empty text, so patchNotesText is always
            // set on this path.
            string[] lines = notesText.Split('\n');

            if (lines.Length != 0)
            {
                patchNotesText = YourEndGlobalSettings.GetArrayToString(lines, notesMaxLine, endtextvalue);
            }
        }
    }
}
