using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	public interface IAdjustmentNoteRecordDao
	{
		/// <summary>
		/// Get/Set the note Id  of the current Adjustment Note Rec.
		/// </summary>
		int NoteId { get; set; }

		/// <summary>
		/// Resets the object to a blank note before Text and NoteId are filled for Insert.
		/// </summary>
		void NewAdjustmentNoteRecord();

		/// <summary>
		/// Get/Set the Text of the current Adjustment Note Rec.
		/// </summary>
		string Text { get; set; }

		/// <summary>
		/// Create a new Adjustment Note instance based on the current data that is loaded.
		/// </summary>
		/// <param name="con"></param>
		void Insert(IConnection con);
		}

	}
