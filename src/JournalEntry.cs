/*
 * Base journal entry holding an ID, a read flag and a timestamp. Write emits the entry type byte,
 * the version byte, then ID, read flag and timestamp. Read starts at the version byte, so the
 * caller must have consumed the type byte already. CreateNewEntry returns a JournalEntryTip for
 * Tip and the base class for every other type.
 */
using System.IO;

namespace IxvaVan
{
	internal class JournalEntry
	{
		
		public static byte FileVersion = 3;
		public enum JournalEntryTypes
		{
			Invalid,
			Tip,
			Death,
			Level,
			Friend
		}
		public byte CurrentFileVersion { get; set; }
		public virtual JournalEntryTypes EntryType
		{
			get
			{
				return JournalEntryTypes.Invalid;
			}
		}


		protected string id;
		public string ID
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		public virtual string Title
		{
			get
			{
				return "Title";
			}
		}
		public virtual string Description
		{
			get
			{
				return "Description";
			}
		}


		protected bool read;
		public bool IsRead
		{
			get
			{
				return this.read;
			}
			set
			{
				this.read = value;
			}
		}
		public ulong TimeStamp
		{
			get
			{
				return this.timestamp;
			}
			set
			{
				this.timestamp = value;
			}
		}
		protected ulong timestamp;


		public static JournalEntry CreateNewEntry(JournalEntryTypes entryType)
		{
			if (entryType == JournalEntryTypes.Tip)
			{
				return new JournalEntryTip();
			}
			return new JournalEntry();
		}
		/// <summary>
		/// Going through CreateNewEntry keeps a tip's clone a JournalEntryTip.
		/// </summary>
		public virtual JournalEntry Clone()
		{
			JournalEntry journalEntry = JournalEntry.CreateNewEntry(this.EntryType);
			journalEntry.id = this.ID;
			journalEntry.read = this.read;
			journalEntry.timestamp = this.timestamp;
			return journalEntry;
		}
		public virtual void Read(BinaryReader _br)
		{
			this.CurrentFileVersion = _br.ReadByte();
			this.ID = _br.ReadString();

			this.read = _br.ReadBoolean();
			this.timestamp = _br.ReadUInt64();
		}
		public virtual void Write(BinaryWriter _bw)
		{
			_bw.Write((byte)this.EntryType);
			_bw.Write(FileVersion);
			_bw.Write(this.ID);
			_bw.Write(this.read);
			_bw.Write(this.timestamp);
		}
	}
}
