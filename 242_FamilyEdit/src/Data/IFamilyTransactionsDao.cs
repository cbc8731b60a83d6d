using System.Collections.Generic;
using Rallato.PORep.Production;

namespace FamilyEdit.Data
{
	/// <summary>
	/// DAO for procedures, adjustments, payments
	/// </summary>
    interface IFamilyTransactionsDao
    {
		/// <summary>
		/// Gets completed procedures, adjustments, and payments
		/// </summary>
		/// <param name="guarId">the guarantor id</param>
		/// <returns>A List of type ProcLogRecord</returns>
		List<ProcLogRecord> FamilyTransactions(int guarId);

	    /// <summary>
	    /// Gets completed procedures, adjustments, and payments for individual patient
	    /// </summary>
	    /// <param name="patId"></param>
	    /// <returns></returns>
	    List<ProcLogRecord> PatientTransactions(int patId);
    }
}
