/*
 * Coordinates saving QuickBill settings. Change detection goes to
 * ShouldSaveQuickBillAccountUseCase, saving goes to SaveQuickBillAccountSettingsUseCase, and the
 * unsaved-changes prompt is shown through the message presenter.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Responses;

using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Entities;

namespace Pelnero.BillingStatements.Settings
{
    public class SaveQuickBillSettingsUseCase
    {
        private readonly IMessagePresenter messagePresenter;
        private readonly SaveQuickBillAccountSettingsUseCase saveQuickBillAccountSettingsUseCase;
        private readonly ShouldSaveQuickBillAccountUseCase shouldSaveQuickBillAccountUseCase;

        public SaveQuickBillSettingsUseCase(IMessagePresenter messagePresenter, 
            SaveQuickBillAccountSettingsUseCase saveQuickBillAccountSettingsUseCase,
            ShouldSaveQuickBillAccountUseCase shouldSaveQuickBillAccountUseCase)
        {
            this.messagePresenter = messagePresenter;
            this.saveQuickBillAccountSettingsUseCase = saveQuickBillAccountSettingsUseCase;
            this.shouldSaveQuickBillAccountUseCase = shouldSaveQuickBillAccountUseCase;
        }

        public bool HasUnsavedChanges(QuickBillAccount account, bool isNewAccount)
        {
            return shouldSaveQuickBillAccountUseCase.HasUnsavedChanges(account, isNewAccount);
        }

        public QuickBillAccountResponse SaveQuickBillAccount(QuickBillAccount account, bool isNewAccount, ISettingsStatus settingsStatus)
        {
            // QbVerifying is set first. The account save overwrites it with QbVerified or QbError
            // whenever it returns, but a null account throws and leaves QbVerifying in place.
            settingsStatus.SetStatus(SaveSettingsStatus.QbVerifying);
            return saveQuickBillAccountSettingsUseCase.Execute(account, isNewAccount, settingsStatus);
        }

        public bool UserWantsToSaveChanges()
        {
            // This replaces the process-wide product factory before ApplicationName is read, so
            // the dialog title comes from QuickBillProductFactory. The replacement stays in effect
            // after this call.
            BrivinoProductFactory.Instance = new QuickBillProductFactory();
            // Only an explicit Yes counts as wanting to save; any other dialog result returns
            // false.
            return messagePresenter.WarnUserWithQuestion(new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = "You have unsaved changes. Would you like to save changes?",
            }) == BrivinoDialogResult.Yes;
        }
    }
}
