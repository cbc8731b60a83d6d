using System;

namespace Rallato.Common.Progress
{
	/// <summary>
	/// Summary description for EProviderType.
	/// </summary>
	public enum EProviderType : byte
	{
		/// <summary>
		/// Undefined is zero; the rest follow by position, starting at 1.
		/// </summary>
		Undefined = 0,
		PrimaryProvider,
		SecondaryProvider,
		Staff,
		ExternalStaff
	}
}
