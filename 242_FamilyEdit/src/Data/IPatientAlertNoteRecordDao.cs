using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// The note text of a patient alert. The note id is the same as the alert id.
	/// </summary>
	public interface IPatientAlertNoteRecordDao
	{
		/// <summary>
		/// Get/Set the NoteId for the Patient Alert Note
		/// </summary>
		int NoteId { get; set; }

		/// <summary>
		/// Get/Set the Text for the Patient Alert Note
		/// </summary>
		string Text { get; set; }

		/// <summary>
		/// Insert a New Patient Alert Note instance to the database based on the current data that is in the Access Object.
		/// </summary>
		/// <param name="con"></param>
		void Insert(IConnection con);

		/// <summary>
		/// Create a brand new anit clean Patient Alert Note
		/// </summary>
		/// <returns></returns>
		IPatientAlertNoteRecordDao NewPatientAlertNoteRecord();

		/// <summary>
		/// Loads the Patient Alert Recoed based on the NoteId is also equal to the alertId,
		/// </summary>
		/// <param name="alertId"></param>
		/// <param name="con"></param>
		void LoadPatientAlertNoteRecord(int alertId, IConnection con);

		}
	}
