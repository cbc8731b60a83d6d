/*
 * Lists dunning message kinds: Standard, Insurance and LastPayment, each split into 0–30, 30–60,
 * 60–90 and over-90 buckets, then payment-agreement messages for 0, 1, 2 or more than 2 missed
 * payments on monthly, semi-monthly, bi-weekly and weekly schedules.
 */
namespace Pelnero.BillingStatements.Entities {
	public enum DunningType {
		/// <summary>
		/// Numbering is implicit from 0, so Unknown is the default, Standard_0_30 is 1 and
		/// PaymentAgreementMissedOver2WeeklyPayments is 28; inserting a member renumbers all later
		/// ones.
		/// </summary>
		Unknown,
		Standard_0_30,
		Standard_30_60,
		Standard_60_90,
		Standard_Over90,
		Insurance_0_30,
		Insurance_30_60,
		Insurance_60_90,
		Insurance_Over90,
		LastPayment_0_30,
		LastPayment_30_60,
		LastPayment_60_90,
		LastPayment_Over90,
		PaymentAgreementMissed0MonthlyPayments,
		PaymentAgreementMissed1MonthlyPayments,
		PaymentAgreementMissed2MonthlyPayments,
		PaymentAgreementMissedOver2MonthlyPayments,
		PaymentAgreementMissed0SemiMonthlyPayments,
		PaymentAgreementMissed1SemiMonthlyPayments,
		PaymentAgreementMissed2SemiMonthlyPayments,
		PaymentAgreementMissedOver2SemiMonthlyPayments,
		PaymentAgreementMissed0BiWeeklyPayments,
		PaymentAgreementMissed1BiWeeklyPayments,
		PaymentAgreementMissed2BiWeeklyPayments,
		PaymentAgreementMissedOver2BiWeeklyPayments,
		PaymentAgreementMissed0WeeklyPayments,
		PaymentAgreementMissed1WeeklyPayments,
		PaymentAgreementMissed2WeeklyPayments,
		PaymentAgreementMissedOver2WeeklyPayments
	}
}
