/*
 * Names a few insurance-related codes with explicit, non-sequential values; Undefined is 0.
 */
namespace Pelnero.BillingStatements.Entities {

	public enum InsuranceEmp {
		Undefined = 0,
		PendingBilled = 22,
		HasOutstandingClaim = 33,
		TotalEstDeductible = 32,
		FamilyInsEst = 9
	}
}
