namespace Rallato.Common.Progress
{
	/// <summary>
	/// Summary description for EConsentType.
	/// </summary>
	public enum EConsentType
	{
		/// <summary>
		/// Explicit numbers; zero means no consent type has been chosen.
		/// </summary>
		Undefined					= 0, 
		TreatmentCaseConsent		= 1,
		CreditCardConsent			= 2,

		// The names that Rallato.PORep's record classes use.
		ConsentForm = 3
	}
}
