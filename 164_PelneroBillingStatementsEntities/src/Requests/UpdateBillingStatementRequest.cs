/*
 * Carries one statement plus the options for updating it: sort order, message text, payment due
 * date, insurance and description flags, prepay allocation ids, name range, balance thresholds and
 * aging filters. Unlike BillingStatementsRequest, the aging choices are plain settable flags
 * rather than values computed from a cut-off, so a caller filling them must copy
 * DoAgingGreaterThan30, 60 and 90 from the source request.
 */
using System;

namespace Pelnero.BillingStatements.Entities.Requests {
	public class UpdateBillingStatementRequest {
		public bool ExcludeEstPatPortionForClaimsPending { get; set; }
		public BillingStatement BillingStatement { get; set; }
		public SortByType SortByType { get; set; }
		public string StatementMessage { get; set; }
		public bool ShowInsurance { get; set; }
		public bool ShowAdaProcCodeDescription { get; set; }
		public bool ItemizeProcWithClaimPending { get; set; }
		public DateTime PaymentDueDate { get; set; }
		public bool PrintInsuranceEstimate { get; set; }
		public bool PrintPaymentPlanAmtOrMinPayment { get; set; }
		public string StartLastName { get; set; }
		public string EndLastName { get; set; }
		public string StartFirstName { get; set; }
		public string EndFirstName { get; set; }
		public string StartMi { get; set; }
		public string EndMi { get; set; }
		public bool PrintDueDate { get; set; }
		public bool IsPrePayAllocEnabled { get; set; }
		/// <summary>
		/// These are named PrePayDebitAdjId and PrePayCreditAdjId on BillingStatementsRequest, so
		/// copying between the two must map them by meaning.
		/// </summary>
		public int PrePayDebitAdjustmentId { get; set; }
		public int PrePayCreditAdjustmentId { get; set; }
		public bool IsItemizeAllocAdjEnabled { get; set; }
		public bool SkipAccountsWithClaimPending { get; set; }
		public bool ShowProvIdInProcCodeDescription { get; set; }
		public decimal MinPatientPortion { get; set; }
		public bool OnlyForPaymentAgreementsOrPlans { get; set; }
		/// <summary>
		/// Nothing here keeps more than one of these flags from being true, whereas in
		/// BillingStatementsRequest at most one can be.
		/// </summary>
		public bool DoAgingGreaterThan30 { get; set; }
		public bool DoAgingGreaterThan60 { get; set; }
		public bool DoAgingGreaterThan90 { get; set; }
		public bool PrintCreditBalances { get; set; }
		public decimal MinimumBalanceToBill { get; set; }
		public StatementType StatementFormat { get; set; }
		public bool IncludePartiallyPaid { get; set; }
	}
}
