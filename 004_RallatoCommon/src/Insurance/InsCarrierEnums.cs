using System.ComponentModel;

namespace Rallato.Common.Insurance
{
	/// <summary>
	/// Plan details that the carrier record keeps as small numbers.
	/// </summary>
	public enum PlanType : byte
	{
		[Description("Indemnity")] Indemnity = 0
	}

	public enum BlankYesNo : byte
	{
		[Description("")] Blank = 0,
		[Description("Yes")] Yes = 1,
		[Description("No")] No = 2
	}

	public enum CoordinationOfBenefits : byte
	{
		[Description("")] None = 0
	}

	public enum PaidOn : byte
	{
		[Description("")] None = 0
	}
}
