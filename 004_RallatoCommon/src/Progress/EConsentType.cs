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

		// The name that Rallato.PORep's record classes use for the treatment case consent forms (150's ConsentForm saves them so).
		ConsentForm = TreatmentCaseConsent,
		// The credit card consent forms, as 120's ConsentFormService loads them.
		AuthorizeCreditCard = CreditCardConsent
	}
}
