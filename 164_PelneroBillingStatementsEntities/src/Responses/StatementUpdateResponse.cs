/*
 * Outcome of updating one statement: success, error or skip, with Unknown as 0.
 */
namespace Pelnero.BillingStatements.Entities.Responses {
	public enum StatementUpdateResponse {
		Unknown = 0,
		Success = 1,
		Error = 2,
		Skip = 3
	}
}
