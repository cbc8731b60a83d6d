/*
 * Describes a statement service account: id, customer number, software group, data services id,
 * and separate enrolled and enabled flags for mail, electronic and text statements.
 */
namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService.ServiceResponseData {

	public class AccountData {

		public int AccountId { get; set; }
		public string CustomerNumber { get; set; }
		public string SoftwareGroup { get; set; }

		public bool MailStatementsEnrolled { get; set; }
		public bool MailStatementsEnabled { get; set; }

		public bool ElectronicStatementsEnrolled { get; set; }
		public bool ElectronicStatementsEnabled { get; set; }

		public bool TextStatementsEnrolled { get; set; }
		public bool TextStatementsEnabled { get; set; }

		public string DataServicesId { get; set; }
	}

}
