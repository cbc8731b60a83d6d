/*
 * Pairs a statements submission with the account id and password used to submit it.
 */
namespace Pelnero.BillingStatements.Entities.Requests {
	public class SubmitBillingStatementsRequest {
		public Submission.BillingStatements BillingStatementsSubmission { get; set; }
		public string AccountId { get; set; }
		public string Password { get; set; }
	}
}
