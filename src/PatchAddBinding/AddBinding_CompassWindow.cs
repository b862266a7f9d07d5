/*
 * Supplies compass-window bindings for the blood-moon warning, the weekday name, the year label
 * and the blood-moon day, as a Harmony postfix on GetBindingValue. Three of the bindings share one
 * test: a warning hour is set (not -1), today is the blood-moon day, and the current hour has
 * reached that warning hour. Bindings that read world time first check that a game is running and
 * otherwise keep their defaults. Each recognized name sets __result so that the value is used.
 */
using HarmonyLib;
using UnityEngine;
using IxvaVan.PatchAddBinding;

namespace IxvaVan.PatchAddBinding;

internal class AddBinding_CompassWindow
{
    [HarmonyPatch(typeof(XUiC_CompassWindow))]
	[HarmonyPatch("GetBindingValue")]
	private class YE_CompassWindow
	{
		/// <summary>
		/// Each name check is an independent if, but the names differ, so at most one branch runs.
		/// Unknown names leave the original result untouched.
		/// </summary>
		public static void Postfix(ref bool __result, ref string value, ref string bindingName)
		{
			if (bindingName != null)
			{
				if (bindingName == "timeColor")
				{
					value = "0,0,0,0";
					if (XUi.IsGameRunning())
					{
						ulong worldTime = GameManager.Instance.World.worldTime;
						int warningHour = GameStats.GetInt(EnumGameStats.BloodMoonWarning);
						var (day, hour, _) = GameUtils.WorldTimeToElements(worldTime);
						if (warningHour != -1 && GameStats.GetInt(EnumGameStats.BloodMoonDay) == day && warningHour <= hour)
						{
							value = "255,0,0,255";
						}
						else
						{
							value = "222,206,163,255";
						}
					}
					__result = true;
				}
				if (bindingName == "ScreenColor")
				{
					value = "0,0,0,0";
					if (XUi.IsGameRunning())
					{
						ulong worldTime = GameManager.Instance.World.worldTime;
						int warningHour = GameStats.GetInt(EnumGameStats.BloodMoonWarning);
						var (day, hour, _) = GameUtils.WorldTimeToElements(worldTime);
						if (warningHour != -1 && GameStats.GetInt(EnumGameStats.BloodMoonDay) == day && warningHour <= hour)
						{
							value = "255,0,0,255";
						}
						else
						{
							value = "0,0,0,0";
						}
					}
					__result = true;
				}
				if (bindingName == "hasbloodmoonday")
				{
					value = "false";
					if (XUi.IsGameRunning())
					{
						ulong worldTime = GameManager.Instance.World.worldTime;
						int warningHour = GameStats.GetInt(EnumGameStats.BloodMoonWarning);
						var (day, hour, _) = GameUtils.WorldTimeToElements(worldTime);
						if (warningHour != -1 && GameStats.GetInt(EnumGameStats.BloodMoonDay) == day && warningHour <= hour)
						{
							value = "true";
						}
					}
					__result = true;
				}
				if (bindingName == "today")
				{
					value = "";
					if (XUi.IsGameRunning())
					{
						int days = GameUtils.WorldTimeToDays(GameManager.Instance.World.worldTime);
						// Modulo 7 picks one of seven localized names; for example, day 8 gives 1
						// and so "YEDayOne". A negative day count would give a two-character text
						// and an empty name.
						int dayOfWeek = days % 7;
						string dayText = dayOfWeek.ToString();
						string dayName = string.Empty;
						if (dayText != null && dayText.Length == 1)
						{
							switch (dayText[0])
							{
							case '0':
								dayName = Localization.Get("YEDayZero");
								break;
							case '1':
								dayName = Localization.Get("YEDayOne");
								break;
							case '2':
								dayName = Localization.Get("YEDayTwo");
								break;
							case '3':
								dayName = Localization.Get("YEDayThree");
								break;
							case '4':
								dayName = Localization.Get("YEDayFour");
								break;
							case '5':
								dayName = Localization.Get("YEDayFive");
								break;
							case '6':
								dayName = Localization.Get("YEDaySix");
								break;
							}
						}
						value = dayName;
					}
					__result = true;
				}
				if (bindingName == "years")
				{
					value = "0";
					if (XUi.IsGameRunning())
					{
						int days = GameUtils.WorldTimeToDays(GameManager.Instance.World.worldTime);
						// Days are counted from 1, so day 365 gives 364/365 = 0 and the base year,
						// while day 366 gives 1 and the next year.
						int year = (days - 1) / 365 + 2024;
						value = Localization.Get("RX_of") + " " + year;
					}
					__result = true;
				}
				if (bindingName == "bloodmoonday")
				{
					value = "";
					// This reads game stats without the running check; a blood-moon day of 0
					// leaves the text empty.
					if (GameStats.GetInt(EnumGameStats.BloodMoonDay) != 0)
					{
						value = Localization.Get("xuiBloodMoon") + " " + Localization.Get("xuiDay") + " " + GameStats.GetInt(EnumGameStats.BloodMoonDay);
					}
					__result = true;
				}
			}
		}
	}
}
