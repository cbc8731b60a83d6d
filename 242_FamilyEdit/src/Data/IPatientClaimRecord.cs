using Rallato.Persist.Common;
using System;

namespace FamilyEdit.Data
{
	/// <summary>
	/// Every single solitary instance of a Insurance Claim shall be bort by this Claim Record Data Access Object.
	/// </summary>
	public interface IPatientClaimRecord
	{
		#region Properties
		/// <summary>
		/// Get/Set Claim Id
		/// </summary>
		int ClaimId { get; set; }

		/// <summary>
		/// Get/Set Guarantor Id
		/// </summary>
		int GuarId { get; set; }

		/// <summary>
		/// Get/Set Patient Id
		/// </summary>
		int PatientId { get; set; }

		#endregion

		#region Module Methods

		/// <summary>
		/// Update the current instance with new data as in the caser that a user made a modification to this 
		/// </summary>
		/// <param name="con"></param>
		/// <returns>false when something goes amiss with the instance</returns>
		bool Update(IConnection con);

		/// <summary>
		/// Delete the current instance of a Patient Insurance Claim
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		bool Delete(IConnection con);

		#endregion
	}
}
