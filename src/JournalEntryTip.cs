/*
 * Tip-type journal entry whose title and description are looked up lazily from localization by its
 * ID, with "_title" appended for the title.
 */
using System.IO;

namespace IxvaVan
{
	internal class JournalEntryTip : JournalEntry
	{
		public override JournalEntry.JournalEntryTypes EntryType
		{
			get
			{
				return JournalEntry.JournalEntryTypes.Tip;
			}
		}

		private string title;
		public override string Title
		{
			get
			{
				// The localized text is cached on first access; an empty result is looked up again
				// on the next read.
				if (string.IsNullOrEmpty(this.title))
				{
					this.title = Localization.Get(this.ID + "_title", false);
				}
				return this.title;
			}
		}

		private string description;

		public override string Description
		{
			get
			{
				if (string.IsNullOrEmpty(this.description))
				{
					this.description = Localization.Get(this.ID, false);
				}
				return this.description;
			}
		}
		public override void Read(BinaryReader _br)
		{
			this.CurrentFileVersion = _br.ReadByte();
			// Data tagged version 2 holds the ID as a PlayerJournal.JournalTipEntry byte, turned
			// back into its enum name; any other version holds the ID string.
			if (this.CurrentFileVersion == 2)
			{
				this.ID = ((PlayerJournal.JournalTipEntry)_br.ReadByte()).ToStringCached<PlayerJournal.JournalTipEntry>();
			}
			else
			{
				this.ID = _br.ReadString();

			}
			this.read = _br.ReadBoolean();
			this.timestamp = _br.ReadUInt64();
		}
		public override void Write(BinaryWriter _bw)
		{
			_bw.Write((byte)this.EntryType);
			_bw.Write(JournalEntry.FileVersion);
			_bw.Write(this.ID);
			_bw.Write(this.read);
			_bw.Write(this.timestamp);
		}
	}
}
