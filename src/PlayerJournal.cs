/*
 * Keeps the player's journal as a list of entries and saves it as a version byte, a 16-bit count
 * and then each entry. It also records tips the first time they are shown. A tip comes in through
 * AddJournalEntry, which takes one of two paths. It can open a tip window and record the tip at
 * once. Otherwise it shows a tooltip whose event handler records the tip only when that event
 * fires. Both paths go through AddEntry, which calls HasEntry first, so a given entry type and ID
 * pair is stored at most once.
 */
using System.Collections.Generic;
using System.IO;

namespace IxvaVan
{
	
	internal class PlayerJournal
	{
		private const int cCurrentSaveVersion = 1;

		public enum JournalTipEntry
		{
			bedrollTip,
			harvestTip,
			waterTip,
			airDropTip,
			cementMixerTip,
			workbenchTip,
			campfireTip,
			forgeTip,
			chemistryStationTip,
			tutorialTipQuest01,
			tutorialTipQuest02,
			skillPointTip,
			farmingTip,
			firstAidTip,
			augmentGunsTip,
			gunAssemblyTip,
			alternateAmmoTip,
			hotWeatherTip,
			coldWeatherTip,
			traderTip,
			treasureMapTip,
			vendingMachineTip,
			miningTip,
			meleeToolWireToolTip,
			generatorBankTip,
			solarBankTip,
			batteryBankTip,
			paintingTip,
			cameraTip,
			triggerDelayDurationTip,
			landClaimTip,
			passthroughTriggeringTip,
			quest_WhiteRiverCitizen1_description,
			onFireTip,
			tableSawTip,
			questTip,
			powerAttackTip,
			survivalTip,
			lockPickingTip,
			shapeMenuTip,
		}

		/// <summary>
		/// A single shared instance, created when the class is first used.
		/// </summary>
		public static readonly PlayerJournal Local = new PlayerJournal();

		public List<JournalEntry> List = new List<JournalEntry>();

		public void Read(BinaryReader _br)
		{
			// Clearing first means Read replaces the entries rather than adding to them.
			List.Clear();
			// The version byte is read and thrown away, and nothing below depends on it.
			_br.ReadByte();
			int count = _br.ReadInt16();
			for (int i = 0; i < count; i++)
			{
				// Each entry starts with a type byte. CreateNewEntry builds the entry for that
				// type, and the entry's own Read then consumes the rest of its data.
				JournalEntry journalEntry = JournalEntry.CreateNewEntry((JournalEntry.JournalEntryTypes)_br.ReadByte());
				journalEntry.Read(_br);
				List.Add(journalEntry);
			}
		}

		public void Write(BinaryWriter _bw)
		{
			// The version goes first so that the leading ReadByte in Read stays aligned with the
			// data.
			_bw.Write((byte)cCurrentSaveVersion);
			int count = List.Count; 
			_bw.Write((ushort)count);
			for (int i = 0; i < count; i++)
			{
				List[i].Write(_bw);
			}
		}

		public PlayerJournal Clone()
		{
			PlayerJournal playerJournal = new PlayerJournal();
			for (int i = 0; i < List.Count; i++)
			{
				// Each entry is copied through its own Clone into a new list, so adding or
				// removing entries in the copy leaves this journal's list unchanged.
				playerJournal.List.Add(List[i].Clone());
			}
			return playerJournal;
		}

		/// <summary>
		/// Scans the list and matches on both type and ID. It returns false for an empty list.
		/// </summary>
		public bool HasEntry(JournalEntry.JournalEntryTypes entryType, string ID)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].EntryType == entryType && List[i].ID == ID)
				{
					return true;
				}
			}
			return false;
		}

		public void AddEntry(JournalEntry.JournalEntryTypes entryType, string ID)
		{
			if (!HasEntry(entryType, ID))
			{
				JournalEntry journalEntry = JournalEntry.CreateNewEntry(entryType);
				journalEntry.ID = ID;
				// The entry is stamped with the current world time, and only when no equal type
				// and ID pair exists yet.
				journalEntry.TimeStamp = GameManager.Instance.World.worldTime;
				List.Add(journalEntry);
			}
		}
		public void AddJournalEntry(string tip, ToolTipEvent closeEvent = null, bool showOnce = true, bool showWindow = false)
		{
			// With showOnce false, a tip already in the journal is shown again, but AddEntry still
			// will not store it twice.
			if (showOnce && HasEntry(JournalEntry.JournalEntryTypes.Tip, tip))
			{
				return;
			}
			string title = Localization.Get(tip + "_title", false);

			// The window opens only when the caller asks for it and the ShowJournalTips preference
			// is on. Otherwise the tooltip path below is taken.
			if (showWindow && GamePrefs.GetBool(EnumGamePrefs.ShowJournalTips))
			{
				ForTipWindow.ShowTip(tip, XUiM_Player.GetPlayer() as EntityPlayerLocal, closeEvent);
				AddEntry(JournalEntry.JournalEntryTypes.Tip, tip);
				return;
			}
            else
            {
				// On the tooltip path, the caller's closeEvent is fired right away instead of
				// being passed on.
				if (closeEvent != null)
				{
					closeEvent.HandleEvent();
					closeEvent = null;
				}
				// The tip name travels as the tooltip event's Parameter. AddTipHandler casts it
				// back to a string and records it, so on this path the entry appears only once the
				// tooltip event fires.
				ToolTipEvent toolTipEvent = new ToolTipEvent();
				toolTipEvent.EventHandler += AddTipHandler;
				toolTipEvent.Parameter = tip;
				GameManager.ShowTooltip(XUiM_Player.GetPlayer() as EntityPlayerLocal, string.Format("{0}: {1}", Localization.Get("ttNewJournalEntry", false), title), string.Empty, null, toolTipEvent, false);
			}
		}

		private void AddTipHandler(object obj)
		{
			// Shows the pen icon notification and then records the tip whose name came in as the
			// event parameter.
			LocalPlayerUI.GetUIForPrimaryPlayer().xui.CollectedItemList.AddIconNotification("ui_game_symbol_pen", 1, false);
			AddEntry(JournalEntry.JournalEntryTypes.Tip, (string)obj);
		}

		/// <summary>
		/// Returns true as soon as one entry is unread, and false for an empty list.
		/// </summary>
		public bool HasUnreadTips()
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (!List[i].IsRead)
				{
					return true;
				}
			}
			return false;
		}
	}
}
