/*
 * Binding surface of the settings dialog over a shared SettingsModel. Most properties read and
 * write the model directly, so the object the Ok command saves already holds the user's edits. Ok
 * validates and saves through the controller from the static factory, closes the view on success,
 * and otherwise turns on highlighting. Each highlight change raises ValidationChanges with
 * merchant and ledger failures combined as flags. Commands are created lazily once, and the
 * insurance pay button text follows the last known feature state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.MerchantSite;
using Brivino.Pos.Core.PayFeatureService;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class SettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// This is the same instance the presenter was given, so writes made here change the model
        /// that gets saved.
        /// </summary>
        private readonly SettingsModel settingsModel;
        private readonly IMerchantSettingsViewModel merchantSettingsViewModel;
        private readonly IPayFeatureService payFeatureService;
        private bool showEPadWarning;
        private ICommand _cancelCommand;
        private ICommand _okCommand;
        private bool highlightInvalidPaymentTypeSettings;
        private bool highlightInvalidPaymentAgreementPaymentTypeSettings;
        private ICommand _loadMerchantSiteCommand;
        private ICommand validateEPadCommand;
        public delegate void ValidationChangesEventHandler(object sender, InvalidSettingsEventArgs e);
        public delegate void ValidationChangesForMerchantAccountEventHandler(object sender, InvalidSettingsEventArgs e);

        /// <summary>
        /// The text changes only through IsPayFeatureAvailable or SetPayFeatureAvailableTo and
        /// raises no property notification. A binding sees the new text only when it reads the
        /// property again.
        /// </summary>
        private string insurancePayButtonText = "Enable Insurance Pay";

        public SettingsViewModel(IInvoker invoker, SettingsModel settingsModel, 
            List<PrinterViewModel> availablePrinters, 
            List<PrintOptionsViewModel> printOptions,
            IMerchantSettingsViewModel merchantSettingsViewModel,
            IPayFeatureService payFeatureService) : base(invoker)
        {
            this.merchantSettingsViewModel = merchantSettingsViewModel;
            this.payFeatureService = payFeatureService;
            // Stays Unknown until the Ok command runs, and SettingsController returns it as is.
            SaveResult = SaveSettingsResult.Unknown;
            this.settingsModel = settingsModel;
            AvailablePrinters = availablePrinters;
            PrintOptions = printOptions;
        }

        public IMerchantSettingsViewModel GetMerchantSettingsViewModel()
        {
            return merchantSettingsViewModel;
        } 

        /// <summary>
        /// The list includes the "Default Printer" entry, with an empty name, at index 0.
        /// </summary>
        public List<PrinterViewModel> AvailablePrinters { get; }

        public string ReceiptPrinter
        {
            // Raises no change notification. The presenter may already have reset the value to
            // empty to match the default entry.
            get { return settingsModel.ReceiptPrinter; }
            set { settingsModel.ReceiptPrinter = value; }
        }

        public bool PrintCustomReceiptFooter
        {
            get { return settingsModel.PrintCustomReceiptFooter; }
            set
            {
                // Notifies only on a real change, so setting the same value does not trigger a
                // refresh.
                if (settingsModel.PrintCustomReceiptFooter != value)
                {
                    settingsModel.PrintCustomReceiptFooter = value;
                    NotifyPropertyChanged("PrintCustomReceiptFooter");
                }
            }
        }

        public string CustomReceiptFooter
        {
            get { return settingsModel.CustomReceiptFooter; }
            set { settingsModel.CustomReceiptFooter = value; }
        }

        public List<PrintOptionsViewModel> PrintOptions { get; set; }

        /// <summary>
        /// Maps to the model's SelectedPrintReceiptOption, which SaveSettingsUseCase stores as the
        /// global PrintReceiptOption.
        /// </summary>
        public PrintReceiptOption SelecetdPrintOption
        {
            get { return settingsModel.SelectedPrintReceiptOption; }
            set { settingsModel.SelectedPrintReceiptOption = value; }
        }

        public Image ButtonImage => settingsModel.ButtonImage;

        public bool SignTransaction
        {
            get { return settingsModel.SignTransaction; }
            set
            {
                // Unlike the footer flag, this notifies on every set, even when the value is
                // unchanged.
                settingsModel.SignTransaction = value;
                NotifyPropertyChanged("SignTransaction");
            }
        }

        public bool ShowEPadWarning
        {
            get
            {
                return showEPadWarning;
            }
            set
            {
                showEPadWarning = value;
                NotifyPropertyChanged("ShowEPadWarning");
            }
        }

        public List<IPaymentType> PaymentTypes
        {
            get { return settingsModel.PaymentTypes; }
            set { settingsModel.PaymentTypes = value; }
        }
        public short PaymentAgreementPaymentType
        {
            get { return settingsModel.PaymentAgreementPaymentType; }
            set { settingsModel.PaymentAgreementPaymentType = value; }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Created on first read and then cached, so every binding shares one command. The
                // command receives the view as an IClosable.
                return _cancelCommand ??
                    (_cancelCommand = CommandFactory.Make<IClosable>(Cancel));
            }
        }

        private void Cancel(IClosable view)
        {
            view.CloseView();
        }

        /// <summary>
        /// Besides answering, this updates the button text to match the answer. Reading
        /// availability therefore also prepares InsurancePayButtonText.
        /// </summary>
        public bool IsPayFeatureAvailable(IDataId featureId)
        {
            bool isInsurancePayAvailable = payFeatureService.IsPayFeatureAvailable(featureId);
            SetInsurancePayButtonText(isInsurancePayAvailable);
            return isInsurancePayAvailable; 
        }

        public bool PaymentTypesAreValid
        {
            get
            {
                // True only if at least one type is flagged, so an empty list fails. A null list
                // throws.
                return PaymentTypes.Any(type => type.DorroRixPayment);
            }
        }

        public bool SelectedPaymentAgreementPaymentTypeIsValid
        {
            // Only -1 fails; every other value, 0 included, passes.
            get { return PaymentAgreementPaymentType != -1; }
        }

        public SaveSettingsResult SaveResult { get; private set; }

        public ICommand OkCommand
        {
            get
            {
                return _okCommand ??
                    (_okCommand = CommandFactory.Make<IClosable>(Ok));
            }
        }

        private void Ok(IClosable view)
        {
            var merchantSettingsModel = merchantSettingsViewModel.GetSettingsModel();
            var saveController = ValidateAndSaveSettingsController.Factory.Make();
            // SaveResult is set before branching, so SettingsController sees the outcome even when
            // the view stays open.
            SaveResult = saveController.Execute(settingsModel, merchantSettingsModel);

            // Only Saved closes the dialog. ValidationFailure and NotSaved both keep it open and
            // switch highlighting on.
            if (SaveResult == SaveSettingsResult.Saved)
            {
                view.CloseView();
            }
            else
            {
                HighlightInvalidFields();
            }
        }

        /// <summary>
        /// Both flags are set to true whichever check actually failed. Each setter raises
        /// ValidationChanges, so a failed Ok raises the event twice.
        /// </summary>
        private void HighlightInvalidFields()
        {
            HighlightInvalidPaymentTypeSettings = true;
            HighlightInvalidPaymentAgreementPaymentTypeSettings = true;
        }

        public bool HighlightInvalidPaymentTypeSettings
        {
            get { return highlightInvalidPaymentTypeSettings; }
            private set
            {
                highlightInvalidPaymentTypeSettings = value;
                NotifyPropertyChanged("HighlightInvalidPaymentTypeSettings");
                // Fires even when the flag value does not change, so handlers get the current
                // failure set every time highlighting is set.
                NotifyOfValidationChanges();
            }
        }

        public bool HighlightInvalidPaymentAgreementPaymentTypeSettings
        {
            get { return highlightInvalidPaymentAgreementPaymentTypeSettings; }
            private set
            {
                highlightInvalidPaymentAgreementPaymentTypeSettings = value;
                NotifyPropertyChanged("HighlightInvalidPaymentAgreementPaymentTypeSettings");
                NotifyOfValidationChanges();
            }
        }

        public event ValidationChangesEventHandler ValidationChanges;

        protected void OnValidationChanges(InvalidSettingsEventArgs e)
        {
            ValidationChanges?.Invoke(this, e);
        }

        /// <summary>
        /// Merchant and ledger results are ORed together. For example, an invalid merchant account
        /// plus no flagged payment type gives 0x01 | 0x10 = 0x11. None means everything passed.
        /// </summary>
        private void NotifyOfValidationChanges()
        {
            var invalidSettings = GetInvalidSettingsForMerchantAccount();
            invalidSettings |= GetInvalidSettingsForLedger();
            OnValidationChanges(new InvalidSettingsEventArgs(invalidSettings));
        }

        /// <summary>
        /// Both ledger checks run separately, so both bits can be set at once (0x30).
        /// </summary>
        private InvalidSettingsEventArgs.RequiredSettings GetInvalidSettingsForLedger()
        {
            var invalidSettingsForLedger = InvalidSettingsEventArgs.RequiredSettings.None;

            if (!PaymentTypesAreValid)
            {
                invalidSettingsForLedger |= InvalidSettingsEventArgs.RequiredSettings.PaymentTypes;
            }
            if (!SelectedPaymentAgreementPaymentTypeIsValid)
            {
                invalidSettingsForLedger |= InvalidSettingsEventArgs.RequiredSettings.PaymentAgreementPaymentType;
            }

            return invalidSettingsForLedger;
        }

        private InvalidSettingsEventArgs.RequiredSettings GetInvalidSettingsForMerchantAccount()
        {
            // The merchant view model decides on its own validity; this only maps false to the
            // MerchantAccount bit.
            if (!merchantSettingsViewModel.AreSettingsValid())
            {
                return InvalidSettingsEventArgs.RequiredSettings.MerchantAccount;
            }
            return InvalidSettingsEventArgs.RequiredSettings.None;
        }

        public ICommand LoadMerchantSiteCommand
        {
            get
            {
                return _loadMerchantSiteCommand ??
                    (_loadMerchantSiteCommand = CommandFactory.Make(LoadMerchantSite));
            }
        }

        private void LoadMerchantSite()
        {
            // A new controller comes from the static factory on each run, so that factory must be
            // set before the command fires.
            var loadMerchantSiteController = LoadMerchantSiteController.Factory.Make();
            loadMerchantSiteController.LoadMerchantSite();
        }

        public ICommand ValidateEPadCommand
        {
            get
            {
                return validateEPadCommand ??
                    (validateEPadCommand = CommandFactory.Make(ValidateEPad));
            }
        }

        public string InsurancePayButtonText => insurancePayButtonText;

        /// <summary>
        /// The pad's check decides the signing flag. Success turns signing on and hides the
        /// warning. Failure forces signing off and shows the warning, so signing cannot stay on
        /// after a failed check.
        /// </summary>
        private void ValidateEPad()
        {
            var validateEPadController = ValidateEPadController.Factory.Make();

            if (validateEPadController.Execute())
            {
                SignTransaction = true;
                ShowEPadWarning = false;
                return;
            }

            SignTransaction = false;
            ShowEPadWarning = true;
        }

        /// <summary>
        /// The button text follows the requested value and does not query the service again after
        /// the change.
        /// </summary>
        public void SetPayFeatureAvailableTo(IDataId featureId, bool setEnabled)
        {
            payFeatureService.SetPayFeatureAvailableTo(featureId, setEnabled);
            SetInsurancePayButtonText(setEnabled);
        }

        private void SetInsurancePayButtonText(bool setEnabled)
        {
            // The text offers the opposite action: enabled shows "Disable", disabled shows
            // "Enable".
            insurancePayButtonText = setEnabled ? "Disable Insurance Pay" : "Enable Insurance Pay";
        }
    }
}
