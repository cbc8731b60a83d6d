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

        // The names that Rallato.PORep's record classes use.
        Primary = 10,
        postClaim = 11,
        // Classes that 144's ledger code reads from the procedure log and no code here writes.
        QuickEntry = 12,
        QuickEntryIns = 13,
        DownPayment = 14,
        AssignmentOfBenefits = 15
	}
}
