/*
 * Sort order choices, patient name or date, used by the statement and line item requests; Unknown
 * is 0.
 */
namespace Pelnero.BillingStatements.Entities {
	public enum SortByType {
		Unknown,
		PatientName,
		Date
	}
}
