/*
 * Names each default setting for statement generation: From/To pairs for the guarantor, provider
 * and billing-type ranges, then thresholds, print flags, sort and submission choices.
 */
namespace Pelnero.BillingStatements.Entities {
	public enum BillingStatementDefaultSettingTypes {
		/// <summary>
		/// Members are numbered from 0, so Unknown is the default value and inserting a member
		/// renumbers every later one.
		/// </summary>
		Unknown,
		GuarantorRangeFrom,
		GuarantorRangeTo,
		ProviderRangeFrom,
		ProviderRangeTo,
		BillingTypeRangeFrom,
		BillingTypeRangeTo,
		MinimumBalanceToBill,
		PrintCreditBalances,
		SkipAccountsWithClaimPending,
		MinimumPatientPortion,
		IncludeOutstandingProcedures,
		PrintInsuranceEstimate,
		PrintAgreedPaymentOrMinimumAmount,
		PrintPracticeInfo,
		PrintMailingLabels,
		PrintAccountAging,
		AllowCreditCardPayment,
		ExcludeEstimatedPatientPortionForClaimsPending,
		PrintIfNoBillHasBeenSent,
		OnlyBillAccountsAged,
		AgeCutOff,
		SortType,
		StatementSubmissionType,
		PrintDueDate,
		OnlyForPaymentAgreementsOrPlans,
		NumberOfDays
	}
}
