/*
 * Plain holder of prepayment settings: two flags, default debit and credit adjustment records, and
 * a provider. Every property starts at its type's default.
 */
namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
	using POAssist;
	using PORep.Misc;

	internal class PrePaymentInfo
	{
		#region My Attribute/Properties

		internal bool IsEnabled { get; set; }
		internal bool IsItemizeAllocAdjsBillingStmtsEnabled { get; set; }
		internal DefAdjustmentRecord DefaultDebitAdjustment { get; set; }
		internal DefAdjustmentRecord DefaultCreditAdjustment { get; set; }
		internal Provider PrePaymentProvider { get; set; }
		#endregion
	}
}
