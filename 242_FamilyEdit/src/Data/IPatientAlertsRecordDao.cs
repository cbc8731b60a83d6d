using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Common;

namespace FamilyEdit.Data {

	/// <summary>
	/// One patient alert row, owned by a guarantor and a patient, and rewritten when the patient
	/// changes family.
	/// </summary>
	public interface IPatientAlertsRecordDao
	{
		#region Properties

		/// <summary>
		/// Gets/Sets the AlertId for the PatAlertRecord
		/// </summary>
		int AlertId { get; set; }

		/// <summary>
		/// Gets/Sets the AlertType for the PatAlertRecord
		/// </summary>
		EPatientAlertType AlertType { get; set; }

		/// <summary>
		/// Gets/Sets the GuarId for the PatAlertRecord
		/// </summary>
		int GuarId { get; set; }

		/// <summary>
		/// Gets/Sets the PatId for the PatAlertRecord
		/// </summary>
		int PatId { get; set; }

		/// <summary>
		/// Gets/Sets the Appointment Symbol for the PatAlertRecord
		/// </summary>
		byte Apptsymbol { get; set; }
		#endregion

		#region Functions

		/// <summary>
		/// Updates the Current Patient Alerts Record
		/// </summary>
		void UpdateRecord(IConnection con);

		/// <summary>
		/// Loads all alerts owned by one guarantor.
		/// </summary>
		List<IPatientAlertsRecordDao> LoadPatientAlertRecords(int GuarId);

		/// <summary>
		/// Gets a new instance of the PatAlert Access Object.
		/// </summary>
		/// <returns></returns>
		IPatientAlertsRecordDao GetBlankPatientAlertsRecord();

		/// <summary>
		/// Make a new copy of PatAlertRec
		/// </summary>
		/// <returns></returns>
		IPatientAlertsRecordDao GetCopyOfPatientAlertsRecord();

		/// <summary>
		/// Insert a new instance of PatAlertRec
		/// </summary>
		/// <param name="con"></param>
		void InsertRecord(IConnection con);

		#endregion
		}
	}
