/*
 * Backs the QuickBill user selection dialog. It holds the list of user ids and names, the selected
 * id and an AccountState. The warning and error labels, warning text, settings button image and OK
 * button state are all derived from AccountState. Choosing a user validates that account's
 * registration code through ValidateRegistrationCodeController unless etrans is missing, then
 * raises change notifications for every dependent property. ManageAccounts opens payment settings,
 * reloads the user list and selects the first user again. OK and Cancel record Result, which the
 * presenter reads once the view returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Input;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Properties;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.VerifyStatements;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Logging;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillUsersViewModel : BaseViewModel
    {
        // QuickBill User Settings Page on Payment Settings window
        private const int QUICKBILL_SETTINGS_TAB = 2;

        // Import Settings Page on Payment Settings Window
        private const int IMPORT_SETTINGS_TAB = 5;

        /// <summary>
        /// Get-only and refilled in place by SetUserIdsAndNamesList, so bound controls keep the
        /// same list instance.
        /// </summary>
        public BindingList<QuickBillUserInfo> UserIdsAndNames { get; } = new BindingList<QuickBillUserInfo>();
        public string ManageQbUsersToolTipText { get; set; } = "Account Settings";

        private string selectedUserId;
        public QuickBillUsersViewModel(IInvoker invoker, ICommandFactory commandFactory) : base(invoker) { CommandFactory = commandFactory; }
        public string Title { get; set; }

        public void SetUserIdsAndNamesList(System.Collections.Generic.List<QuickBillUserInfo> userNameAndIds)
        {
            UserIdsAndNames.Clear();

            foreach (var userNameAndId in userNameAndIds)
            {
                UserIdsAndNames.Add(userNameAndId);
            }
        }

        public string SelectedUserId
        {
            get => selectedUserId;
            set
            {
                // Null and the current id are ignored, so selecting the same user again neither
                // re-validates nor raises notifications.
                if (value != null && selectedUserId != value)
                {
                    SetQuickBillUserId(value);
                }
            }
        }

        public BrivinoDialogResult Result { get; set; }

        private ICommand okCommand;
        /// <summary>
        /// Commands are created on first access and cached, so each property always returns the
        /// same instance.
        /// </summary>
        public ICommand OkCommand => okCommand ?? (okCommand = CommandFactory.Make<IClosable>(Ok));
        public void Ok(IClosable view)
        {
            Result = BrivinoDialogResult.OK;
            view.CloseView();
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = CommandFactory.Make(Cancel));
        /// <summary>
        /// Only records Cancel; unlike Ok, it does not close the view.
        /// </summary>
        public void Cancel()
        {
            Result = BrivinoDialogResult.Cancel;
        }

        private ICommand manageAccountsCommand;
        public ICommand ManageAccountsCommand => manageAccountsCommand ?? (manageAccountsCommand = CommandFactory.Make(ManageAccounts));

        private void ManageAccounts()
        {
            var settingsController = LaunchPaymentSettingsController.Factory.Make();

            // With etrans missing, settings open on the import tab, and the state goes back to
            // Valid only if an etrans account now exists. In any other state they open on the
            // QuickBill users tab.
            if (AccountState == AccountCredentialsState.MissingEtransAccount)
            {
                settingsController.Execute(IMPORT_SETTINGS_TAB);
                var etransAccountExists = EtransAccountExistsService.Factory.Make();

                // Change status to OK when all required changes are found
                if (etransAccountExists.HasEtransAccount())
                {
                    AccountState = AccountCredentialsState.Valid;
                }
            }
            else
            {
                settingsController.Execute(QUICKBILL_SETTINGS_TAB);
            }

            var controller = QuickBillUserListController.Factory.Make();

            SetUserIdsAndNamesList(controller.Execute());

            // An empty list cancels the dialog and switches to NoQuickBillUsers unless the etrans
            // error is already set. Only WarningText is notified on this path.
            if (UserIdsAndNames.Count <= 0)
            {
                Cancel();

                // keep the etrans error state if it is present
                if (AccountState != AccountCredentialsState.MissingEtransAccount) {
                    AccountState = AccountCredentialsState.NoQuickBillUsers;
                }
                NotifyPropertyChanged(nameof(WarningText));
                return;
            }

            // Calls SetQuickBillUserId directly rather than the setter, so the first user is
            // re-validated even when it was already selected.
            SetQuickBillUserId(UserIdsAndNames[0].Id);
        }

        private void SetQuickBillUserId(string userId)
        {
            selectedUserId = userId;
            GetValidRegistrationCode(userId);
            NotifyPropertyChanged(nameof(SelectedUserId));
            NotifyPropertyChanged(nameof(ManageQBUsersButtonImage));
            NotifyPropertyChanged(nameof(WarningText));
            NotifyPropertyChanged(nameof(ShowErrorLabel));
            NotifyPropertyChanged(nameof(ShowWarningLabel));
            NotifyPropertyChanged(nameof(OkButtonEnabled));
        }

        private bool RegistrationCodeIsValid => AccountState == AccountCredentialsState.Valid;

        /// <summary>
        /// Any state other than Valid, including the three warning states, counts as not valid.
        /// </summary>
        public bool RegistrationCodeNotValid => !RegistrationCodeIsValid;
        public bool ShowWarningLabel => AccountState == AccountCredentialsState.MissingEtransAccount
                                        || AccountState == AccountCredentialsState.NoQuickBillUsers
                                        || AccountState == AccountCredentialsState.PaymentsNotEnabled;
        /// <summary>
        /// Only Modified is an error, and it alone disables OK; the warning states leave OK
        /// enabled.
        /// </summary>
        public bool ShowErrorLabel => AccountState == AccountCredentialsState.Modified;
        public bool OkButtonEnabled => !ShowErrorLabel;

        /// <summary>
        /// The error image takes priority over the warning image, so Modified shows Settings_error.
        /// </summary>
        public Image ManageQBUsersButtonImage => ShowErrorLabel   ? Resources.Settings_error :
                                                 ShowWarningLabel ? Resources.Settings_warning :
                                                                    Resources.Settings;

        public string WarningText => AccountState switch
        {
            AccountCredentialsState.MissingEtransAccount  => "     Check settings for required changes.",
            AccountCredentialsState.NoQuickBillUsers      => "     QuickBill account missing. Account required.",
            AccountCredentialsState.PaymentsNotEnabled => "     QuickBill Email Payments can be enabled in settings.",
             _ => string.Empty,
        };

        /// <summary>
        /// Plain auto-property with no notification of its own. Dependents refresh only through the
        /// notifications raised in SetQuickBillUserId and ManageAccounts.
        /// </summary>
        public AccountCredentialsState AccountState { get; set; }

        private void GetValidRegistrationCode(string accountId)
        {
            var validateController = ValidateRegistrationCodeController.Factory.Make();
            // MissingEtransAccount is kept until ManageAccounts finds an etrans account, so
            // validation cannot overwrite it.
            if (AccountState != AccountCredentialsState.MissingEtransAccount) {
                AccountState = validateController.Execute(accountId);
            }
        }
    }
}
