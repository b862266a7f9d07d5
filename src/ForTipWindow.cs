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
				string tip2 = tip + "_title";
				string localizedtip = Localization.Get(tip2, false);
				XUiC_TipWindow childByType = uiforPlayer.xui.FindWindowGroupByName("tipWindow").GetChildByType<XUiC_TipWindow>();
				if (childByType.IsOpen)
				{
					childByType.nextTip = tip;
					return;
				}
				childByType.TipText = Localization.Get(tip, false);
				childByType.TipTitle = localizedtip;
				childByType.CloseEvent = closeEvent;
				uiforPlayer.windowManager.Open("tipWindow", true, false, true);
				uiforPlayer.windowManager.CloseIfOpen("windowpaging");
				uiforPlayer.windowManager.CloseIfOpen("toolbelt");
			}
		}
    }
}
