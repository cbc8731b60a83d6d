namespace Rallato.Common.Insurance
{
	/// <summary>
	/// Which of the patient's carriers. None (0, also read as NoPref or NA) means no carrier and is
	/// left out of ValidInsPositions.
	/// </summary>
	public enum EInsurancePosition
	{
		None = 0,
		Primary = 1,
		Secondary = 2,
	}
}
