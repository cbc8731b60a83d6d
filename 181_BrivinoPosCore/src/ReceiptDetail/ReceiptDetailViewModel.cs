/*
 * Backs a dialog for voiding or refunding one credit card receipt. The constructor accepts only
 * Void or Refund, requires an adjustment type list, starts Amount at the receipt amount and makes
 * it read-only for a void. Selecting an adjustment type enables Process, which runs the refund or
 * void controller and, only on success, sets Result to Adjustment and closes the view; Cancel
 * closes with Result None. For refunds, per-payment refund amounts can be changed, and Amount is
 * kept as their total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Void;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ReceiptDetail
{
    public class ReceiptDetailViewModel : BaseViewModel
    {
        private readonly CreditCardTransactionType transactionType;
        private readonly CreditCardReceipt creditCardReceipt;
        private int selectedAdjustmentId;
        private decimal amount;
        private readonly List<Payment> paymentList;

        public ReceiptDetailViewModel(IInvoker view, CreditCardTransactionType creditCardTransactionType, CreditCardReceipt receipt, List<Payment> payments, List<IAdjustmentType> adjustmentTypes) : base(view)
        {
            transactionType = creditCardTransactionType;
            creditCardReceipt = receipt;
            paymentList = payments;
            // This limits the type to Void and Refund, so the switch defaults in
            // ExecuteProcessCommand and Body are not reached on any instance that finishes
            // constructing.
            if (creditCardTransactionType != CreditCardTransactionType.Void && creditCardTransactionType != CreditCardTransactionType.Refund)
            {
                throw new NotSupportedException("Only void and refund's are currently supported");
            }

            if (adjustmentTypes == null)
            {
                throw new InvalidOperationException("Adjustment Types must be supplied"); 
            }
            Adjustments = adjustmentTypes;
            Amount = receipt.Amount;
            // A void is executed without the amount, so only a refund lets the user change it.
            AmmountReadOnly = transactionType == CreditCardTransactionType.Void;
        }

        private ICommand processCommand;
        public ICommand ProcessCommand
        {
            // The command is created once on first read and reused afterwards; it passes the
            // closable view as its parameter.
            get { return processCommand ?? (processCommand = CommandFactory.Make<IClosable>(ExecuteProcessCommand)); }
        }

        public void ExecuteProcessCommand(IClosable parent)
        {
            // An id of 0 means no adjustment type is chosen, and then the command does nothing.
            if (SelectedAdjustmentId != 0)
            {
                switch (transactionType)
                {
                    case CreditCardTransactionType.Refund:
                        // Amount is passed as entered, which allows a partial refund. The payment
                        // list goes along with it, including any RefundAmount values set through
                        // ChangePaymentAmount.
                        var refundResult = RefundOriginalCardController.Factory.Make().Execute(Amount, creditCardReceipt, paymentList, SelectedAdjustmentId);

                        if (refundResult == ProcessRefundResult.Success)
                        {
                            Result = ViewReceiptResult.Adjustment;
                            // On any other refund result the dialog stays open, so the user can
                            // retry or cancel.
                            parent.CloseView();
                        }

                        break;
                    case CreditCardTransactionType.Void:
                        // A void takes no amount, only the receipt, the payments and the
                        // adjustment type.
                        var voidResult = VoidController.Factory.Make().Execute(creditCardReceipt, paymentList, SelectedAdjustmentId);

                        if (voidResult == ProcessVoidResult.Success)
                        {
                            Result = ViewReceiptResult.Adjustment;
                            parent.CloseView();
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException("transactionType", transactionType, string.Format("Transaction Type [{0}] not supported", transactionType));
                }
            }
        }

        public void ChangePaymentAmount(Payment payment, decimal newAmount)
        {
            // Values outside 0 to the payment's Amount are ignored without notice. For example,
            // with payments of 50 and 30 whose refund amounts are 50 and 30, setting the first to
            // 20 gives Amount 50, while setting it to 60 changes nothing.
            if (newAmount >= 0 && newAmount <= payment.Amount)
            {
                payment.RefundAmount = newAmount;
                Amount = Payments.Sum(p => p.RefundAmount);
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get { return cancelCommand ?? (cancelCommand = CommandFactory.Make<IClosable>(ExecuteCancelCommand)); }
        }

        private void ExecuteCancelCommand(IClosable view)
        {
            // Result None tells the caller that nothing was processed.
            Result = ViewReceiptResult.None;
            view.CloseView();
        }

        public string Title
        {
            get
            {
                // This uses the enum name, for example "Refund Credit Card Payment".
                return string.Format("{0} Credit Card Payment", transactionType);
            }
        }

        public string Body
        {
            get
            {
                switch (transactionType)
                {
                    case CreditCardTransactionType.Refund:
                        return "Refunding this credit card transaction will result in offsetting adjustments being posted for this payment as well as any other payments linked to it if the original credit card payment for this transaction was split by provider and/or family member.\r\n\r\nTo proceed with refunding this credit card transaction, leave the default amount as is for a full refund or change the amount as desired for a partial refund. Then, select the adjustment type from the list below to be used for offsetting adjustments and click Process.";
                    case CreditCardTransactionType.Void:
                        return "Voiding this credit card transaction will result in offsetting adjustments being posted for this payment as well as any other payments linked to it if the original credit card payment for this transaction was split by provider and/or family member.\r\n\r\nTo proceed with voiding this credit card transaction, select the adjustment type from the list below to be used for the offsetting adjustments and then click Process.";
                    default:
                        return string.Format("Transaction type of {0} is not supported!", transactionType);
                }
            }
        }

        public decimal Amount
        {
            get
            {
                return amount;
            }
                
            set
            {
                amount = value;
                // It notifies on every set, even when the value is unchanged, so
                // ChangePaymentAmount always refreshes the displayed total.
                NotifyPropertyChanged("Amount");
            }
        }

        public bool AmmountReadOnly { get; private set; }

        public string AmountLabel
        {
            get
            {
                return string.Format("{0} Amount", transactionType);
            }
        }

        public bool ProcessEnabled
        {
            get { return SelectedAdjustmentId != 0; }
        }

        public int SelectedAdjustmentId
        {
            get { return selectedAdjustmentId; }
            set
            {
                // Only ProcessEnabled is notified, since the button state is what depends on this
                // value.
                if (value != selectedAdjustmentId)
                {
                    selectedAdjustmentId = value;
                    NotifyPropertyChanged("ProcessEnabled");
                }
            }
        }

        /// <summary>
        /// Only a successful Process or Cancel sets this; the caller reads it after the view
        /// closes.
        /// </summary>
        public ViewReceiptResult Result { get; set; }

        public List<Payment> Payments
        {
            get { return paymentList; }
        }

        public List<IAdjustmentType> Adjustments { get; private set; }
    }
}
