/*
 * Holds a customer number, state code and product type for creating a data services account.
 */
namespace Pelnero.BillingStatements.Entities.Requests {
	public class CreateDataServicesAccountRequest {
		public string customerNumber { get; set; }
		public string stateCode { get; set; }
		public string productType { get; set; }
	}
}
