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
		ExternalStaff,
		Non_Staff,
		FormerPrimaryProvider,

		// The names that Rallato.PORep's record classes use.
		Dentist = 10,
		Specialist = 11,
		Hygenist = 12,
		Therepist = 13,

		// The staff types of Active Directory users (240): in-house and external providers and staff.
		ExternalDentist = 14,
		DentalAssistant = 15,
		ExternalDentalAssistant = 16,
	}
}
