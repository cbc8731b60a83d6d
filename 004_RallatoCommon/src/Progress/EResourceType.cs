namespace Rallato.Common.Progress
{
	/// <summary>
	/// Summary description for EResourceType.
	/// </summary>
	public enum EResourceType : byte
	{
		/// <summary>
		/// Practice is zero; later members are numbered by position, so append only.
		/// </summary>
		Practice = 0,
		Provider,
		Staff,
		Operatory,
        ProvTimeBlock,
        OperatoryTimeBlock,
	}
}
