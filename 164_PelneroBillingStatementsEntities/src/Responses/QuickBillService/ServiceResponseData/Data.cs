/*
 * Holds a submission id from service response data.
 */
namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService.ServiceResponseData {

	public class Data {
		public int submissionId { get; set; }
	}

}
