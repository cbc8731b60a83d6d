/*
 * Gives the settings UI three entry points into SaveQuickBillSettingsUseCase: saving an account,
 * detecting unsaved changes and asking the user whether to save them. Each call is forwarded
 * unchanged, and the static Factory property holds whatever factory the host assigns.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Responses;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class SaveQuickBillSettingsController
    {
        private readonly SaveQuickBillSettingsUseCase saveQuickBillSettingsUseCase;

        public static IFactory<SaveQuickBillSettingsController> Factory { get; set; }

        public SaveQuickBillSettingsController(SaveQuickBillSettingsUseCase saveQuickBillSettingsUseCase)
        {
            this.saveQuickBillSettingsUseCase = saveQuickBillSettingsUseCase;
        }

        public QuickBillAccountResponse Execute(QuickBillAccount account, bool isNewAccount, ISettingsStatus settingsStatus)
        {
            // Execute maps to SaveQuickBillAccount, which marks the status QbVerifying before the
            // save runs.
            return saveQuickBillSettingsUseCase.SaveQuickBillAccount(account, isNewAccount, settingsStatus);
        }

        public bool HasUnsavedChanges(QuickBillAccount account, bool isNewAccount)
        {
            return saveQuickBillSettingsUseCase.HasUnsavedChanges(account, isNewAccount);
        }

        public bool UserWantsToSaveChanges()
        {
            return saveQuickBillSettingsUseCase.UserWantsToSaveChanges();
        }
    }
}
