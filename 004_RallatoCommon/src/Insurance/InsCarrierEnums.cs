namespace Rallato.Common.Insurance
{
	/// <summary>
	/// Plan details that the carrier record keeps as small numbers.
	/// </summary>
	public enum PlanType : byte
	{
		Indemnity = 0
	}

	public enum BlankYesNo : byte
	{
		Blank = 0,
		Yes = 1,
		No = 2
	}

	public enum CoordinationOfBenefits : byte
	{
		None = 0
	}

	public enum PaidOn : byte
	{
		None = 0
	}
}
