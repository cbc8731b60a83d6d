namespace Rallato.Common.Insurance
{
	/// <summary>
	/// How a carrier's co-pay is worked into an estimate (the carrier's and the patient's coverage column).
	/// </summary>
	public enum CoPayCalcOptions
	{
		NoCopayCalculation = 0,

		// The stored InsCov values 1 to 3, named as InsEstimator's GuesEnums.CoPayCalcOptions names them.
		TotalFeexCoveragePercent = 1,
		TotalFeeCoPayxCovPercent = 2,
		TotalFeexCovPercentCoPay = 3
	}
}
