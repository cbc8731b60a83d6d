namespace Rallato.Common.Progress
{
    /// <summary>
    /// Types of procedure log items
    /// </summary>
	public enum EProcLogClass : byte
	{
		/// <summary>
		/// Implicit values 0 to 9 by position; keep order, since values are stored as bytes.
		/// </summary>
		BalanceForward,
		Payment,
		Adjustment,
		Insurance,
		FinanceCharge,
		PayBook,
		Preauthor,
        SpecialAdjustment,
        LateCharge,
        Procedure,
        Admin = Adjustment,

        // The names that Rallato.PORep's record classes use.
        ADJUSTMENT = Adjustment,
        PaymentOrAdj = Payment,
        PaymentInsurance = PayBook,
        InsPayment = Insurance,
        FinCharge = FinanceCharge,
        LateChg = LateCharge,
        SpecialAdj = SpecialAdjustment,
        Primary = 10,
        postClaim = 11
	}
}
