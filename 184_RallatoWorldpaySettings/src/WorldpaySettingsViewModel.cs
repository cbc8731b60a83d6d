/*
 * Holds three Worldpay merchant credential fields (acceptor id, account id, account token) and a
 * registration checkbox. The fields can be filled from a chosen import source. Each field setter
 * raises change notifications for the derived flags that control editability, validation, the edit
 * button and messages. Save copies the fields into a GlobalWorldpaySettings, passes it to a
 * controller from a static factory, and on success keeps it as a snapshot. It then turns the save
 * result into a RegistrationStatus. HasUnsavedChanges compares the fields with that snapshot and
 * can itself raise the status to Success, so reading the unsaved-changes flag may change state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Rallato.Common.Security;
using Rallato.PaymentImport.Entities.Daos;
using Pelnero.Common.Entities.Worldpay;
using FeatuerFlipperHelper;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Rallato.WorldpaySettings
{
    public enum WorldpayCredentialSource
    {
        Default = 0,
        DorroRix = 1,
        QuickBill = 2,
        PracticePay = 3
    }

    /// <summary>
    /// Busy is set while a save runs. Values 100 to 102 come only from the specific
    /// WorldpaySettingsResult cases handled in SetRegistrationStatus.
    /// </summary>
    public enum RegistrationStatus
    {
        Undefined = 0,
        Success = 1,
        Error = 2,
        Warning = 3,
        Busy = 99,
        InvalidQuickBillAccount = 100,
        NotEnrolledQuickBillAccount = 101,
        NetworkError = 102
    }

    public class WorldpaySettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Stays "0" until a save succeeds with registration turned on, which replaces it with the
        /// code from WorldpayRegistrationCodeController.
        /// </summary>
        public string RegistrationCode { get; set; } = "0";

        #region Constructors

        public WorldpaySettingsViewModel(IInvoker invoker, ICommandFactory commandFactory)
        : base(invoker)
        {
            // The lazy getters for ImportCredentialsCommand, SaveCommand and EditCommand build
            // their commands with CommandFactory.
            CommandFactory = commandFactory;
        }

        public WorldpaySettingsViewModel()
        : base(null) { }

        #endregion

        #region Public properties

        #region Registration properties

        /// <summary>
        /// Assigning the current value returns at once with no notifications. Turning registration
        /// off wipes all three fields and the import selection, while turning it on leaves the
        /// fields as they are. Nearly every derived flag reads this value, so each one is notified
        /// here.
        /// </summary>
        public bool RegisterWorldpayCredentials
        {
            get { return registerWorldpayCredentials; }
            set
            {
                if (value == registerWorldpayCredentials) return;

                registerWorldpayCredentials = value;
                if (!registerWorldpayCredentials)
                {
                    ClearCredentials();
                }
                NotifyPropertyChanged(nameof(RegisterWorldpayCredentials));
                NotifyPropertyChanged(nameof(ImportCredentialsEnabled));
                NotifyPropertyChanged(nameof(ShowEditButton));
                NotifyPropertyChanged(nameof(WorldpaySettingsAreEditable));
                NotifyPropertyChanged(nameof(VisibilityEditButton));

                NotifyPropertyChanged(nameof(AreWorldpaySettingsValid));
                NotifyPropertyChanged(nameof(ShowMessages));
                NotifyPropertyChanged(nameof(HasUnsavedWorldpayChanges));

                NotifyPropertyChanged(nameof(WorldpayAccountTokenIsValid));
                NotifyPropertyChanged(nameof(WorldpayAccountIdIsValid));
                NotifyPropertyChanged(nameof(WorldpayAcceptorIdIsValid));

                NotifyPropertyChanged(nameof(WorldpayAccountTokenIsValidOrRegisterIsUnchecked));
                NotifyPropertyChanged(nameof(WorldpayAccountIdIsValidOrRegisterIsUnchecked));
                NotifyPropertyChanged(nameof(WorldpayAcceptorIdIsValidOrRegisterIsUnchecked));
                
            }
        }
        #endregion

        #region Import

        public ICommand ImportCredentialsCommand
        {
            get
            {
                // Built on first access and then cached. CanExecute allows it only while the
                // import source list has entries.
                return importCredentialsCommand ?? (importCredentialsCommand =
                    CommandFactory.Make(ImportCredentials, CanExecute));
            }
        }

        /// <summary>
        /// The setters set every field to the empty string, so UpdatePasswordEvent always sends an
        /// empty token. SelectedImportCredentialsSource is an auto-property with no notification of
        /// its own, which is why it is notified by hand afterwards.
        /// </summary>
        private void ClearCredentials()
        {
            AcceptorIdText = string.Empty;
            AccountIdText = string.Empty;
            AccountTokenText = string.Empty;
            SelectedImportCredentialsSource = null;
            UpdatePasswordEvent?.Invoke(accountTokenText);
            NotifyPropertyChanged(nameof(SelectedImportCredentialsSource));
        }

        /// <summary>
        /// Copies the chosen source's settings into the three fields through their setters, so all
        /// dependent flags refresh. When nothing is selected it does nothing. Subscribers then get
        /// the imported token through UpdatePasswordEvent.
        /// </summary>
        private void ImportCredentials()
        {
            if (SelectedImportCredentialsSource != null)
            {
                AcceptorIdText = SelectedImportCredentialsSource.Settings.AcceptorId;
                AccountIdText = SelectedImportCredentialsSource.Settings.AccountId;
                AccountTokenText = SelectedImportCredentialsSource.Settings.AccountToken;
                UpdatePasswordEvent?.Invoke(accountTokenText);
            }
        }

        public bool CanExecute()
        {
            // Lifted comparison: a null list yields null > 0, which is false, so a missing list
            // and an empty list both disable import.
            var canExecute = ImportCredentialsSource?.Count > 0;
            return canExecute;
        }
   

        public IDataId DataId { get; set; }
        public ICommand SaveCommand
        {
            get
            {
                return saveCommand ?? (saveCommand =
                           CommandFactory.Make<SaveWorldpayParameters>(Save));
            }
        }
        /// <summary>
        /// The order matters: status Busy and a wait cursor come first. Then the save runs, and on
        /// success the snapshot is recorded before the status is mapped. The explicit notifications
        /// at the end follow because the new snapshot changes HasUnsavedWorldpayChanges and
        /// ShowMessages even when the status setter raises nothing.
        /// </summary>
        private void Save(SaveWorldpayParameters parameters)
        {
            RegistrationStatus = RegistrationStatus.Busy;
            Mouse.OverrideCursor = Cursors.Wait;
            
            // A fresh controller is made for every save, from the view and parent supplied as the
            // command parameter.
            var saveWorldpaySettingsController = SaveWorldpayMerchantCredentialsController.Factory.Make(parameters.WorldpaySettingsUserControl, parameters.ParentUserControl);
            
            GlobalWorldpaySettings worldPaySettings = new GlobalWorldpaySettings
            {
                AcceptorId = AcceptorIdText,
                AccountToken = AccountTokenText,
                AccountId = AccountIdText
            };

            WorldpaySettingsResult resultSave = saveWorldpaySettingsController.Save(RegisterWorldpayCredentials, worldPaySettings, DataId);

            if (resultSave == WorldpaySettingsResult.Success)
            {
                DialogResult = BrivinoDialogResult.Ok;
                // The snapshot keeps the same object that was passed to the save.
                // HasUnsavedChanges compares the live fields with it.
                SavedGlobalWorldpaySettings = worldPaySettings;
                SavedRegisterWorldpayCredentials = RegisterWorldpayCredentials;
                
                if (RegisterWorldpayCredentials)
                {
                    var getRegistrationController = WorldpayRegistrationCodeController.Factory.Make();
                    // Reads the backing fields, which hold the same values the settings object was
                    // built from.
                    RegistrationCode = getRegistrationController.GetRegistrationCode(accountIdText, accountTokenText,
                        acceptorIdText);
                }
            }
            else
            {
                // Every result other than Success leaves the dialog result as Cancel and the
                // snapshot unchanged, so the changes still count as unsaved.
                DialogResult = BrivinoDialogResult.Cancel;
            }

            SetRegistrationStatus(resultSave);
            NotifyPropertyChanged(nameof(ShowMessages));
            NotifyPropertyChanged(nameof(HasUnsavedWorldpayChanges));

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// CredentialsException, plain Error and any result not listed all become Error. Only the
        /// billing account and network cases get their own statuses.
        /// </summary>
        private void SetRegistrationStatus(WorldpaySettingsResult result)
        {
            switch (result)
            {
                case WorldpaySettingsResult.Undefined:
                    RegistrationStatus = RegistrationStatus.Undefined;
                    break;
                case WorldpaySettingsResult.Success:
                    RegistrationStatus = RegistrationStatus.Success;
                    break;
                case WorldpaySettingsResult.Error:
                    RegistrationStatus = RegistrationStatus.Error;
                    break;
                case WorldpaySettingsResult.CredentialsException:
                    RegistrationStatus = RegistrationStatus.Error;
                    break;
                case WorldpaySettingsResult.InvalidBillingAccountNumberException:
                    RegistrationStatus = RegistrationStatus.InvalidQuickBillAccount;
                    break;
                case WorldpaySettingsResult.NotEnrolledBillingAccountException:
                    RegistrationStatus = RegistrationStatus.NotEnrolledQuickBillAccount;
                    break;
                case WorldpaySettingsResult.NetworkError:
                    RegistrationStatus = RegistrationStatus.NetworkError;
                    break;
                default:
                    RegistrationStatus = RegistrationStatus.Error;
                    break;
            }
        }

        public BrivinoDialogResult DialogResult { get; set; }

        public string AccountTokenText
        {
            get { return accountTokenText; }
            set
            {
                // A repeat of the same value raises nothing. This setter does not raise
                // UpdatePasswordEvent; only ClearCredentials and ImportCredentials do.
                if (value != accountTokenText)
                {
                    accountTokenText = value;
                    NotifyPropertyChanged(nameof(AccountTokenText));
                    NotifyPropertyChanged(nameof(VisibilityOfImportCredentialsOptions));
                    NotifyPropertyChanged(nameof(WorldpaySettingsAreEditable));
                    NotifyPropertyChanged(nameof(AreAllMerchantCredentialFieldsEmpty));
                    NotifyPropertyChanged(nameof(ShowEditButton));
                    NotifyPropertyChanged(nameof(AreWorldpaySettingsValid));
                    NotifyPropertyChanged(nameof(HasUnsavedWorldpayChanges));
                    NotifyPropertyChanged(nameof(ShowMessages));
                    NotifyPropertyChanged(nameof(WorldpayAccountTokenIsValid));
                    NotifyPropertyChanged(nameof(WorldpayAccountTokenIsValidOrRegisterIsUnchecked));
                }
            }
        }

        public event Action<string> UpdatePasswordEvent;

        public string AcceptorIdText
        {
            get { return acceptorIdText; }
            set
            {
                if (value != acceptorIdText)
                {
                    acceptorIdText = value;
                    NotifyPropertyChanged(nameof(AcceptorIdText));
                    NotifyPropertyChanged(nameof(VisibilityOfImportCredentialsOptions));
                    NotifyPropertyChanged(nameof(WorldpaySettingsAreEditable));
                    NotifyPropertyChanged(nameof(AreAllMerchantCredentialFieldsEmpty));
                    NotifyPropertyChanged(nameof(ShowEditButton));
                    NotifyPropertyChanged(nameof(AreWorldpaySettingsValid));
                    NotifyPropertyChanged(nameof(HasUnsavedWorldpayChanges));
                    NotifyPropertyChanged(nameof(ShowMessages));
                    NotifyPropertyChanged(nameof(WorldpayAcceptorIdIsValid));
                    NotifyPropertyChanged(nameof(WorldpayAcceptorIdIsValidOrRegisterIsUnchecked));
                }
            }
        }
        public string AccountIdText
        {
            get { return accountIdText; }
            set
            {
                if (value != accountIdText)
                {
                    accountIdText = value;
                    NotifyPropertyChanged(nameof(AccountIdText));
                    NotifyPropertyChanged(nameof(VisibilityOfImportCredentialsOptions));
                    NotifyPropertyChanged(nameof(WorldpaySettingsAreEditable));
                    NotifyPropertyChanged(nameof(AreAllMerchantCredentialFieldsEmpty));
                    NotifyPropertyChanged(nameof(ShowEditButton));
                    NotifyPropertyChanged(nameof(AreWorldpaySettingsValid));
                    NotifyPropertyChanged(nameof(HasUnsavedWorldpayChanges));
                    NotifyPropertyChanged(nameof(ShowMessages));
                    NotifyPropertyChanged(nameof(WorldpayAccountIdIsValid));
                    NotifyPropertyChanged(nameof(WorldpayAccountIdIsValidOrRegisterIsUnchecked));
                }
            }
        }



        /// <summary>
        /// An auto-property without notification, so assigning a new list does not by itself
        /// refresh ImportCredentialsEnabled or VisibilityOfImportCredentialsOptions.
        /// </summary>
        public List<ImportCredentialsData> ImportCredentialsSource { get; set; }

        public bool ImportCredentialsEnabled
        {
            get
            {
                // True only when registration is on and the source list holds at least one entry.
                // A null list yields false, as in CanExecute.
                return ImportCredentialsSource?.Count > 0 && RegisterWorldpayCredentials;
            }
        }

        public bool AreAllMerchantCredentialFieldsEmpty
        {
            get
            {
                // A null field and an empty field both count as empty.
                return string.IsNullOrEmpty(AcceptorIdText) && string.IsNullOrEmpty(AccountIdText) &&
                       string.IsNullOrEmpty(AccountTokenText);
            }
        }


        public Visibility VisibilityOfImportCredentialsOptions
        {
            get
            {
                // Import options appear only while every field is empty and sources exist. Typing
                // one character into any field hides them. Hidden keeps their layout space.
                return AreAllMerchantCredentialFieldsEmpty && ImportCredentialsSource?.Count > 0
                    ? Visibility.Visible
                    : Visibility.Hidden;
            }
        }

        public ImportCredentialsData SelectedImportCredentialsSource { get; set; }

        public IPermissionsUseCase PermissionsUseCase { get; set; }
        public ICommand EditCommand
        {
            get { return editCommand ?? (editCommand = CommandFactory.Make(Edit)); }
        }
        
        /// <summary>
        /// If permission is denied nothing changes. Otherwise fields unlock and the status drops to
        /// Undefined, which turns ShowMessages off. IsEditingEnabled is an auto-property, so its
        /// dependents are notified by hand.
        /// </summary>
        private void Edit()
        {
            if (PermissionsUseCase.CheckPermissions(EPermission.EditUserSecurityLevel))
            {
                 IsEditingEnabled = true;
                RegistrationStatus = RegistrationStatus.Undefined;
                NotifyPropertyChanged(nameof(ShowEditButton));
                NotifyPropertyChanged(nameof(WorldpaySettingsAreEditable));
                NotifyPropertyChanged(nameof(VisibilityEditButton));
            }
        }

        private bool ShowEditButton
        {
            // Example: registration on, account id "1", not editing gives true. After Edit, or
            // with all fields empty, it gives false.
            get { return RegisterWorldpayCredentials && !AreAllMerchantCredentialFieldsEmpty && !IsEditingEnabled; }
        }
        public bool IsEditingEnabled { get; set; }

        public bool WorldpaySettingsAreEditable
        {
            // Loaded credentials stay read-only until Edit unlocks them. Empty fields can be typed
            // into straight away, but only while registration is on.
            get { return RegisterWorldpayCredentials && (AreAllMerchantCredentialFieldsEmpty || IsEditingEnabled); }
        }

        public Visibility VisibilityEditButton => ShowEditButton ? Visibility.Visible : Visibility.Hidden;

        public RegistrationStatus RegistrationStatus
        {
            get { return registrationStatus; }
            // Only a real change notifies. ShowMessages is notified along with it because it
            // depends on the status.
            set
            {
                if (value != registrationStatus)
                {
                    registrationStatus = value;
                    NotifyPropertyChanged(nameof(RegistrationStatus));
                    NotifyPropertyChanged(nameof(ShowMessages));
                }
            }
        }

        /// <summary>
        /// Both snapshot values are false or null until the first successful save.
        /// </summary>
        public bool SavedRegisterWorldpayCredentials { get; set; }
        public GlobalWorldpaySettings SavedGlobalWorldpaySettings { get; set; }
        #endregion

        #region Valid flags
        public bool WorldpayAccountIdIsValid
        {
            get
            {
                // The format rules live in ValidateWorldpaySettingsUseCase; this property only
                // forwards the current text.
                var isValid =
                    ValidateWorldpaySettingsUseCase.IsAccountIdValid(AccountIdText);
                return isValid;
            }
        }

        public bool WorldpayAcceptorIdIsValid
        {
            get
            {
                var isValid =
                    ValidateWorldpaySettingsUseCase.IsAcceptorIdValid(AcceptorIdText);
                return isValid;
            }
        }

        public bool WorldpayAccountTokenIsValid
        {
            get
            {
                var isValid = ValidateWorldpaySettingsUseCase.IsAccountTokenValid(AccountTokenText);
                return isValid;
            }
        }

        /// <summary>
        /// These per-field flags are true whenever registration is off, so unused empty fields are
        /// not marked invalid.
        /// </summary>
        public bool WorldpayAccountIdIsValidOrRegisterIsUnchecked => !RegisterWorldpayCredentials || WorldpayAccountIdIsValid;
        public bool WorldpayAcceptorIdIsValidOrRegisterIsUnchecked => !RegisterWorldpayCredentials || WorldpayAcceptorIdIsValid;
        public bool WorldpayAccountTokenIsValidOrRegisterIsUnchecked => !RegisterWorldpayCredentials || WorldpayAccountTokenIsValid;

        public bool WorldpayCredentialsAreValid => WorldpayAcceptorIdIsValid && WorldpayAccountIdIsValid && WorldpayAccountTokenIsValid;

        /// <summary>
        /// The flag is true when registration is off. With registration on it needs all three
        /// fields valid.
        /// </summary>
        public bool AreWorldpaySettingsValid => !RegisterWorldpayCredentials || WorldpayCredentialsAreValid;

        #endregion

        public bool HasUnsavedWorldpayChanges
        {
            get
            {
                // Reading this property can set RegistrationStatus as a side effect (see
                // HasUnsavedChanges).
                return HasUnsavedChanges();
            }
        }

        public bool ShowMessages
        {
            get
            {
                // True for any status other than Undefined and Success, including Busy and the
                // error codes. Success is shown only while nothing is unsaved. Example: after a
                // successful save, editing one field makes unsaved true and hides the success
                // message.
                return (RegistrationStatus == RegistrationStatus.Success && !HasUnsavedWorldpayChanges) ||
                       (RegistrationStatus != RegistrationStatus.Undefined &&
                        RegistrationStatus != RegistrationStatus.Success);
            }
        }

        public bool HasUnsavedChanges()
        {
            // With registration off both now and at the last save, field contents never count as
            // changes.
            if (!SavedRegisterWorldpayCredentials && !RegisterWorldpayCredentials)
            {
                return false;
            }

            // Before any successful save the snapshot is null, so enabled registration counts as
            // unsaved.
            if (SavedGlobalWorldpaySettings != null)
            {
                // Plain string inequality, so null and "" count as different. Changing only the
                // checkbox also counts as a change.
                if (SavedGlobalWorldpaySettings.AcceptorId != acceptorIdText ||
                    SavedGlobalWorldpaySettings.AccountId != accountIdText ||
                    SavedGlobalWorldpaySettings.AccountToken != accountTokenText ||
                    SavedRegisterWorldpayCredentials != RegisterWorldpayCredentials)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

            // Example: after editing a field back to its saved value with valid credentials,
            // nothing differs. The status returns to Success and the success message shows again.
            SetRegistrationStatusToSuccessIfWorldpaySettingsAreValid();

            return false;
        }

        private void SetRegistrationStatusToSuccessIfWorldpaySettingsAreValid()
        {
            if (WorldpayCredentialsAreValid)
            {
                RegistrationStatus = RegistrationStatus.Success;
            }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Backing fields for the notifying properties. registrationStatus starts at Undefined, the
        /// enum's zero value.
        /// </summary>
        private bool registerWorldpayCredentials;
        private ICommand importCredentialsCommand;
        private ICommand saveCommand;
        private string accountTokenText;
        private string acceptorIdText;
        private string accountIdText;
        private ICommand editCommand;
        private RegistrationStatus registrationStatus;
        #endregion
    }
}
