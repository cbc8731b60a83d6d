/*
 * User selection flags; combined members add single bits, for example All is 15 = 1+2+4+8, which
 * leaves out ExternalStaff (64).
 */
using System;

namespace Rallato.Common.Progress
{
	/// <summary>
	/// Summary description for EUserFilter.
	/// </summary>
	[Flags]
	public enum EUserFilter : short
	{
		None	= 0, 
		Primary = 1, 
		Secondary = 2,
        PrimaryAndSecondary = 3, 
		Staff = 4, 
		PrimarySecondaryStaff = 7,
		Inactive = 8,
		IncludeFakeAllGuy = 16,
		IncludeOnly10Phone = 32,
        ExternalStaff = 64,
        PrimarySecondaryStaffExternal = 71,
        All = 15,
	}
}
