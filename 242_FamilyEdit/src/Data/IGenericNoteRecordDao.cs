using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// A note row for a guarantor, selected by note type, for example billing type or billing
	/// statement.
	/// </summary>
	public interface IGenericNoteRecordDao
	{

		#region Properties

		/// <summary>
		/// The NoteId
		/// </summary>
		int Noteid { get; set; }

		/// <summary>
		/// The NOTE 
		/// </summary>
		string NoteText { get; set; }

		/// <summary>
		/// The type of note
		/// </summary>
		byte Notetype { get; set; }

		#endregion

		#region Functions
		/// <summary>
		/// Delete a DxXL_Note record in the note table.
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		bool Delete(IConnection con);

		/// <summary>
		/// Inserts a new note.
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		bool Insert(IConnection con);

		/// <summary>
		/// Update the Notes Record.
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		bool Update(IConnection con);

		/// <summary>
		/// Load the Note Record specified by guarId or BillingType Note --> guarId = @Guarantor ID 
		/// or noteType = @BilType, dependin on the param noteType.
		/// </summary>
		/// <param name="guarId"></param>
		/// <param name="noteType"></param>
		/// <param name="con"></param>
		/// <returns></returns>
		IGenericNoteRecordDao LoadNoteRecord(int guarId, byte noteType, IConnection con);

		/// <summary>
		/// Create a new Note Record based on what noteType is which is either noteClass (for BillingType) or noteType for Billing Statement.
		/// </summary>
		/// <param name="noteType">Either BillingType or BilltingStatement Notes are valid</param>
		/// <returns></returns>
		IGenericNoteRecordDao NewNoteRecord(byte noteType);

		#endregion

		}
	}
