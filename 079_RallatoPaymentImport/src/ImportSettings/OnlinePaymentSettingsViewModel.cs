/*
 * Backs the online payment settings tab. Five editable values are compared with an
 * OriginalSettings snapshot to decide whether there are unsaved changes: auto import, apply to
 * payment agreement, payment type id, posted-versus-online date and the per-machine notification
 * flag. The save button state and both tooltips are derived from that result and from whether a
 * payment type is chosen, so each tracked setter re-raises notifications for them. The save
 * command writes through SaveOnlinePaymentSettingsController and then moves the snapshot forward.
 * The eTrans command calls a native function and refreshes the warning flags.
 */
namespace Rallato.PaymentImport.ImportSettings
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Input;
    using Brivino.Gui.Mvvm;
    using Brivino.Pos.Entities;
    using Rallato.PaymentImport.Entities;
    using Pelnero.BillingStatements.VerifyStatements;
    using Pelnero.DorroRix.DataAccess;

    public class OnlinePaymentSettingsViewModel : BaseViewModel
    {
        private bool automaticallyImportOnlinePayments;
        private bool applyToPaymentAgreement;

        /// <summary>
        /// Zero means no payment type is chosen. It drives the pink border, the error panel and the
        /// disabled save button.
        /// </summary>
        private byte selectedPaymentDefinitionTypeId;
        public ICommand saveCommand;
        private bool asPostedDate;
        private bool showEtransWarningMessage;
        private ICommand eTransSetupCommand;
        private bool showNoSelectedPaymentTypeError;

        /// <summary>
        /// Native function exported by nisBridge.dll. LaunchEtransSetup calls it only after the
        /// permission check passes.
        /// </summary>
        [DllImport("nisBridge.dll")]
        public static extern void NISBRIDGE_LaunchSetupEClaimDlg();

        public OnlinePaymentSettingsViewModel(IInvoker invoker, ICommandFactory commandFactory) 
            : base(invoker)
        {
            CommandFactory = commandFactory;
        }

        /// <summary>
        /// Passes no invoker and sets no command factory. CommandFactory must be assigned before
        /// SaveCommand or ETransSetupCommand is first read.
        /// </summary>
        public OnlinePaymentSettingsViewModel()
            : base(null)
        {
        }

        public bool AutomaticallyImportOnlinePayments
        {
            get
            {
                return automaticallyImportOnlinePayments;
            }
            set
            {
                // Only a real change raises notifications. The save button state and the tooltips
                // are re-raised because they read HasUnsavedChanges.
                if (value != automaticallyImportOnlinePayments)
                {
                    automaticallyImportOnlinePayments = value;
                    NotifyPropertyChanged("AutomaticallyImportOnlinePayments");
                    NotifyPropertyChanged("IsSaveButtonEnabled");
                    NotifyPropertyChanged("SaveButtonTooltipText");
                    NotifyPropertyChanged("EtransSetupButtonToolTipText");
                }
            }
        }

        public bool ApplyToPaymentAgreement
        {
            get
            {
                return applyToPaymentAgreement;
            }
            set
            {
                if (value != applyToPaymentAgreement)
                {
                    applyToPaymentAgreement = value;
                    NotifyPropertyChanged("ApplyToPaymentAgreement");
                    NotifyPropertyChanged("IsSaveButtonEnabled");
                    NotifyPropertyChanged("SaveButtonTooltipText");
                    NotifyPropertyChanged("EtransSetupButtonToolTipText");
                }
            }
        }

        /// <summary>
        /// Starts true, so a view model created without the presenter has the notification option
        /// switched on.
        /// </summary>
        protected bool displayOnlinePaymentsNotificationOnThisMachine = true;
        public bool DisplayOnlinePaymentsNotificationOnThisMachine
        {
            get { return displayOnlinePaymentsNotificationOnThisMachine; }
            set
            {
                if (value != displayOnlinePaymentsNotificationOnThisMachine)
                {
                    displayOnlinePaymentsNotificationOnThisMachine = value;
                    // Goes through the virtual helper rather than calling NotifyPropertyChanged
                    // directly, so a subclass overriding CallNotifyPropertyChangedFor sees these
                    // notifications.
                    CallNotifyPropertyChangedFor("DisplayOnlinePaymentsNotificationOnThisMachine");
                    CallNotifyPropertyChangedFor("IsSaveButtonEnabled");
                    CallNotifyPropertyChangedFor("SaveButtonTooltipText");
                    CallNotifyPropertyChangedFor("EtransSetupButtonToolTipText");
                }
            }
        }

        /// <summary>
        /// Protected and virtual, so subclasses can replace or observe how the notification flag
        /// and Save_Command raise change events.
        /// </summary>
        protected virtual void CallNotifyPropertyChangedFor(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Plain property with no notification; the presenter sets it while building the view
        /// model.
        /// </summary>
        public List<IPaymentType> PaymentTypes { get; set; }

        public byte SelectedPaymentDefinitionTypeId
        {
            get
            {
                return selectedPaymentDefinitionTypeId;
            }
            set
            {
                if (value != selectedPaymentDefinitionTypeId)
                {
                    selectedPaymentDefinitionTypeId = value;
                    // Besides the save state, the id drives the border and the error panel, so
                    // those three derived properties are re-raised too.
                    NotifyPropertyChanged("SelectedPaymentDefinitionTypeId");
                    NotifyPropertyChanged("IsSaveButtonEnabled");
                    NotifyPropertyChanged("SaveButtonTooltipText");
                    NotifyPropertyChanged("EtransSetupButtonToolTipText");
                    NotifyPropertyChanged("PaymentTypeHasBeenSelectedBorderColor");
                    NotifyPropertyChanged("PaymentTypeHasBeenSelectedBorderThickness");
                    NotifyPropertyChanged("SelectedPaymentTypeErrorStackPanelHeight");
                }
            }
        }

        public string PaymentTypeHasBeenSelectedBorderColor
        {
            get
            {
                // Example: id 0 gives LightPink here and thickness 3 below; any chosen id gives
                // White and thickness 0.
                return SelectedPaymentDefinitionTypeId == 0 ? "LightPink" : "White";
            }
        }

        public int PaymentTypeHasBeenSelectedBorderThickness
        {
            get
            {
                return SelectedPaymentDefinitionTypeId == 0 ? 3 : 0;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                // Created on first read and then cached, so bindings always get the same command
                // instance.
                return saveCommand ?? (saveCommand = CommandFactory.Make(Save_Command));
            }
        }

        public void Save_Command()
        {
            // The static factory must be assigned before the command runs. The controller passes
            // the record to the settings use case.
            var saveController = SaveOnlinePaymentSettingsController.Factory.Make();
            
            var onlinePaymentSettings = new GeneralSettings()
            {
                ApplyToPaymentAgreement = ApplyToPaymentAgreement,
                AutoPost = AutomaticallyImportOnlinePayments,
                SelectedPaymentDefinitionTypeId = SelectedPaymentDefinitionTypeId,
                ApplyAsPostedDate = AsPostedDate,
                DisplayOnlinePaymentsNotificationOnThisMachine = DisplayOnlinePaymentsNotificationOnThisMachine
            };

            // On success, the snapshot takes the current values, so HasUnsavedChanges turns false
            // and the save button disables. On failure, the snapshot and the view are left as they
            // were.
            if (saveController.SaveSettings(onlinePaymentSettings))
            {
                // A null snapshot is skipped, and HasUnsavedChanges then keeps returning true.
                if (OriginalSettings != null)
                {
                    OriginalSettings.ApplyToPaymentAgreement = ApplyToPaymentAgreement;
                    OriginalSettings.AutomaticallyImportOnlinePayments = AutomaticallyImportOnlinePayments;
                    OriginalSettings.SelectedPaymentDefinitionTypeId = SelectedPaymentDefinitionTypeId;
                    OriginalSettings.AsPostedDate = AsPostedDate;
                    OriginalSettings.DisplayOnlinePaymentsNotificationOnThisMachine = DisplayOnlinePaymentsNotificationOnThisMachine;
                }
                // These derived properties changed along with the snapshot, but no setter ran, so
                // they are raised by hand.
                NotifyPropertyChanged("IsSaveButtonEnabled");
                NotifyPropertyChanged("SaveButtonTooltipText");
                NotifyPropertyChanged("EtransSetupButtonToolTipText");
                CallNotifyPropertyChangedFor("DisplayOnlinePaymentsNotificationOnThisMachine");
            }
        }

        public OriginalOnlinePaymentSettings OriginalSettings { get; set; }

        /// <summary>
        /// Example: snapshot id 2, current id 2 and no other edits gives false. Toggling
        /// AsPostedDate then gives true. A current id of 0 gives false whatever else changed.
        /// </summary>
        public bool IsSaveButtonEnabled => HasUnsavedChanges() && SelectedPaymentDefinitionTypeId != 0;

        public string SaveButtonTooltipText
        {
            get 
            {
                // The checks run in order, so a missing payment type is reported before the
                // no-changes message.
                if (SelectedPaymentDefinitionTypeId == 0)
                {
                    return "Please select a payment type";
                }
                if (!HasUnsavedChanges())
                {
                    return "No unsaved changes";
                }

                return "Save";
            }
        }

        public bool AsPostedDate
        {
            get
            {
                return asPostedDate;
            }
            set
            {
                if (value != asPostedDate) 
                {
                    asPostedDate = value;
                    NotifyPropertyChanged("AsPostedDate");
                    // AsOnlineDate is derived from this value, so it is re-raised as well.
                    NotifyPropertyChanged("AsOnlineDate");
                    NotifyPropertyChanged("IsSaveButtonEnabled");
                    NotifyPropertyChanged("SaveButtonTooltipText");
                    NotifyPropertyChanged("EtransSetupButtonToolTipText");
                }
            }
        }

        public bool AsOnlineDate
        {
            get
            {
                return !AsPostedDate;
            }
            set
            {
                // Routes through the AsPostedDate setter, so both properties and the save state
                // are notified. Setting AsOnlineDate to true stores false.
                AsPostedDate = !value;
            }
        }

        public bool ShowEtransWarningMessage
        {
            get
            {
                return showEtransWarningMessage;
            }
            set
            {
                if (value != showEtransWarningMessage)
                {
                    showEtransWarningMessage = value;
                    // Raises only its own notification, because HasUnsavedChanges does not compare
                    // this flag.
                    NotifyPropertyChanged("ShowEtransWarningMessage");
                }
            }
        }

        public string EtransSetupButtonToolTipText
        {
            get
            {
                // Every tracked setter re-raises this property, since it flips with
                // HasUnsavedChanges.
                if (!HasUnsavedChanges())
                {
                    return "eTrans Setup";
                }
                else
                {
                    return "Please save your changes first";
                }
            }
        }

        /// <summary>
        /// Plain property with no change notification; LaunchEtransSetup sets it together with
        /// ShowEtransWarningMessage.
        /// </summary>
        public bool TabItemShowWarningIconForImportSettings { get; set; }

        public ICommand ETransSetupCommand
        {
            get
            {
                // The command takes an IClosable parameter and passes it to LaunchEtransSetup,
                // which closes that view at the end.
                return eTransSetupCommand ?? (eTransSetupCommand = CommandFactory.Make<IClosable>(LaunchEtransSetup));
            }
        }

        public int SelectedPaymentTypeErrorStackPanelHeight
        {
            get
            {
                // Returns 25 only when no payment type is chosen and the error flag is set, as
                // after a rejected SaveSettings. Choosing id 4 gives 0 even while the flag stays
                // true.
                return SelectedPaymentDefinitionTypeId == 0 && ShowNoSelectedPaymentTypeError ? 25 : 0;
            }
        }

        public bool ShowNoSelectedPaymentTypeError
        {
            get
            {
                return showNoSelectedPaymentTypeError;
            }
            set
            {
                if (value != ShowNoSelectedPaymentTypeError)
                {
                    showNoSelectedPaymentTypeError = value;
                    NotifyPropertyChanged("ShowNoSelectedPaymentTypeError");
                    NotifyPropertyChanged("SelectedPaymentTypeErrorStackPanelHeight");
                }
            }
        }

        private void LaunchEtransSetup(IClosable view)
        {
            // Without the ElectronicClaimsSubmission permission nothing happens: no native call,
            // no refresh, and the view stays open.
            var permissionService = PermissionsService.Factory.Make();
            var hasPermission = permissionService.CheckPermissions(Rallato.Common.Security.EPermission.ElectronicClaimsSubmission);

            if (hasPermission)
            {
                NISBRIDGE_LaunchSetupEClaimDlg();

                // After the native call returns, the account check runs again. Having no account
                // sets both warning flags to true; having one clears them.
                var etransAccountExistsService = EtransAccountExistsService.Factory.Make();
                ShowEtransWarningMessage = TabItemShowWarningIconForImportSettings = !etransAccountExistsService.HasEtransAccount();
                view.CloseView();
            }
        }

        public bool HasUnsavedChanges()
        {
            // A missing snapshot counts as unsaved. ShowEtransWarningMessage and PaymentTypes are
            // not compared, so they never make the settings dirty.
            return OriginalSettings == null ||
                   OriginalSettings.ApplyToPaymentAgreement != ApplyToPaymentAgreement ||
                   OriginalSettings.AutomaticallyImportOnlinePayments != AutomaticallyImportOnlinePayments ||
                   OriginalSettings.SelectedPaymentDefinitionTypeId != SelectedPaymentDefinitionTypeId ||
                   OriginalSettings.AsPostedDate != AsPostedDate ||
                   OriginalSettings.DisplayOnlinePaymentsNotificationOnThisMachine !=
                   DisplayOnlinePaymentsNotificationOnThisMachine;
        }
    }
}
