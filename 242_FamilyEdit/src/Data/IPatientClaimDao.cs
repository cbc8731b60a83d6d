using System.Collections.Generic;

using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
	/// <summary>
	/// This is a Dao object that just returns a enumeration of PatientClaimRecord data access objects.  The reason for this abstraction is
	/// that the PatientClaimRecord is used in other methods that a financial ledger item (clinical) to a insurance claim ledger item (an administrative)
	/// </summary>
	public interface IPatientClaimDao
	{
		/// <summary>
		/// Returns every claim row for one patient, using the caller's connection.
		/// </summary>
		IEnumerable<IPatientClaimRecord> SelectClaimByPatId(int patId, IConnection con);

    }
}
