/*
 * Static helpers that read an entity's colour, material and texture settings from
 * DynamicProperties. Colours are hex text, sometimes in square brackets, and are parsed into
 * Color, with white as the result for empty text. A '|'-separated colour list is rewritten as
 * comma-separated hex codes, which GetMaterialCount turns into a matching list of indexes. Several
 * helpers index Values or Params1 directly, without the ContainsKey check that GetParam1 and
 * GetParam2 use.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace IxvaVan
{
	internal class YE_EntityAlive_Helpers
	{
		public static Color GetColorValue(string _Property)
		{
			Color values = Color.white;
			if (!string.IsNullOrEmpty(_Property))
			{
				values = StringParsers.ParseHexColor(_Property);
			}

			return values;
		}

		public static Color GetColorValue(DynamicProperties _dynamicProperty, string _Property)
		{
			Color values = Color.white;
			string properties = _dynamicProperty.Values[_Property];

			if (!string.IsNullOrEmpty(properties))
			{
				// The brackets are removed so that "[FF0000]" parses as "FF0000".
				if (properties.Contains("["))
				{
					properties = properties.Replace("[", string.Empty).Replace("]", string.Empty);
				}
				values = StringParsers.ParseHexColor(properties);
			}
			return values;
		}

		public static string GetColorValues(DynamicProperties _dynamicProperty, string _Property)
		{
			var values = string.Empty;
			string properties = _dynamicProperty.Values[_Property];
			if (properties.Contains("["))
			{
				properties = properties.Replace("[", string.Empty).Replace("]", string.Empty);
			}

			// Each '|' part is parsed with ParseColor32, turned back into hex through ColorToHex,
			// and the results are joined with commas. Text without '|' is returned as it stands
			// once the brackets are removed.
			if (properties.Contains("|"))
			{
				var extValues = properties.Split('|');
				for (int i = 0; i < extValues.Length; i++)
				{
					Color32 colorsValues = StringParsers.ParseColor32(extValues[i]);
					values += Utils.ColorToHex(colorsValues);
					if (extValues.Length > 1 && i < extValues.Length - 1)
					{
						values += ",";
					}
				}
			}
			else
			{
				values = properties;
			}
			return values;
		}

		public static string GetParam1(DynamicProperties _dynamicProperty, string _Property)
		{
			var values = string.Empty;
			if (_dynamicProperty.Params1.ContainsKey(_Property))
			{
				values = _dynamicProperty.Params1[_Property];
			}
			return values;
		}

		public static string GetParam2(DynamicProperties _dynamicProperty, string _Property)
		{
			var values = string.Empty;
			if (_dynamicProperty.Params2.ContainsKey(_Property))
			{
				values = _dynamicProperty.Params2[_Property];
			}
			return values;
		}

		/// <summary>
		/// Returns the position of each colour, so three colours give "0,1,2". Because Split always
		/// gives at least one part, a single colour gives "0".
		/// </summary>
		public static string GetMaterialCount(DynamicProperties _dynamicProperty, string _Property)
		{
			var values = string.Empty;
			var extValues = GetColorValues(_dynamicProperty, _Property).Split(',');
			if (extValues.Length != 0)
            {	
				for(var i = 0;i<extValues.Length; i++)
                {
					values += i.ToString();
					if (extValues.Length > 1 && i < extValues.Length - 1)
					{
						values += ",";
					}
				}
			}
			return values;
		}

		public static Color GetColorEmission(DynamicProperties _dynamicProperty, string _Property)
        {
			Color values = Color.white;
			string properties = _dynamicProperty.Params1[_Property]; 
			if (!string.IsNullOrEmpty(properties))
			{
				// Text that fails to parse falls back to white instead of throwing.
				try
				{
					values = StringParsers.ParseHexColor(properties);
				}
				catch
				{
					values = Color.white;
				}
			}
			return values;
		}

		public static string GetParam1Value(DynamicProperties _dynamicProperty, string _Property)
		{
			var values = string.Empty;
			string properties = _dynamicProperty.Values[_Property];
			if (!string.IsNullOrEmpty(properties))
			{
				values = properties;
			}
			return values;
		}

		/// <summary>
		/// Collects the materials of every renderer in order into one flat list.
		/// </summary>
		public static List<Material> GetMaterials(Renderer[] renderers)
		{
			List<Material> materials = new List<Material>();
			foreach (Material material in from r in renderers
											  from m in r.materials
											  select m)
			{
				materials.Add(material);
			}
			return materials;
		}

		/// <summary>
		/// Returns the first comma-separated part. GetUnityTexture returns the second part, or an
		/// empty string when there is only one.
		/// </summary>
		public static string GetEntityTextures(DynamicProperties _dynamicProperty, string _Property)
        {
			var values = string.Empty;
			string[] extValues = _dynamicProperty.Values[_Property].Split(',');
			if (extValues.Length != 0)
            {
				values = extValues[0];
            }
			return values;
		}
		public static string GetUnityTexture(DynamicProperties _dynamicProperty, string _Property)
		{
			var values = string.Empty;
			string[] extValues = _dynamicProperty.Values[_Property].Split(',');
			if (extValues.Length > 1)
			{
				values = extValues[1];
			}
			return values;
		}
	}
}
