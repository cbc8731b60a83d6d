/*
 * Builds a new LaunchGuarantorConsentCheckboxDialogPresenter around the injected view on every
 * Execute and returns the result of its Present call.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    public class LaunchGuarantorConsentCheckboxDialogUseCase
    {
        private readonly ILaunchGuarantorConsentCheckboxDialogView launchGuarantorConsentCheckboxDialogView;

        public LaunchGuarantorConsentCheckboxDialogUseCase(ILaunchGuarantorConsentCheckboxDialogView launchGuarantorConsentCheckboxDialogView)
        {
            this.launchGuarantorConsentCheckboxDialogView = launchGuarantorConsentCheckboxDialogView;
        }

        public bool Execute(int guarantorId)
        {
            // No presenter state survives between calls; only the view instance is shared.
            var launchGuarantorTextConsentDialogPresenter = new LaunchGuarantorConsentCheckboxDialogPresenter(launchGuarantorConsentCheckboxDialogView);
            return launchGuarantorTextConsentDialogPresenter.Present();
        }
    }
}
