namespace Rallato.Common.Insurance
{
	/// <summary>
	/// Who a deductible or maximum amount row (ins_dedmaxamts) belongs to.
	/// </summary>
	public enum EEntityFlag : byte
	{
		Promary = 0,
		Patient = 1,
		Insurance = 2,
		Family = 3,
		Subscriber = 4
	}

	/// <summary>
	/// The year an amount row counts for.
	/// </summary>
	public enum EInsYearFlag : byte
	{
		CurrentYear = 0,
		PreviousYear = 1,
		LifeTime = 2,
	}

	public enum EInsOutOfNetworkFlag : byte
	{
		False = 0,
		True = 1,
	}

	/// <summary>
	/// Whether a custom definition is a deductible or a maximum.
	/// </summary>
	public enum EInsDeductible : byte
	{
		Maximum = 0,
		Deductible = 1
	}
}
