using System;
using Rallato.Persist.Common;

namespace FamilyEdit.Data {

	/// <summary>
	/// Patient account history row. Load it with LoadPatientRecord before changing GuarId and
	/// calling UpdateRecord.
	/// </summary>
	public interface IHistPatRecordDao
	{
		#region Properties

		/// <summary>
		/// Gets/Sets Guarantor Id
		/// </summary>
		int GuarId { get; set; }

		#endregion

		/// <summary>
		/// Gets a Patient Record and creates the internal Time PatRecord
		/// </summary>
		/// <param name="patId">The Patient Id to be loaded</param>
		/// <param name="con">An IConnection Instance</param>
		void LoadPatientRecord(int patId, IConnection con);

		/// <summary>
		/// Update a changed Version of a PatRecord
		/// </summary>
		/// <param name="con">The Connection Instance</param>
		void UpdateRecord(IConnection con);		
	}
}
