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
		OVERRIDE = 32,

		// An insurance payment that pays part of a claim (234's Insurance Payment Summary counts each of them
		// with its description as a payment of its own); the next free flag.
		PartialPayment = 64
	}
}
