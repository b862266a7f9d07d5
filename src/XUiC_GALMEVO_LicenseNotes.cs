/*
 * Builds a block of license text from an XML file each time the window opens, and exposes it
 * through the licensenotesxml binding. ParseAttribute sets the file, whether localization keys are
 * used, the line limit and the closing text. OnOpen then calls GetLicenseNotes, which resolves the
 * file, joins one coloured string per license entry and hands the split lines to GetArrayToString.
 * When no usable file is found, the binding shows an error line instead.
 */
using InControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_LicenseNotes : XUiController
    {
        /// <summary>
        /// Set by find_localization. When true, entries use their localization key if it exists and
        /// fall back to value otherwise.
        /// </summary>
        private bool translationoflicense = false;

        /// <summary>
        /// Line limit passed to GetArrayToString together with endtextvalue; set by
        /// license_max_line.
        /// </summary>
        private int licenceMaxLine = 6;

        private string endtextvalue = "* and more...";
        private string file;

        private string licenseText;
        public override void OnOpen()
        {
            base.OnOpen();
            // The XML is read again on every open, so changes to the file show on the next
            // opening.
            GetLicenseNotes();
            RefreshBindings(false);
        }


        public override bool GetBindingValue(ref string value, string bindingName)
        {
            switch (bindingName)
            {
                case "licensenotesxml":
                    value = licenseText;
                    return true;
                default:
                    return base.GetBindingValue(ref value, bindingName);
            }
        }
        public override bool ParseAttribute(string attribute, string value, XUiController parent)
        {
            if (attribute != null)
            {
                switch (attribute)
                {
                    case "file":
                        file = value;
                        return true;
                    case "find_localization":
                        translationoflicense = StringParsers.ParseBool(value, 0, -1, true);
                        return true;
                    case "end_text":
                        endtextvalue = value;
                        return true;
                    case "license_max_line":
                        // int.Parse throws on a non-numeric value.
                        licenceMaxLine = int.Parse(value);
                        return true;
                    default:
                        return base.ParseAttribute(attribute, value, parent);
                }
            }
            // A null attribute name is reported as not handled.
            return false;
        }

        /// <summary>
        /// Without a file attribute, uses the PatchNotesView("LicenseNotes") location. Otherwise
        /// resolves the file attribute through PatchModPathString and GetPatchExists. Returns null
        /// when neither gives a path.
        /// </summary>
        private string GetFile()
        {
            if (file == null)
            {
                string patch_notes_view = YE_FindDirectories.PatchNotesView("LicenseNotes");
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
        private void GetLicenseNotes()
            {
            string filePath = GetFile();
            // Null, the literal "null" or a path without ".xml" all count as missing. The warning
            // logs the file attribute, which may be null.
            if (filePath == null || filePath == "null" || filePath.Contains(".xml") == false)
            {
                Debug.LogWarning(this.file + " [The file does not exist]");
                licenseText = "[License Notes Error] The file does not exist...";
                return;
            }
            string notesText = string.Empty;
            XDocument xDocument = XDocument.Load(filePath);
            // Every child element of each root > licenses element is one entry, whatever its tag
            // name.
            IEnumerable<XElement> licenses = xDocument.Root.Elements("licenses");
            foreach (XElement license in licenses.Elements())
            {

                // Without localization, only entries that carry value are shown; entries with only
                // a localization key are skipped.
                if (translationoflicense == false)
                {
                    if (license.HasAttribute("value"))
                    {
                        if (license.HasAttribute("title"))
                        {
                            // Newlines are stripped from the coloured title, so the value text
                            // follows it directly.
                            notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(license, "titlecolor", "title", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "value", false);
                        }
                        else
                        {
                            notesText += YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "value", false);
                        }
                    }
                }
                else
                {
                    // Localization path: an empty or unknown key falls back to value, and an entry
                    // with neither adds nothing.
                    if (license.HasAttribute("localization") && license.GetAttribute("localization") != string.Empty)
                    {
                        if (Localization.Exists(license.GetAttribute("localization"), false))
                        {
                            if (license.HasAttribute("title"))
                            {
                                notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(license, "titlecolor", "title", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "localization", true);
                            }
                            else
                            {
                                notesText += YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "localization", true);
                            }
                        }
                        else
                        {
                            if (license.HasAttribute("value"))
                            {
                                if (license.HasAttribute("title"))
                                {
                                    notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(license, "titlecolor", "title", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "value", false);
                                }
                                else
                                {
                                    notesText += YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "value", false);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (license.HasAttribute("value"))
                        {
                            if (license.HasAttribute("title"))
                            {
                                notesText = notesText + YE_Attributes.ShowColorPatchNotesAttributes(license, "titlecolor", "title", false).Replace("\n", "") + YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "value", false);
                            }
                            else
                            {
                                notesText += YE_Attributes.ShowColorPatchNotesAttributes(license, "color", "value", false);
                            }
                        }
                    }
                }
            }
            // Split returns at least one element even for empty text, so the check below always
            // passes and licenseText is always set.
            string[] lines = notesText.Split('\n');

            if (lines.Length != 0)
            {
                licenseText = YourEndGlobalSettings.GetArrayToString(lines, licenceMaxLine, endtextvalue);
            }
        }
    }
}
