/*
 * Outcome of a statement submission, separating authentication, account, connection, server and
 * statement service errors from generic Error, Warning and Cancel.
 */
namespace Pelnero.BillingStatements.Entities.Responses {
	public enum SubmissionResponse {
		Unknown = 0,
		Success = 1,
		Error = 2,
		Cancel = 3,
		Warning = 4,
		AuthenticationError = 5,
		AccountError = 6,
		ConnectionError = 7,
		InternalServerError = 8,
		StatementServiceError = 9
	}
}
