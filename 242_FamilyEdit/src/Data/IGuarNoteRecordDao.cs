using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// A guarantor note. Call NewGuarNoteRecord before filling NoteId and Text for Insert.
	/// </summary>
	public interface IGuarNoteRecordDao
	{
		/// <summary>
		/// Get/Set the note id of the Current Note Record
		/// </summary>
		int NoteId { get; set; }

		/// <summary>
		///  Get/Set the text of the current Note Record
		/// </summary>
		string Text { get; set; }

		/// <summary>
		/// Insert a new GuarNote Record from the current data based on the current state of the Gurantor Access Object.
		/// </summary>
		/// <param name="con"></param>
		void Insert(IConnection con);

		/// <summary>
		/// Creates a new GuarNote Record.
		/// </summary>
		void NewGuarNoteRecord();
		}
	}
