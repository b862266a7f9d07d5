/*
 * Static helpers that read optional settings from three sources: an XUi controller's custom
 * attributes, the Params1 map of a DynamicProperties, or an XML element. Each helper falls back to
 * a default when the key is absent. Bools are parsed ignoring case. Floats use the invariant
 * culture, so "1.5" parses the same in every locale. Colour settings can be turned into bracketed
 * hex tags for rich text, and the patch-notes helper builds one newline-terminated line wrapped in
 * such a tag.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;

namespace IxvaVan
{
	internal class YE_Attributes
	{
		/// <summary>
		/// Returns false when Params1 has no such key. A present key is parsed as a bool ignoring
		/// case.
		/// </summary>
		public static bool ShowBoolPropertiesParam1(DynamicProperties dynamicProperties, string attribute)
		{
			var values = false;
			if (dynamicProperties.Params1.ContainsKey(attribute))
			{
				values = StringParsers.ParseBool(dynamicProperties.Params1[attribute], 0, -1, /*_ignoreCase:*/ true);
			}
			return values;
		}

		public static bool ShowBoolAttributes (XUiController xUi ,string attribute, bool defaultvalue)
		{
			var values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = StringParsers.ParseBool(xUi.CustomAttributes[attribute], 0, -1, /*_ignoreCase:*/ true);
			}
			return values;
		}

		/// <summary>
		/// Same as the overload above, but with false as the fixed default.
		/// </summary>
		public static bool ShowBoolAttributes(XUiController xUi, string attribute)
		{
			var values = false;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = StringParsers.ParseBool(xUi.CustomAttributes[attribute], 0, -1, /*_ignoreCase:*/ true);
			}
			return values;
		}

		/// <summary>
		/// The default applies only when the attribute is missing. A present value goes through
		/// int.Parse under the current culture, and int.Parse throws on text that is not an
		/// integer.
		/// </summary>
		public static int ShowIntAttributes(XUiController xUi, string attribute, int defaultvalue)
		{
			var values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = int.Parse(xUi.CustomAttributes[attribute]);
			}
			return values;
		}

		public static float ShowFloatAttributes(XUiController xUi, string attribute, float defaultvalue)
		{
			var values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = float.Parse(xUi.CustomAttributes[attribute], CultureInfo.InvariantCulture);
			}
			return values;
		}

		public static string ShowStringAttributes(XUiController xUi, string attribute, string defaultvalue)
		{
			var values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = xUi.CustomAttributes[attribute];
			}
			return values;
		}

		/// <summary>
		/// Returns null rather than an empty string when the attribute is missing, so callers can
		/// tell absent from empty.
		/// </summary>
		public static string ShowStringAttributes(XUiController xUi, string attribute)
		{
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				return xUi.CustomAttributes[attribute];
			}
			return null;
		}

		/// <summary>
		/// The text is parsed as a Color32 and converted to Color, so each channel ends up as a
		/// float from 0 to 1.
		/// </summary>
		public static Color ShowColorAttributes(XUiController xUi, string attribute, Color defaultvalue)
		{
			Color values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = StringParsers.ParseColor32(xUi.CustomAttributes[attribute]);
			}
			return values;
		}
		public static Color32 ShowColor32Attributes(XUiController xUi, string attribute, Color32 defaultvalue)
		{
			Color32 values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				values = StringParsers.ParseColor32(xUi.CustomAttributes[attribute]);
			}
			return values;
		}

		/// <summary>
		/// Returns the default text unchanged when the attribute is missing. Otherwise it returns
		/// the colour's hex code inside square brackets, ready to open a coloured span.
		/// </summary>
		public static string ShowColorToHexAttributes(XUiController xUi, string attribute, string defaultvalue)
		{
			var values = defaultvalue;
			if (xUi.CustomAttributes.ContainsKey(attribute))
			{
				//Get the colors
				var color = (Color32)StringParsers.ParseColor32(xUi.CustomAttributes[attribute]);
				//Then put them in bbCode as a hexadecimal string code
				values = "[" + Utils.ColorToHex(color) + "]";
			}
			return values;
		}
		/// <summary>
		/// Has three cases. A colour attribute that already contains '[' is used as the tag as it
		/// stands. Any other colour attribute is parsed and turned into a bracketed hex tag. A
		/// missing colour attribute gives untagged text. With local set, the value attribute is
		/// treated as a localization key. Tagged lines close with "[-]", and every line ends with a
		/// newline.
		/// </summary>
		public static string ShowColorPatchNotesAttributes(XElement xElement, string attColor, string attvalue, bool local = false )
		{
			var values = string.Empty;
			if (XmlExtensions.HasAttribute(xElement , attColor))
			{
				// A '[' in the colour text marks it as a ready-made tag, so it skips parsing.
				if (XmlExtensions.GetAttribute(xElement, attColor).Contains("["))
				{
			        var colorcodes = XmlExtensions.GetAttribute(xElement, attColor);
					if (local)
					{
						values += colorcodes + Localization.Get(XmlExtensions.GetAttribute(xElement, attvalue), false) + "[-]\n";
					}
					else
					{
						values += colorcodes + XmlExtensions.GetAttribute(xElement, attvalue) + "[-]\n";
					}
				}
				else
				{
					var color = (Color32)StringParsers.ParseColor32(XmlExtensions.GetAttribute(xElement, attColor));
					var valuesOut = "[" + Utils.ColorToHex(color) + "]";
					if (local)
                    {
						values += valuesOut + Localization.Get(XmlExtensions.GetAttribute(xElement, attvalue), false) + "[-]\n";
					}
					else
					{
						values += valuesOut + XmlExtensions.GetAttribute(xElement, attvalue) + "[-]\n";
					}
				}
			}
			else
			{
				if (local)
				{
					values += Localization.Get(XmlExtensions.GetAttribute(xElement, attvalue), false) + "\n";
				}
				else
				{
					values += XmlExtensions.GetAttribute(xElement, attvalue) + "\n";
				}
			}
			return values;
		}
	}
}
