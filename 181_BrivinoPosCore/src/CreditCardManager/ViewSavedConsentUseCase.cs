/*
 * Shows a signed consent form by passing its id to the consent form service.
 */
using Brivino.Pos.Core.TokenizeCreditCard;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class ViewSavedConsentUseCase
    {
        private readonly IConsentFormService consentFormService;

        public ViewSavedConsentUseCase(IConsentFormService consentFormService)
        {
            this.consentFormService = consentFormService;
        }

        public void ShowSignedConsentForm(int signedConsentId)
        {
            consentFormService.ShowConsentForm(signedConsentId);
        }
    }
}
