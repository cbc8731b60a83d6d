namespace Rallato.Common.PORep
{
	/// <summary>
	/// Kind of plan a carrier is (InsFlag of the carrier record).
	/// </summary>
	public enum EInsCarrierFlag : byte
	{
		Dental = 0,
		Medical = 1
	}

	/// <summary>
	/// Benefit/deductible flag of a purged claim's carrier (BenDeductFlag).
	/// </summary>
	public enum EInsClaimBenDeductFlag : byte
	{
	}
}
