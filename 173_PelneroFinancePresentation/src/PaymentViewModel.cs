/*
 * Drives a payment form from the PaymentModel it is given at construction. It exposes a title,
 * visibility flags and commands to the view. Nearly every flag is recomputed from the model each
 * time it is read. The local state is limited to the two payment-type selections, whose setters
 * raise PropertyChanged for the properties that depend on them, and an optional PowerPay override.
 * Each command handler rechecks its matching visibility flag, then runs a controller made through
 * that controller's factory, and on success most of them close the view with OK.
 */
using CareCredit;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Pelnero.DorroRix.Core;
using Pelnero.DorroRix.Core.DeletePayment;
using Pelnero.Finance.Core;

using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Core.Main;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Entities;

namespace Pelnero.Finance.Presentation
{
    public class PaymentViewModel : INotifyPropertyChanged
    {
        private readonly PaymentModel model;
        /// <summary>
        /// Selected payment type for a new payment, set from the view; both default to false and
        /// feed the bank, check and manual-button visibility rules.
        /// </summary>
        private bool isDorroRixPaymentType = false;
        private bool isCareCreditPaymentType = false;

        /// <summary>
        /// Null means no override, so IsPowerPayPayment falls back to the model's
        /// HasExistingPowerPayPayment; once set, the stored value wins.
        /// </summary>
        private bool? isPowerPayPayment = null;

        #region Commands

        public ICommand VoidCommand
        {
            // Created on first read and then cached, so bindings always get the same command
            // instance; the view passes itself as the IPaymentView parameter.
            get { return voidCommand ?? (voidCommand = BaseViewModel.CommandFactory.Make<IPaymentView>(ExecuteVoidCommand)); }
        }
        private ICommand voidCommand = null;

        public ICommand RefundCommand
        {
            get { return refundCommand ?? (refundCommand = BaseViewModel.CommandFactory.Make<IPaymentView>(ExecuteRefundCommand)); }
        }
        private ICommand refundCommand = null;

        public ICommand ReprintCommand
        {
            get { return rePrintCommand ?? (rePrintCommand = BaseViewModel.CommandFactory.Make<IPaymentView>(ExecuteReprintCommand)); }
        }
        private ICommand rePrintCommand = null;

        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = BaseViewModel.CommandFactory.Make<IPaymentView>(ExecuteDeleteCommand)); }
        }
        private ICommand deleteCommand = null;

        #endregion

        public PaymentViewModel(PaymentModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Order matters: an existing DorroRix payment gets the credit card title even when
        /// IsPowerPayPayment is true, and PowerPay is checked before CareCredit.
        /// </summary>
        public string PaymentFormTitle
        {
            get
            {
                if (this.IsDorroRixPayment)
                {
                    return this.BuildDorroRixFormTitle();
                }

                if (this.IsPowerPayPayment)
                {
                    return this.BuildPowerPayFormTitle();
                }

                if(this.IsCareCreditPayment)
                {
                    return this.BuildCareCreditFormTitle();
                }

                return this.BuildPaymentFormTitle();
            }
        }

        /// <summary>
        /// A CareCredit payment that does not exist yet falls back to the generic "Enter Payment"
        /// title, including any name suffix.
        /// </summary>
        private string BuildCareCreditFormTitle()
        {
            if (!this.model.HasExistingPayment)
            {
                return this.BuildPaymentFormTitle();
            }

            return "Change or Delete Care Credit Payment";
        }

        private string BuildPaymentFormTitle()
        {
            if (!this.model.HasExistingPayment)
            {
                return "Enter Payment" + AddPatientOrGuarantorName();
            }

            return "Change or Delete Payment";
        }

        /// <summary>
        /// A name N yields " - N"; a null, empty or whitespace-only name yields no suffix at all,
        /// so the title ends at "Enter Payment".
        /// </summary>
        private string AddPatientOrGuarantorName()
        {
            if (!string.IsNullOrWhiteSpace(this.PatientOrGuarantorName))
            {
                return " - " + this.PatientOrGuarantorName;
            }
            else
            {
                return string.Empty;
            }
        }

        private string BuildPowerPayFormTitle()
        {
            if (!this.model.HasExistingPayment)
            {
                return "Enter PowerPay PC Payment";
            }

            return "Change or Delete PowerPay Payment";
        }

        private string BuildDorroRixFormTitle()
        {
            var prefix = "View or Change Credit Card Payment";
            // Voided is tested before refunded, so at most one status suffix is appended.
            if (this.IsExistingPaymentReceiptVoided)
            {
                return prefix + " - Voided";
            }
            else if (this.IsExistingPaymentReceiptRefunded)
            {
                return prefix + " - Refunded";
            }

            return prefix;
        }

        public bool IsDorroRixEnabled
        {
            get { return this.model.IsDorroRixEnabled; }
        }

        public bool IsDorroRixPayment
        {
            get { return this.model.HasExistingDorroRixPayment; }
        }

        public bool IsCareCreditPayment
        {
            get { return this.model.IsCareCreditPayment; }
        }

        public bool ShowSavedCards
        {
            // Requires the saved-card feature and at least one stored token; Count is read
            // directly, so the model's token list must not be null here.
            get { return this.model.IsDorroRixSaveCardEnabled && this.model.CreditCardTokenDatas.Count > 0; }
        }

        public List<CreditCardTokenData> SavedCards
        {
            get { return this.model.CreditCardTokenDatas; }
        }

        public string PatientOrGuarantorName { get; set; }

        public bool IsPowerPayPayment
        {
            get { return isPowerPayPayment ?? this.model.HasExistingPowerPayPayment; }
            set { isPowerPayPayment = value; }
        }

        public bool IsVoidVisible
        {
            get
            {
                // HasExistingDorroRixPaymentWithReceipt comes first so the && chain stops before
                // CreditCardReceipt is read when there is no receipt. The last two terms make void
                // and refund mutually exclusive. For example, a normal card before the void batch
                // time shows Void, and the same receipt after that time shows Refund instead.
                return this.model.HasExistingDorroRixPaymentWithReceipt
                    && !this.IsExistingPaymentReceiptVoided
                    && !this.IsExistingPaymentReceiptRefunded
                    && this.IsDorroRixEnabled
                    && this.model.IsDorroRixVoidEnabled
                    && this.model.IsReceiptValid
                    && this.model.ExistingPayment.CreditCardReceipt.CardType != CreditCardType.ReferredOemv
                    && !this.model.IsVoidBatchTimePassed;
            }
        }

        public bool IsRefundVisible
        {
            get
            {
                // Shares every condition with IsVoidVisible except the enable flag and the last
                // term, which is the inverse of void's: a ReferredOemv card or a passed batch
                // time.
                return this.model.HasExistingDorroRixPaymentWithReceipt
                    && !this.IsExistingPaymentReceiptVoided
                    && !this.IsExistingPaymentReceiptRefunded
                    && this.IsDorroRixEnabled
                    && this.model.IsDorroRixRefundEnabled
                    && this.model.IsReceiptValid
                    && (this.model.ExistingPayment.CreditCardReceipt.CardType == CreditCardType.ReferredOemv || this.model.IsVoidBatchTimePassed);
            }
        }

        public bool IsPrintVisible
        {
            get
            {
                return this.model.HasExistingDorroRixPaymentWithReceipt
                    && this.IsDorroRixEnabled
                    && this.model.IsDorroRixReprintEnabled;
            }
        }

        public bool IsBankNumberVisible
        {
            get
            {
                // For a new payment with DorroRix or CareCredit selected, the field is hidden.
                // Otherwise it is hidden only when the existing payment is DorroRix, PowerPay or
                // CareCredit.
                if (!this.model.HasExistingPayment)
                {
                    if (this.IsDorroRixPaymentType || this.IsCareCreditPaymentType)
                    {
                        return false;
                    }
                }

                return !this.model.HasExistingDorroRixPayment
                    && !this.model.HasExistingPowerPayPayment
                    && !this.model.HasExistingCareCreditPayment;
            }

        }

        public bool IsCheckNumberVisible
        {
            get
            {
                if (!this.model.HasExistingPayment)
                {
                    if (this.IsDorroRixPaymentType || this.IsCareCreditPaymentType)
                    {
                        return false;
                    }
                }

                // Unlike bank number, the CareCredit term here uses the model's
                // IsCareCreditPayment rather than HasExistingCareCreditPayment.
                return !this.model.HasExistingDorroRixPayment
                   && !this.model.HasExistingPowerPayPayment
                   && !this.IsCareCreditPayment;
            }
        }

        public bool IsExistingPaymentReceiptRefunded
        {
            get
            {
                // Stays false when there is no DorroRix receipt, so every caller can treat a
                // missing receipt as not refunded.
                var retVal = false;
                if (this.model.HasExistingDorroRixPaymentWithReceipt)
                {
                    retVal = this.model.ExistingDorroRixReceiptStatus == CreditCardReceiptTransactionStatus.Refunded;
                }

                return retVal;
            }
        }

        public bool IsDorroRixOrderIdVisible
        {
            get { return this.model.HasExistingDorroRixPaymentWithReceipt; }
        }

        public string DorroRixOrderId
        {
            get { return this.model.ExistingDorroRixOrderId; }
        }

        public bool IsLastFourVisible
        {
            get { return this.model.HasExistingDorroRixPaymentWithReceipt; }
        }

        public string LastFour
        {
            get
            {
                var retVal = string.Empty;
                if (this.model.HasExistingDorroRixPaymentWithReceipt)
                {
                    // Builds the card type text, twelve asterisks and the stored last four; for
                    // example "T" and "1234" become "T************1234". It is empty without a
                    // receipt.
                    retVal = this.model.CreditCardCardTypeText + "************" + this.model.ExistingDorroRixLastFour;
                }

                return retVal;
            }
        }

        public bool IsExistingPaymentReceiptVoided
        {
            get
            {
                var retVal = false;
                if (this.model.HasExistingDorroRixPaymentWithReceipt)
                {
                    retVal = this.model.ExistingDorroRixReceiptStatus == CreditCardReceiptTransactionStatus.Voided;
                }

                return retVal;
            }
        }

        public bool IsCareCreditPaymentType
        {
            // Also requires the CareCredit feature to be available, so setting true while the
            // feature is off still reads false.
            get { return CareCreditHelper.IsCareCreditFeatureAvailable() && this.isCareCreditPaymentType; }
            set
            {
                // The comparison uses the backing field rather than the getter, and the
                // notifications cover every property whose getter reads IsCareCreditPaymentType.
                if (this.isCareCreditPaymentType != value)
                {
                    this.isCareCreditPaymentType = value;
                    this.NotifyPropertyChanged(nameof(this.IsCareCreditPaymentType));
                    this.NotifyPropertyChanged(nameof(this.IsCareCreditProcessManualBtnVisible));

                    this.NotifyPropertyChanged(nameof(this.IsBankNumberVisible));
                    this.NotifyPropertyChanged(nameof(this.IsCheckNumberVisible));
                }
            }
        }

        public bool IsDorroRixPaymentType
        {
            get { return this.isDorroRixPaymentType; }
            set
            {
                if (this.isDorroRixPaymentType != value)
                {
                    // Bank visibility is captured before the field changes, so the bank and check
                    // notifications fire only when bank visibility actually flips. Both properties
                    // share the same new-payment branch.
                    var wasBankVisible = this.IsBankNumberVisible;
                    this.isDorroRixPaymentType = value;
                    this.NotifyPropertyChanged(nameof(this.IsDorroRixPaymentType));

                    if (wasBankVisible != this.IsBankNumberVisible)
                    {
                        this.NotifyPropertyChanged(nameof(this.IsCheckNumberVisible));
                        this.NotifyPropertyChanged(nameof(this.IsBankNumberVisible));
                    }
                }
            }
        }

        public bool IsDeleteVisible
        {
            // Delete is offered for any existing payment of any type, as long as the model does
            // not mark it as in history.
            get { return this.model.HasExistingPayment && !this.model.IsInHistory; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the null-conditional makes this a no-op. It is public so other
            // code can raise notifications for properties this class does not set itself.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ExecuteVoidCommand(IPaymentView parent)
        {
            // Rechecks the same conditions that show the Void button, so executing the command
            // while it is hidden does nothing.
            if (this.IsVoidVisible)
            {
                this.RunVoidCommand(parent);
            }
        }

        private void RunVoidCommand(IPaymentView parent)
        {
            // Opens the receipt detail flow with the original receipt's transaction type and
            // receipt id. Only a Success result closes the form with OK; any other result leaves
            // it open.
            if (ReceiptDetailController.Factory.Make().Execute(this.model.ExistingPayment.CreditCardReceipt.TransactionType, this.model.ExistingDorroRixReceiptId) == ViewReceiptResult.Success)
            {
                parent.Close(Brivino.Core.UI.BrivinoDialogResult.OK);
            }
        }

        private void ExecuteRefundCommand(IPaymentView parent)
        {
            if (this.IsRefundVisible)
            {
                this.RunRefundCommand(parent);
            }
        }

        private void RunRefundCommand(IPaymentView parent)
        {
            // Same flow as void, but it always passes the Refund transaction type instead of the
            // receipt's own type.
            if (ReceiptDetailController.Factory.Make().Execute(CreditCardTransactionType.Refund, this.model.ExistingDorroRixReceiptId) == ViewReceiptResult.Success)
            {
                parent.Close(Brivino.Core.UI.BrivinoDialogResult.OK);
            }
        }

        private void ExecuteReprintCommand(IPaymentView parent)
        {
            if (this.IsPrintVisible)
            {
                // Reprints by the receipt's DataId; the controller's result is not checked and the
                // form stays open afterwards.
                ReprintReceiptController.Factory.Make().Execute(this.model.ExistingPayment.CreditCardReceipt.DataId);
            }
        }

        private void ExecuteDeleteCommand(IPaymentView parent)
        {
            // Short-circuit evaluation means the delete controller is not created unless deletion
            // is visible, and the form closes only on Success.
            if (this.IsDeleteVisible
                && DeletePaymentController.Factory.Make().Execute(this.model.ExistingPayment) == ProcessDeleteResult.Success)
            {
                parent.Close(Brivino.Core.UI.BrivinoDialogResult.OK);
            }
        }

        public bool IsCareCreditProcessManualBtnVisible
        {
            // Shown only while entering a new payment with CareCredit selected; that selection
            // already includes the feature-availability check.
            get { return !this.model.HasExistingPayment && this.IsCareCreditPaymentType; }
        }
    }
}
