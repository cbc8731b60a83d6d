namespace Rallato.Common.Insurance
{
	/// <summary>
	/// How a carrier's co-pay is worked into an estimate (the carrier's and the patient's coverage column).
	/// </summary>
	public enum CoPayCalcOptions
	{
		NoCopayCalculation = 0
	}
}
