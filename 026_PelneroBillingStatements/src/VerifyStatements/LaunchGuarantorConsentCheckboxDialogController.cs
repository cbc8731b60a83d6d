/*
 * Entry point for the guarantor consent checkbox dialog: Execute forwards the guarantor id to the
 * use case and returns its answer, which is the view model's GaveConsent flag once the dialog's
 * View call returns.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    using Brivino.Core;

    public class LaunchGuarantorConsentCheckboxDialogController
    {
        private readonly LaunchGuarantorConsentCheckboxDialogUseCase launchGuarantorConsentCheckboxDialogUseCase;
        public static IFactory<LaunchGuarantorConsentCheckboxDialogController> Factory { get; set; }

        public LaunchGuarantorConsentCheckboxDialogController(LaunchGuarantorConsentCheckboxDialogUseCase launchGuarantorConsentCheckboxDialogUseCase)
        {
            this.launchGuarantorConsentCheckboxDialogUseCase = launchGuarantorConsentCheckboxDialogUseCase;
        }

        public bool Execute(int guarantorId)
        {
            return launchGuarantorConsentCheckboxDialogUseCase.Execute(guarantorId);
        }
    }
}
