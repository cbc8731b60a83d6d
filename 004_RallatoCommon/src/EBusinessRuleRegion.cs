namespace Rallato.Common
{
	/// <summary>
	/// Undefined is 0, so a default-initialized field reads as Undefined, not USA.
	/// </summary>
	public enum EBusinessRuleRegion
	{
		Undefined = 0,
		USA = 1,
		Canada = 2,
		Australia = 3
	}
}
