/*
 * Holds the state that the archive commands share: the patient, related records, balances and
 * offsetting choices, plus an ArchiveNote string that the Append commands extend and
 * WritePatientNoteCommand saves.
 */
using Pelnero.Family.Models;
using Rallato.Common.Finance;
using System.Collections.Generic;

namespace Pelnero.Family.Business
{
	public interface IPatientArchiveContext
	{
		Patient Patient { get; }

		Patient Guarantor { get; }

		/// <summary>
		/// Settable so that the note-building commands can append to it with += instead of
		/// replacing it.
		/// </summary>
		string ArchiveNote { get; set; }

		Employer PatientEmployer { get; }

		bool OffsettingOptionsChanged { get; }

		bool ForceOffsettingOptionsToSave { get; set; }

		IAdjustmentType OffsettingChargeAdjustmentType { get; set; }

		IAdjustmentType OffsettingCreditAdjustmentType { get; set; }

		decimal PatientBalance { get; }

		IEnumerable<ProviderBalance> ProviderBalances { get; }

		IEnumerable<ProviderBalance> FamilyProviderBalances { get; }

		IEnumerable<OffsettingAdjustmentInfo> OffsettingAdjustments { get; }

		/// <summary>
		/// Other patients whose insured ids CleanupInsuranceUsersCommand clears when they point at
		/// the archived patient's own insurances.
		/// </summary>
		IEnumerable<Patient> InsuranceUsers { get; }

		IEnumerable<Referral> Referrals { get; }

		IEnumerable<Insurance> Insurances { get; }

		IEnumerable<RecallPending> ContinuingCare { get; }

		bool HasPatientProviderBalances();
	}
}
