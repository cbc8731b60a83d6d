/*
 * Shows the consent checkbox dialog and reports the guarantor's choice as a bool.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    public class LaunchGuarantorConsentCheckboxDialogPresenter
    {
        private readonly ILaunchGuarantorConsentCheckboxDialogView launchGuarantorConsentCheckboxDialogView;

        public LaunchGuarantorConsentCheckboxDialogPresenter(ILaunchGuarantorConsentCheckboxDialogView launchGuarantorConsentCheckboxDialogView)
        {
            this.launchGuarantorConsentCheckboxDialogView = launchGuarantorConsentCheckboxDialogView;
        }

        public bool Present()
        {
            // A fresh view model per call means GaveConsent starts false each time; the value read
            // after View returns is the answer.
            var launchGuarantorConsentCheckboxDialogViewModel = new LaunchGuarantorConsentCheckboxDialogViewModel(launchGuarantorConsentCheckboxDialogView);
            launchGuarantorConsentCheckboxDialogView.View(launchGuarantorConsentCheckboxDialogViewModel);
            return launchGuarantorConsentCheckboxDialogViewModel.GaveConsent;
        }
    }
}
