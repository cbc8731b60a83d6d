/*
 * Decides the delivery methods of a batch of billing statements before they are sent. When the
 * stored QuickBill settings have verify-statements selected, it gathers the accounts, the
 * guarantor-notes right, credential and DorroRix state into a VerifyStatementsModel and hands it
 * to a new presenter that shows the verify screen. Otherwise the user picks a QuickBill user, that
 * user's registration code is checked, and each statement's SendByMail, SendByText and
 * SendElectronically flags are set from its guarantor preference or the practice default. Those
 * flags are limited by the channels the chosen account has enabled. The settings DAO is loaded on
 * each call rather than cached.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.QuickBillUser;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Rallato.Common.QuickBill;
using IQuickBillSettingsService = Rallato.Common.QuickBill.IQuickBillSettingsService;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.BillingStatements.Entities;
using Rallato.Common;
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.VerifyStatements
{
    public class VerifyStatementsUseCase
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly QuickBillUserUseCase quickBillUserUseCase;
        private readonly IVerifyStatementsView verifyStatementsView;
        private readonly IPermissionsUseCase permissionsUseCase;
        private readonly IValidateAccountCredentialsUseCase validateAccountCredentialsUseCase;
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly IQuickBillSettingsService settingsService;
        private readonly IOptionsProviderService optionsProviderService;
        private readonly IUserInfoDao userInfoDao;
        private readonly ITextConsentViewModel _textConsentViewModel;
        
        public VerifyStatementsUseCase(IQuickBillAccountSettingsDao quickBillAccountSettingsDao, QuickBillUserUseCase quickBillUserUseCase, IVerifyStatementsView verifyStatementsView, 
            IPermissionsUseCase permissionsUseCase, IValidateAccountCredentialsUseCase validateAccountCredentialsUseCase, 
            IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            IQuickBillSettingsService settingsService,
            IOptionsProviderService optionsProviderService,
            IUserInfoDao userInfoDao,
            ITextConsentViewModel textConsentViewModel)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.quickBillUserUseCase = quickBillUserUseCase;
            this.verifyStatementsView = verifyStatementsView;
            this.permissionsUseCase = permissionsUseCase;
            this.validateAccountCredentialsUseCase = validateAccountCredentialsUseCase;
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.settingsService = settingsService;
            this.optionsProviderService = optionsProviderService;
            this.userInfoDao = userInfoDao;
            _textConsentViewModel = textConsentViewModel;
        }

        public VerifyStatementsResponse Execute(List<BillingStatement> billingStatements, BillingStatementsRequest request)
        {
            // Passes a null connection, which is carried into the model and the view model's
            // Connection property.
            return Execute(billingStatements, request, null);
        }
        
        public VerifyStatementsResponse Execute(List<BillingStatement> billingStatements, BillingStatementsRequest request, IConnection connection)
        {
            // Settings are reloaded on every call, so a change between calls switches which branch
            // runs.
            if (quickBillAccountSettingsDao.Load().IsVerifyStatementsSelected)
            {
                return VerifyStatements(billingStatements, request, connection);
            }
          
            VerifyStatementsResponse verifyStatementsResponse = SelectQuickBillUser();
            // Cancel is returned only when no user id was chosen; statements are left untouched
            // and the response is still returned to the caller.
            if (verifyStatementsResponse.Result != Brivino.Core.UI.BrivinoDialogResult.Cancel)
            {
                SetDefaultDeliveryMethodForBillingStatements(billingStatements, verifyStatementsResponse.QuickBillUserId);
            }
            return verifyStatementsResponse;
        }

        private VerifyStatementsResponse SelectQuickBillUser()
        {
            string quickBillUserId = quickBillUserUseCase.Select();
            // A null, empty or whitespace-only id counts as cancelling, and the credential check
            // is skipped.
            if (string.IsNullOrWhiteSpace(quickBillUserId))
            {
                return new VerifyStatementsResponse()
                {
                    Result = Brivino.Core.UI.BrivinoDialogResult.Cancel
                };
            }
            // A Modified credential state aborts with an exception instead of a response; every
            // other state lets the selection through.
            if (RegistrationCodeCheckFails(quickBillUserId))
            {
                throw new QuickBillSettingsNotValidException("Registration Code check failed.");
            }
            return new VerifyStatementsResponse()
            {
                QuickBillUserId = quickBillUserId
            };
        }

        private void SetDefaultDeliveryMethodForBillingStatements(List<BillingStatement> billingStatements, string quickBillUserId)
        {
            // The practice default is read once and applied to every statement whose guarantor has
            // no preference of their own.
            DeliveryMethod defaultDeliveryMethod = settingsService.DefaultDeliveryMethod;
            QuickBillAccount quickBillUserAccount = GetQuickBillUserAccount(quickBillUserId);
            foreach (BillingStatement billingStatement in billingStatements)
            {
                // Example: preference PracticeDefault with a default of Mail selects Mail; any
                // other preference overrides the default.
                var deliveryMethod = (billingStatement.GuarantorBillingPreference != DeliveryMethod.PracticeDefault) ? billingStatement.GuarantorBillingPreference : defaultDeliveryMethod;
                // Each flag is overwritten both ways on every call, and needs the account's
                // channel enabled as well as the method selecting it.
                billingStatement.SendByMail = quickBillUserAccount.MailedStatementsEnabled && DeliveryMethodHelper.IsMailSelected(deliveryMethod);
                // Text additionally requires the account's text consent to have been given.
                billingStatement.SendByText = quickBillUserAccount.TextConsentGiven && quickBillUserAccount.TextStatementsEnabled && DeliveryMethodHelper.IsTextSelected(deliveryMethod);
                billingStatement.SendElectronically = quickBillUserAccount.EstatementsEnabled && DeliveryMethodHelper.IsEmailSelected(deliveryMethod);
            }
        }

        private QuickBillAccount GetQuickBillUserAccount(string quickBillUserId)
        {
             // List.Find returns null when no account has this id.
             return quickBillAccountSettingsDao.Load().QuickBillAccounts.Find(m => m.AccountId == quickBillUserId);
        }

        private bool RegistrationCodeCheckFails(string quickBillUserId)
        {
            return validateAccountCredentialsUseCase.Execute(quickBillUserId) == AccountCredentialsState.Modified;
        }

        private VerifyStatementsResponse VerifyStatements(List<BillingStatement> billingStatements, BillingStatementsRequest request, IConnection connection)
        {
            // A new presenter and user-list presenter are created for each verification, carrying
            // the passed connection.
            var verifyStatementsPresenter = new VerifyStatementsPresenter(verifyStatementsView, new QuickBillUserListPresenter(optionsProviderService), connection);
            List<QuickBillAccount> quickBillAccounts = quickBillUserUseCase.GetQuickBillAccounts();
            // The account flagged Default supplies both the preselected user id and the office
            // acknowledgement sent to every statement row.
            QuickBillAccount defaultAccount = quickBillAccounts.Find(x => x.Default);

            // The guarantor-notes column is shown only when the logged-in user holds the
            // EditGuarantorNotes right.
            var isShowGuarantorNoteEnabled = permissionsUseCase.DoesUserHaveRight(Password.GetLoggedUserId(), EPermission.EditGuarantorNotes);
            // The account counts as missing when Load(1) returns no rows.
            var isMissingEtransAccount = userInfoDao.Load(1).Count <= 0;
            var _officeAcknowledgement = defaultAccount.TextConsentGiven;

            var verifyStatementsModel = new VerifyStatementsModel {
                BillingStatements = billingStatements,
                StatementType = request.StatementFormat,
                QuickBillUsers = quickBillAccounts,
                Connection = connection,
                SelectedQuickBillUserId = defaultAccount.AccountId,
                ShowGuarantorNotes = isShowGuarantorNoteEnabled,
                IsDorroRixCredentialsAvailable = IsDorroRixCredentialsAvailable(),
                IsMissingEtransAccount = isMissingEtransAccount,
                OfficeAcknowledgement = _officeAcknowledgement
            };

            return verifyStatementsPresenter.Present(verifyStatementsModel, _textConsentViewModel);
        }

        private bool IsDorroRixCredentialsAvailable()
        {
            var worldpaySettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(new DorroRixDataId(false));
            // Credentials are treated as available whenever the loaded settings hold a non-empty
            // account id.
            return !string.IsNullOrEmpty(worldpaySettings.AccountId);
        }
    }
}
