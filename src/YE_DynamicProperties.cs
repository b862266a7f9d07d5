/*
 * Turns item DynamicProperties values into display strings and numbers for the UI. Comma-separated
 * lists are trimmed, localized when asked, and joined with ", " behind a localized label. A
 * missing key yields an empty string, 0, or "0". Values that depend on quality are either picked
 * from parallel lists in Value and Param1 or interpolated between a min,max pair.
 */
using UnityEngine;

namespace IxvaVan
{
	internal class YE_DynamicProperties
	{
		public static string Properties(DynamicProperties dynamicProperties, string property , string defaultValue)
		{
			var properties = defaultValue;
			if (dynamicProperties.Values.ContainsKey(property))
			{
				properties = dynamicProperties.Values[property];
			}
			return properties;
		}
		/// <summary>
		/// Returns an empty string when the item has no BookBackground value.
		/// </summary>
		public static string PropertiesBookBackground(DynamicProperties dynamicProperties)
		{
			var background = string.Empty;
			if (dynamicProperties.Values.ContainsKey("BookBackground"))
			{
				background = dynamicProperties.Values["BookBackground"];
			}
			return background;
		}

		/// <summary>
		/// For a value of "a, b" the result is the localized label, then ": ", then localized a, ",
		/// ", localized b. The {""} adds nothing to the label.
		/// </summary>
		public static string PropertiesAllAmmoName(DynamicProperties dynamicProperties)
		{
			var values = string.Empty;
			if (dynamicProperties.Values.ContainsKey("Magazine_AmmoName"))
			{
				var ammos = dynamicProperties.Values["Magazine_AmmoName"].Split(',');
				// String.Split always returns at least one element, so the label is written on the
				// first pass even when the value is empty.
				if (ammos.Length != 0)
				{
					for (int i = 0; i < ammos.Length; i++)
					{
						if (ammos.Length != 0 && i == 0)
						{
							values = ($"{Localization.Get("xuiAmmunitionName", false)}: {""}");
						}
						values += Localization.Get(ammos[i].Trim(), false);
						// A separator follows every item except the last.
						if (ammos.Length > 1 && i < ammos.Length - 1)
						{
							values += ", ";
						}

					}
				}
			}
			return values;
		}

		public static string PropertiesIsFoundIn(DynamicProperties dynamicProperties)
		{
			var values = string.Empty;
			if (dynamicProperties.Values.ContainsKey("IsFoundIn"))
			{
				var isFounds = dynamicProperties.Values["IsFoundIn"].Split(',');
				// When Param1 of IsFoundIn is true, each location is a localization key. Otherwise
				// the trimmed text is shown as it stands.
				var localization = YE_Attributes.ShowBoolPropertiesParam1(dynamicProperties, "IsFoundIn");
				if (isFounds.Length != 0)
				{
					for (int i = 0; i < isFounds.Length; i++)
					{
						if (isFounds.Length != 0 && i == 0)
						{
							values = ($"{Localization.Get("xuiIsFoundIn", false)}: {""}");
						}
						values += !localization ? isFounds[i].Trim() : Localization.Get(isFounds[i].Trim(),false);
						if (isFounds.Length > 1 && i < isFounds.Length - 1)
						{
							values += ", ";
						}

					}
				}
			}
			return values;
		}

		public static string PropertiesUnlockedBy(DynamicProperties dynamicProperties)
		{
			var values = string.Empty;
			if (dynamicProperties.Values.ContainsKey("UnlockedBy"))
			{
				var unlockedBys = dynamicProperties.Values["UnlockedBy"].Split(',');
				if (unlockedBys.Length != 0)
				{
					for (int i = 0; i < unlockedBys.Length; i++)
                    {
                        if (unlockedBys.Length != 0 && i == 0)
                        {
							// Unlike the other lists, each item is passed to UnlockName without
							// trimming.
							values = ($"{YE_Localization.IsUnlockedByName}: {""}");
						}

						values += YE_Localization.UnlockName(unlockedBys[i]);

						if (unlockedBys.Length > 1 && i < unlockedBys.Length -1)
						{
							values += ", ";
						}

					}
				}
			}
			return values;
		}

		/// <summary>
		/// Gives output only when both Value and Param1 exist, and it has no label. Param1 holds
		/// levels that match the Value items by position. Example: Value "a,b" and Param1 "3" give
		/// localized a, " (3)", ", ", localized b. The second item has no level because Param1 is
		/// shorter.
		/// </summary>
		public static string PropertiesUnlockedByLevel(DynamicProperties dynamicProperties)
		{
			var values = string.Empty;
			var level = string.Empty;
			if (dynamicProperties.Values.ContainsKey("UnlockedByLevel"))
			{
				var unlockedByLevels = dynamicProperties.Values["UnlockedByLevel"].Split(',');
				if (dynamicProperties.Params1.ContainsKey("UnlockedByLevel"))
				{
					var unlockedByLevel1s = dynamicProperties.Params1["UnlockedByLevel"].Split(',');
					if (unlockedByLevels.Length != 0)
					{
						for (int i = 0; i < unlockedByLevels.Length; i++)
						{
							if (unlockedByLevels.Length != 0 && i == 0)
							{
								values = "";
							}

							if (unlockedByLevel1s.Length > i)
							{
								level = " (" + unlockedByLevel1s[i] + ")";
							}else
                            {
								level = "";
                            }

							values += Localization.Get(unlockedByLevels[i].Trim(),false) + level;

							if (unlockedByLevels.Length > 1 && i < unlockedByLevels.Length - 1)
							{
								values += ", ";
							}
						}
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Value lists the qualities and Param1 the slot counts at matching positions. Example:
		/// Value "1,2,3,4,5,6", Param1 "1,1,2,2,3,4" and quality 3 give q = 2. qualities[2] is "3",
		/// which equals 3, so the result is "2". When nothing matches, or the key is missing, the
		/// result stays "0".
		/// </summary>
		public static string PropertiesModSlotCount(DynamicProperties dynamicProperties, int quality)
		{
			var values = "0";
			if (dynamicProperties.Values.ContainsKey("ModSlotCount"))
			{
				var propertyParam1 = string.Empty;
				var propertyValue = dynamicProperties.Values["ModSlotCount"];
				if (dynamicProperties.Params1.ContainsKey("ModSlotCount"))
				{
					propertyParam1 = dynamicProperties.Params1["ModSlotCount"];
				}

				// Both lists must contain a comma. If either one lacks a comma, the raw Value is
				// returned as the slot count.
				if (propertyValue.Contains(",") && propertyParam1.Contains(","))
				{
					var qualities = propertyValue.Split(',');
					var slotCounts = propertyParam1.Split(',');
					if (qualities.Length != 0)
					{
						// Quality 0 and quality 1 both map to index 0. For quality 0, the entry at
						// index 0 must read "0" to match.
						var q = (quality != 0) ? quality - 1 : 0; //(0, 1, 2, 3, 4, 5)
						if (q < qualities.Length && q < slotCounts.Length)
						{
							// int.Parse throws if a quality entry is not an integer.
							if (int.Parse(qualities[q]) == quality)
							{
								values = slotCounts[q];
							}
						}
					}

				}
				else
				{
					values = propertyValue;
				}
			}
			
			return values;
		}

		public static string PropertiesItemType(DynamicProperties dynamicProperties)
		{
			var values = string.Empty;
			if (dynamicProperties.Values.ContainsKey("ItemType"))
			{
				var properties = dynamicProperties.Values["ItemType"];
				var localization = YE_Attributes.ShowBoolPropertiesParam1(dynamicProperties, "ItemType");

				if (!localization)
                {
					values = properties;
                }else
                {
					// With Param1 set to true, the value becomes a localization key with "Type" in
					// front. For example, "Melee" looks up "TypeMelee".
					values = Localization.Get("Type" + properties, false);
				}

			}
			return values;
		}

		/// <summary>
		/// Only the exact, case-sensitive texts "T1" to "T6" map to 1 to 6. Anything else gives 0.
		/// </summary>
		public static int PropertiesModQualityValue(DynamicProperties dynamicProperties)
		{
			var values = 0;
			var maxModQuality = 6;
			if (dynamicProperties.Values.ContainsKey("ModQuality"))
			{
				var properties = dynamicProperties.Values["ModQuality"];
				for (var i = 1; i <= maxModQuality; i++)
				{
					if (properties == $"T{i}")
					{
						values = i;
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Value holds "min,max", and the stat is interpolated linearly over stat_max_quality
		/// levels (6 by default), then floored. Example: "10,60", quality 3, max 6 gives a range of
		/// 50 and a step of 50/5 = 10. The result is 10 * 2 + 10 = 30. A value with no comma, or a
		/// quality of 0 or less, returns 0.
		/// </summary>
		public static float PropertiesItemStatsExtended(XUiController xUiController,DynamicProperties dynamicProperties, string property, int itemQuality)
		{
			var values = 0f;		
			var maxQuality = YE_Attributes.ShowIntAttributes(xUiController, "stat_max_quality", 6);
			if (dynamicProperties.Values.ContainsKey(property))
			{
				var properties = dynamicProperties.Values[property];
				if (properties.Contains(","))
				{
					if (itemQuality > 0)
					{
						var extProperties = properties.Split(',');
						// float.Parse here uses the current culture, unlike ShowFloatAttributes.
						float minLvl1 = float.Parse(extProperties[0]);
						float maxLvl6 = float.Parse(extProperties[1]);
						float statRange = maxLvl6 - minLvl1;
						float QualityCalc = statRange / (maxQuality - 1);
						float Lvl1to6 = QualityCalc * (itemQuality - 1) + minLvl1;
						values = Mathf.Floor(Lvl1to6);
					}
				}
			}
			return values;
		}
	}
}
