/*
 * Maps a note in the FullNotes table, keyed by NoteId, with NoteType fixed by a
 * ConstantColumnParameter. Setters go through SetValue, Clone copies the fields and change flags,
 * and Load fetches the row at most once.
 */
using Rallato.Persist;
using System;

namespace Rallato.PORep.Finance
{
	[TableMapping("FullNotes"), ConstantColumnParameter("NoteType", (byte)1)]
	public class AdjustmentsNoteRecord : Persistent, ICloneable
	{
		private bool _isLoaded;

		private int _id;

		private string _text;

		[ColumnMapping("NoteId"), KeyColumn]
		public int Id
		{
			get
			{
				return this._id;
			}
			set
			{
				base.SetValue<int>(ref this._id, value);
			}
		}

		[ColumnMapping("NoteText")]
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				base.SetValue<string>(ref this._text, value);
			}
		}

		public AdjustmentsNoteRecord() { }

		public AdjustmentsNoteRecord(int id) { this._id = id; }

		public object Clone()
		{
			// _isLoaded is not copied, so the clone starts unloaded.
			AdjustmentsNoteRecord result = new AdjustmentsNoteRecord
			{
				_id = this._id,
				_text = this._text,
				Dirty = base.Dirty,
				KeyValueChanged = base.KeyValueChanged
			};
			return result;
		}

		/// <summary>
		/// Loads only when not yet loaded and the id is non-zero; _id is cleared before the base
		/// load, so after a failed load it stays 0 unless that load set it, and further calls then
		/// do nothing.
		/// </summary>
		public void Load(Rallato.Persist.Common.IConnection connection)
		{
			if (!this._isLoaded && this._id != 0)
			{
				int num = this._id;
				this._id = 0;
				this._isLoaded = base.Load<AdjustmentsNoteRecord>(num, connection);
			}
		}

		public void Load()
		{
			if (!this._isLoaded && this._id != 0)
			{
				int num = this._id;
				this._id = 0;
				this._isLoaded = base.Load<AdjustmentsNoteRecord>(num);
			}
		}
	}
}
