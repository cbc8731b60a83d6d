using System;

namespace Rallato.Common.Progress
{
	[Flags]
	public enum EPreAuthStatus : byte
	{
		/// <summary>
		/// Although marked Flags, these are sequential 0 to 4 with Required at 8, so Rejected
		/// equals Sent | Accepted.
		/// </summary>
		Unset,
		Sent,
		Accepted,
		Rejected,
		Needed,
		Required = 8,

		// The names that Rallato.PORep's record classes use.
		MISSING = 16,
		OVERRIDE = 32
	}
}
