/*
 * Gives title and value text for character frame stat rows from a list of DisplayInfoEntry items.
 * An index past the end gives "", so fixed UI slots can outnumber entries. Titles come from the
 * entry's TitleOverride, or else from UIDisplayInfoManager's localized stat name. Values come from
 * XUiM_Player for the controller's local player.
 */
using System.Collections.Generic;

namespace IxvaVan
{
    class YE_StatsCharacterFrameWindow
    {
        public static string GetStatTitle(XUiController xUiController, List<DisplayInfoEntry> displayInfoEntries, int index)
        {
            // With stat_localization on, an override title is shown as written; with it off, the
            // override is used as a Localization key.
            bool bStatLocalization = YE_Attributes.ShowBoolAttributes(xUiController, "stat_localization");
            if (displayInfoEntries.Count <= index)
                return "";
            if (displayInfoEntries[index].TitleOverride != null)
            {
                if (!bStatLocalization)
                {
                    return Localization.Get(displayInfoEntries[index].TitleOverride);
                }
                else
                {
                    return displayInfoEntries[index].TitleOverride;
                }
            }
            return UIDisplayInfoManager.Current.GetLocalizedName(displayInfoEntries[index].StatType);
        }

        public static string GetStatValue(XUiController xUiController, List<DisplayInfoEntry> displayInfoEntries, int index)
        {
            if (displayInfoEntries.Count <= index)
                return "";
            DisplayInfoEntry displayInfoEntry = displayInfoEntries[index];
            // The whole entry is passed along with its stat type.
            return XUiM_Player.GetStatValue(displayInfoEntry.StatType, xUiController.xui.playerUI.entityPlayer, displayInfoEntry);
        }
    }
}
