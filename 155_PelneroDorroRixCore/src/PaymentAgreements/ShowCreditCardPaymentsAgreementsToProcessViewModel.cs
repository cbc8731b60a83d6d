/*
 * Backs the dialog that lists credit card payment agreements to process, and receives
 * per-agreement results as the IUpdateStatusViewModel. ProcessCommand runs the list controller
 * synchronously with this view model as the target, setting Status before and after. Each Update
 * records a PaymentAgreementStatus, raises PaymentAgreementUpdatedEvent with the matching
 * agreement, and pumps Windows Forms messages so the dialog repaints during the run. GetStatus and
 * GetMessage answer per row from the recorded statuses and fall back to Processing.
 */
using Pelnero.Common.Entities;
using Brivino.Gui.Mvvm;
using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class ShowCreditCardPaymentsAgreementsToProcessViewModel : BaseViewModel, IUpdateStatusViewModel {

        public event EventHandler<UpdateStatusEventArgs> PaymentAgreementUpdatedEvent;
        public List<PaymentAgreementToProcess> PaymentAgreementsEligibleForPayment { get; set; }
        /// <summary>
        /// The list is created in the constructor and filled only through Update. The presenter
        /// returns it after the dialog.
        /// </summary>
        public List<PaymentAgreementStatus> PaymentAgreementStatuses { get; }
        private string status = "Credit card payments to be processed";
        public ShowCreditCardPaymentsAgreementsToProcessViewModel(IInvoker view) : base(view) {
            this.PaymentAgreementStatuses = new List<PaymentAgreementStatus>();
        }

        public string Status {
            get {
                return status;
            }
            set {
                status = value;
                NotifyPropertyChanged("Status");
            }
        }

        private ICommand closeCommand;
        public ICommand CloseCommand {
            get {
                return closeCommand ?? (closeCommand = CommandFactory.Make<IClosable>(Close));
            }
        }
        private static void Close(IClosable view) {
            view.CloseView();
        }

        private ICommand processCommand;
        private bool processStarted;
        public ICommand ProcessCommand {
            get {
                return processCommand ?? (processCommand = CommandFactory.Make(Process));
            }
        }
        private void Process() {
            // processStarted is never reset. A second click, including one processed during
            // DoEvents inside Update, therefore does nothing.
            if (processStarted) {
                return;
            }
            processStarted = true;
            Status = "Processing payments and posting to Ledger";
            // Blocks the calling thread until every agreement has been handled. Results arrive
            // through Update via the controller's update status presenter.
            ProcessListOfPaymentAgreementsController.Factory.Make().Execute(PaymentAgreementsEligibleForPayment, this);
            Status = "Processing Complete";
        }

        public void Update(int key, Pelnero.Common.Entities.ProcessStatus processStatus, string message) {
            var paymentAgreement = GetPaymentAgreementObject(key);
            // Keys that are not in PaymentAgreementsEligibleForPayment are ignored: no status is
            // recorded and no event is raised.
            if (paymentAgreement != null) {
                PaymentAgreementStatuses.Add(new PaymentAgreementStatus { AgreementId = key, Status = processStatus, Message = message });
                OnPaymentAgreementUpdated(new UpdateStatusEventArgs(paymentAgreement));
                // Lets pending UI messages run between agreements while processing holds the
                // thread.
                System.Windows.Forms.Application.DoEvents();
            }
        }
        private PaymentAgreementToProcess GetPaymentAgreementObject(int key) {
            foreach (var paymentAgreement in PaymentAgreementsEligibleForPayment) {
                if (paymentAgreement.AgreementId == key) {
                    return paymentAgreement;
                }
            }
            return null;
        }

        protected virtual void OnPaymentAgreementUpdated(UpdateStatusEventArgs e) {
            PaymentAgreementUpdatedEvent?.Invoke(this, e);
        }
        public string GetMessage(int agreementId) {
            // FirstOrDefault returns the earliest entry, so when an agreement is reported twice,
            // the first message wins.
            var result = PaymentAgreementStatuses.FirstOrDefault(a => a.AgreementId == agreementId);
            if (result == null) {
                return "Processing";
            }
            return result.Message;
        }

        /// <summary>
        /// Agreements with no recorded result show as Processing.
        /// </summary>
        public Pelnero.Common.Entities.ProcessStatus GetStatus(int agreementId) {
            var result = PaymentAgreementStatuses.FirstOrDefault(a => a.AgreementId == agreementId);
            // As in GetMessage, only the first recorded status for an id counts.
            return (result == null) ? Pelnero.Common.Entities.ProcessStatus.Processing : result.Status;
        }

        /// <summary>
        /// Carries the agreement whose status was just recorded, for PaymentAgreementUpdatedEvent
        /// handlers.
        /// </summary>
        public class UpdateStatusEventArgs : EventArgs {
            public UpdateStatusEventArgs(PaymentAgreementToProcess paymentAgreement) {
                UpdatedPaymentAgreement = paymentAgreement;
            }

            public PaymentAgreementToProcess UpdatedPaymentAgreement { get; set; }
        }
    }
}
