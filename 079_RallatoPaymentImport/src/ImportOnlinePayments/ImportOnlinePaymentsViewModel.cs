/*
 * Backs a window that lists imported online payments and lets the user post or remove the selected
 * ones, open the payment settings, or open the Ledger for a payment's patient. Posting first needs
 * a valid payment type. If IsPaymentTypeValid is false, the user is warned, the settings are
 * opened, and a controller is asked again. Each selected payment then goes to a post controller,
 * and each payment that succeeds is passed to RemovePayment. All commands share SelectedPayments,
 * and RemovePayment shrinks it during the loops.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.PostPayment;
using Pelnero.BillingStatements.Settings;
using Rallato.PORep.FamilyFile;
using Rallato.Shared.Nondb;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentImport.ImportOnlinePayments
{
    public class ImportOnlinePaymentsViewModel : BaseViewModel
    {
        private readonly IMessagePresenter _messagePresenter;
        private bool _isPatientInfoColumnVisible = true;
        /// <summary>
        /// Passed to the payment settings launcher in OpenSettings as the tab to open.
        /// </summary>
        private const int OnlinePaymentSettingsTab = 5;
        private IList _selectedPayments;
        private ICommand _postCommand;
        private ICommand _removeCommand;
        private ICommand _settingsCommand;
        private ICommand _launchLedgerCommand;

        public ImportOnlinePaymentsViewModel(IInvoker invoker, IMessagePresenter messagePresenter, ICommandFactory commandFactory) : base(invoker)
        {
            _messagePresenter = messagePresenter;
            // This is a static on BaseViewModel, so it is shared by every view model, and the
            // command properties below build their commands from it.
            BaseViewModel.CommandFactory = commandFactory;
        }

        public ImportOnlinePaymentsViewModel() : base(null)
        {
        }

        public IList SelectedPayments
        {
            get => _selectedPayments;
            set
            {
                if (!value.Equals(_selectedPayments))
                {
                    _selectedPayments = value;
                    NotifyPropertyChanged("SelectedPayments");
                }
                // Raised on every set, even when the same list is assigned again, because that
                // list may have gained or lost items.
                NotifyPropertyChanged("AreAllPaymentsSelected");
            }
        }

        public ObservableCollection<OnlinePaymentWithPatientDataWrapper> ImportOnlinePayments { get; set; }

        /// <summary>
        /// Built on first access and then cached, so bindings always get the same command instance.
        /// </summary>
        public ICommand PostCommand => _postCommand ?? (_postCommand = CommandFactory.Make(Post));

        private void Post()
        {
            if (!PaymentAndAdjustmentTypesAreSetup())
            {
                return;
            }

            PostImportPaymentController postImportPaymentController = PostImportPaymentController.Factory.Make();

            // Walks backwards because a successful post removes the item from SelectedPayments.
            // With 3 selected, index 2 is removed first, then 1, then 0, and no item is skipped.
            for (int i = SelectedPayments.Count - 1; i >= 0; i--)
            {
                OnlinePaymentWithPatientDataWrapper paymentWithWrapper = (OnlinePaymentWithPatientDataWrapper)SelectedPayments[i];
                var result = postImportPaymentController.Execute(paymentWithWrapper);

                // On failure the error is shown, the payment stays listed and selected, and the
                // loop moves on to the next one.
                if (result.Result)
                {
                    paymentWithWrapper.ImportStatus = ImportStatus.Imported;
                    RemovePayment(paymentWithWrapper);
                }
                else
                {
                    _messagePresenter.DisplayErrorMessage(result.MessageDetails);
                }
            }
        }

        private bool PaymentAndAdjustmentTypesAreSetup()
        {
            // Short-circuits, so the setup warning appears only when IsPaymentTypeValid is false.
            return IsPaymentTypeValid || SetupOnlinePaymentIsSuccessful();
        }

        private bool SetupOnlinePaymentIsSuccessful()
        {
            var messageDetails = new MessageDetails
            {
                Title = ProductNames.OnlinePayment,
                Message = "A default payment type for online payments must be specified in order for payments to be imported to the Ledger.",
                ActionStep = "Click the \"Settings\" button on this window and then select a payment type from the \"Payment Type for Imported Payments\" drop-down."
            };

            var dialogResult = _messagePresenter.DisplayWarnMessage(messageDetails);

            // Any answer other than OK returns false, and Post stops without posting anything.
            if (dialogResult == BrivinoDialogResult.OK)
            {
                Mouse.OverrideCursor = Cursors.Wait;

                SettingsCommand.Execute(this);

                // Re-checks through the controller, not the IsPaymentTypeValid property. That
                // property is not updated here, so the next Post warns again if it is still false.
                var setupResult = ImportOnlinePaymentsController.Factory.Make().IsPaymentTypeValid();
                Mouse.OverrideCursor = null;

                return setupResult;
            }

            return false;
        }

        public bool IsPaymentTypeValid { get; set; }

        public ICommand RemoveCommand => _removeCommand ?? (_removeCommand = CommandFactory.Make(Remove));

        public void Remove()
        {
            var messageDetails = new MessageDetails
            {
                Title = ProductNames.OnlinePayment,
                Message = "If a payment is removed, it will no longer be available to link to a patient. The payment will still be able to be viewed from Worldpay IQ website.\n\n" + $"Are you sure you want to remove the {_selectedPayments.Count} selected payment(s)?"
            };

            // Only a Yes answer removes anything. The count shown in the message is the number
            // selected before removal.
            var result = _messagePresenter.WarnUserWithQuestion(messageDetails);

            if (result == BrivinoDialogResult.Yes)
            {
                // Backwards for the same reason as in Post: RemovePayment removes items from this
                // list while it is being walked.
                for (int i = SelectedPayments.Count - 1; i >= 0; i--)
                {
                    OnlinePaymentWithPatientDataWrapper paymentWithWrapper = (OnlinePaymentWithPatientDataWrapper)SelectedPayments[i];

                    RemovePayment(paymentWithWrapper);
                }
            }
        }

        private void RemovePayment(OnlinePaymentWithPatientDataWrapper payment)
        {
            // The controller decides. If it returns false, the payment stays in both collections
            // and no message is shown.
            if (ImportOnlinePaymentsController.Factory.Make().RemovePayment(payment))
            {
                ImportOnlinePayments?.Remove(payment);
                SelectedPayments?.Remove(payment);
            }
        }

        public ICommand SettingsCommand => _settingsCommand ?? (_settingsCommand = CommandFactory.Make(OpenSettings));

        private void OpenSettings()
        {
            LaunchPaymentSettingsController.Factory.Make().Execute(OnlinePaymentSettingsTab);
        }

        /// <summary>
        /// True when the counts match. It is also true when both collections are null, because two
        /// null int? values compare equal.
        /// </summary>
        public bool AreAllPaymentsSelected => _selectedPayments?.Count == ImportOnlinePayments?.Count;

        public bool IsPatientInfoColumnVisible
        {
            get => _isPatientInfoColumnVisible;
            set
            {
                if (value != _isPatientInfoColumnVisible)
                {
                    _isPatientInfoColumnVisible = value;
                    NotifyPropertyChanged("IsPatientInfoColumnVisible");
                }
            }
        }

        public string SearchText { get; set; }

        public ICommand LaunchLedgerCommand => _launchLedgerCommand ?? (_launchLedgerCommand = CommandFactory.Make(LaunchLedger));

        private void LaunchLedger()
        {
            if (_selectedPayments?.Count > 0)
            {
                // Only the first selected payment is used. If no patient record is found, the
                // argument passed is "/ID " with no value.
                var patientRecord = SmallPatientRecord.LoadByGUID(((OnlinePayment)((OnlinePaymentWithPatientDataWrapper)_selectedPayments[0]))?.PatientGuid);
                string args = $"/ID {patientRecord?.PatientId}";

                RallatoLauncherFuncs.LaunchPelneroApp("Ledger.exe", args);
            }
        }
    }
}
