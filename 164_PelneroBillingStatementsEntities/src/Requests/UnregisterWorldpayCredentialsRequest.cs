/*
 * Holds the account id and password for unregistering Worldpay credentials.
 */
namespace Pelnero.BillingStatements.Entities.Requests {
	public class UnregisterWorldpayCredentialsRequest {
		public string AccountId { get; set; }
		public string Password { get; set; }
	}
}
