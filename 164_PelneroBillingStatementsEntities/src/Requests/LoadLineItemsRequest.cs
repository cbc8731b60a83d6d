/*
 * Bundles the statement whose line items are loaded with the sort order, description and insurance
 * options, allocation-adjustment itemizing and the prepay credit and debit adjustment ids;
 * ILineItemsDao.Load takes it.
 */
namespace Pelnero.BillingStatements.Entities.Requests {
	public class LoadLineItemsRequest {
		public BillingStatement BillingStatement { get; set; }
		public SortByType SortByType { get; set; }
		public bool ShowAdaCodeInDescription { get; set; }
		public bool PrintInsuranceEstimate { get; set; }
		public bool LoadInsuranceItems { get; set; }
		public bool IsItemizeAllocationAdjustmentsBillingStatementsEnabled { get; set; }
		public int PrePayCreditAdjustmentId { get; set; }
		public int PrePayDebitAdjustmentId { get; set; }
		public bool ShowProviderIdInDescription { get; set; }
	}
}
