/*
 * Outcomes of enabling statements, from success through credential, account and server failures,
 * with Undefined as 0.
 */
namespace Pelnero.BillingStatements.Entities {
	public enum EnableStatementsResult {
		Undefined = 0,
		Success = 1,
		NotEnabled = 2,
		InvalidCredentials = 3,
		AccountDoesNotExist = 4,
		AccountIsForbidden = 5,
		InternalServerError = 6
	}
}
