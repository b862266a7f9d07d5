/*
 * Opens the shared tip window for the local player, with a localized title and text, or queues the
 * tip when that window is already showing.
 */
using UnityEngine;

namespace IxvaVan
{
    internal class ForTipWindow
    {

		public static void ShowTip(string tip, EntityPlayerLocal _localPlayer, ToolTipEvent closeEvent)
		{
			LocalPlayerUI uiforPlayer = LocalPlayerUI.GetUIForPlayer(_localPlayer);
			if (!(uiforPlayer == null) && !(uiforPlayer.xui == null) && uiforPlayer.windowManager.IsHUDEnabled())
			{
				string localizedtip = Localization.Get(tip + "_title", false);
				XUiC_TipWindow tipWindow = uiforPlayer.xui.FindWindowGroupByName("tipWindow").GetChildByType<XUiC_TipWindow>();
				// An open window keeps its current tip and only records this key as nextTip, so
				// paging and toolbelt stay as they are.
				if (tipWindow.IsOpen)
				{
					tipWindow.nextTip = tip;
					return;
				}
				tipWindow.TipText = Localization.Get(tip, false);
				tipWindow.TipTitle = localizedtip;
				tipWindow.CloseEvent = closeEvent;
				uiforPlayer.windowManager.Open("tipWindow", true, false, true);
				uiforPlayer.windowManager.CloseIfOpen("windowpaging");
				uiforPlayer.windowManager.CloseIfOpen("toolbelt");
			}
		}
    }
}
