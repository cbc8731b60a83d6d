/*
 * Opens the application's dialogs: credit allocation for a guarantor id, guarantor selection
 * returning a patient, and filter editing, which takes the current filter and returns one.
 */
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.Business;

namespace ProviderCreditBalancesManager.ViewModels
{
    public interface IDialogLauncher
    {
        bool LaunchAllocateCreditBalanceDialog(int guarantorId);

        Patient LaunchSelectGuarantorDialog();

        IProviderCreditBalancesSettings LaunchFilterDialog(IProviderCreditBalancesSettings filter);
    }
}
