/*
 * Carries the selection criteria and print options for one statement run: guarantor, provider,
 * name and billing-code ranges, dates, balance thresholds, aging filters and output flags.
 * ListOfGuarantorsBillingStatementRequest extends it with an explicit list of guarantor ids.
 * Computed properties turn the raw range and aging fields into yes/no decisions on which filters
 * apply.
 */
using System;
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities.Requests {
	/// <summary>
	/// Adds specific guarantor ids while keeping every inherited range and option field.
	/// </summary>
	public class ListOfGuarantorsBillingStatementRequest : BillingStatementsRequest {
		public List<int> Guarantors { get; set; }
	}

	public class BillingStatementsRequest {
		public int StartGuarantorId { get; set; }
		public int EndGuarantorId { get; set; }
		public string ProviderStart { get; set; }
		public string ProviderEnd { get; set; }
		public DateTime StatementDate { get; set; }
		public DateTime BalanceForwardDate { get; set; }
		public decimal MinimumBalanceToBill { get; set; }
		public decimal MinimumPatientPortion { get; set; }
		public DateTime ReportDate { get; set; }
		public bool PrintCreditBalances { get; set; }
		public bool SkipAccountsWithClaimPending { get; set; }
		public bool ItemizeProcWithClaimPending { get; set; }
		public bool PrintInsuranceEstimate { get; set; }
		public bool PrintAgreedPaymentOrMinimumAmount { get; set; }
		public bool PrintPracticeInfo { get; set; }
		public bool PrintAging { get; set; }
		public bool AllowCreditCardPayment { get; set; }
		public bool ExcludeEstPatPortionForClaimsPending { get; set; }
		public bool PrintIfNoBillHasBeenSent { get; set; }
		public bool OnlyAged { get; set; }
		public bool PrintDueDate { get; set; }
		public bool OnlyForPaymentAgreementsOrPlans { get; set; }
		public int NumberOfDays { get; set; }
		public int AgeCutOff { get; set; }
		public string EndLastName { get; set; }
		public string EndFirstName { get; set; }
		public string EndMi { get; set; }
		public string StartLastName { get; set; }
		public string StartFirstName { get; set; }
		public string StartMi { get; set; }
		public string StartName { get; set; }
		public string EndName { get; set; }
		public int BillingCodeEnd { get; set; }
		public int BillingCodeStart { get; set; }
		public DateTime TransactionsEndDate { get; set; }
		public bool UseProviderInfo { get; set; }

		/// <summary>
		/// A provider filter applies only when ProviderStart has text and ProviderEnd does not
		/// begin with a tilde, e.g. "A" to "~" gives false and "A" to "M" gives true; ProviderEnd
		/// must be non-null whenever ProviderStart has text, since StartsWith is called on it.
		/// </summary>
		public bool DoProviderCheck => !string.IsNullOrWhiteSpace(ProviderStart) && !ProviderEnd.StartsWith("~");

		/// <summary>
		/// The billing-code filter is off only for the full span, start 1 or less and end 99 or
		/// more; e.g. 1 to 99 gives false, while 2 to 99 or 1 to 50 gives true.
		/// </summary>
		public bool DoBillingCheck => BillingCodeStart > 1 || BillingCodeEnd < 99;

		/// <summary>
		/// Each aging check needs OnlyAged plus an AgeCutOff of exactly 30, 60 or 90, so at most
		/// one of the three is true and a cut-off such as 45 makes all three false.
		/// </summary>
		public bool DoAgingGreaterThan30 => OnlyAged && AgeCutOff == 30;

		public bool DoAgingGreaterThan60 => OnlyAged && AgeCutOff == 60;

		public bool DoAgingGreaterThan90 => OnlyAged && AgeCutOff == 90;

		public SortByType SortType { get; set; }
		public bool IsItemizeAllocAdjEnabled { get; set; }
		public int PrePayCreditAdjId { get; set; }
		public int PrePayDebitAdjId { get; set; }
		public int ReportId { get; set; }
		public bool IsPrePayAllocEnabled { get; set; }
		public StatementType StatementFormat { get; set; }
		public bool IncludePartiallyPaid { get; set; }
	}
}
