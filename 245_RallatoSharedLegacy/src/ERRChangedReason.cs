using System;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Tells which parts of the related referral information have changed.
	/// </summary>
	[Flags]
	public enum ERRChangedReason
	{
		/// <summary>
		/// Values are single bits so several reasons can be combined in one event.
		/// </summary>
		Undefined = 0,
		ReferralInfoCleared = 1,
		ReferralTypeChanged = 2,
		ReferralIdChanged = 4,
		ReferralIdTypeChanged = 8,
		ReferralIdNumberChanged = 16,
		ReferralProviderChanged = 32
	}
}
