/*
 * Names the kinds of patient and family edit operations, numbered from zero in declaration order,
 * so UndefinedPatientEditFlavor is 0.
 */
namespace Rallato.Common.Patient
{
	public enum EPatientEditFlavor
	{
		UndefinedPatientEditFlavor,
		NewHeadOfHousePatientEdit,
		FamilyMergePatientEdit,
		FamilySplitPatientEdit,
		TwoFamilyMixPatientEdit,
		DeletePatient,
		DeleteFamily,
        CheckForOrphanedInsPlans,
        CheckForOffsettingAdjustments,

        // The names that Rallato.PORep's record classes use.
        ChattyCathy,
        PaymentManager
	}
}
