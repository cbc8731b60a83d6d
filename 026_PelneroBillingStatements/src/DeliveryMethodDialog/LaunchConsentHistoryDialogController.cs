/*
 * Thin entry point that forwards a guarantor id to the consent history use case, which loads the
 * journal lines and shows them in a dialog. Callers get an instance through the static Factory,
 * which must be assigned before use.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchConsentHistoryDialogController
    {
        public static IFactory<LaunchConsentHistoryDialogController> Factory { get; set; }

        private readonly LaunchConsentHistoryDialogUseCase launchConsentHistoryDialogUseCase;

        public LaunchConsentHistoryDialogController(LaunchConsentHistoryDialogUseCase launchConsentHistoryDialogUseCase)
        {
            this.launchConsentHistoryDialogUseCase = launchConsentHistoryDialogUseCase;
        }

        public void Execute(int guarantorId)
        {
            launchConsentHistoryDialogUseCase.Execute(guarantorId);
        }
    }
}
