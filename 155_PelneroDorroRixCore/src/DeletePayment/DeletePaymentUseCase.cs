/*
 * Asks the user to confirm deleting a payment, with a warning chosen by how the payment was
 * processed, then deletes it and refreshes the transaction view. Execute is the single entry
 * point. It runs LoadPaymentAndDelete, which builds the warning text and shows it as a yes/no
 * question. Only on Yes does it call the delete service and then the presenter refresh. The
 * warning depends on the payment record: a nonzero EasyPayTransId, the IsDorroRix flag together
 * with a receipt count from the receipt DAO, or neither. Every exception along this path is
 * logged, shown to the user, and ends as ProcessDeleteResult.Error.
 */
#region

using System;
using System.Globalization;
using Pelnero.Common.Entities;
using Pelnero.Finance.Core;
using Rallato.Common;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Logging;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Entities;

#endregion

namespace Pelnero.DorroRix.Core.DeletePayment
{
    public class DeletePaymentUseCase
    {
        /// <summary>
        /// One logger per class type, used only by the exception path in Execute.
        /// </summary>
        private readonly ILog log = Logging.MakeLogger(typeof (DeletePaymentUseCase));

        /// <summary>
        /// Dependencies are stored without checks and are used only when Execute runs.
        /// </summary>
        public DeletePaymentUseCase(IDeletePaymentService deletePaymentService, IMessagePresenter messagePresenter,
            ITransactionPresenter transactionPresenter, ICreditCardReceiptDao creditCardReceiptDao)
        {
            this.messagePresenter = messagePresenter;
            this.transactionPresenter = transactionPresenter;
            this.deletePaymentService = deletePaymentService;
            this.creditCardReceiptDao = creditCardReceiptDao;
        }

        /// <summary>
        /// Returns Success when the user confirms and both the delete and the refresh complete,
        /// Cancel when the user answers anything other than Yes, and Error when any step throws.
        /// The catch is broad, so a throw from Refresh after DeletePayment has already run also
        /// reports Error.
        /// </summary>
        public ProcessDeleteResult Execute(DorroRixment payment)
        {
            try
            {
                return LoadPaymentAndDelete(payment);
            }
            catch (Exception e)
            {
                // The exception's full ToString text, including its stack trace, goes to the log,
                // while the user sees only a fixed generic message.
                log.Error(string.Format(CultureInfo.CurrentCulture, "An exception occurred executing payment delete: [{0}]", e));
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails {Message = "Unable to delete payment", Title = BrivinoProductFactory.ApplicationName});
                return ProcessDeleteResult.Error;
            }
        }

        private ProcessDeleteResult LoadPaymentAndDelete(DorroRixment payment)
        {
            // Nothing is deleted unless the prompt returns Yes. The refresh follows the delete so
            // the view reflects the removed payment.
            if (DoesUserChooseToProceedAfterBeingWarned(payment))
            {
                deletePaymentService.DeletePayment(payment);
                transactionPresenter.Refresh();
                return ProcessDeleteResult.Success;
            }
            return ProcessDeleteResult.Cancel;
        }

        private bool DoesUserChooseToProceedAfterBeingWarned(DorroRixment payment)
        {
            MessageDetails messageDetails = BuildMessageDetails(payment);
            // Only an explicit Yes counts as consent; No, Cancel or any other dialog result leads
            // to ProcessDeleteResult.Cancel.
            return messagePresenter.WarnUserWithQuestion(messageDetails) == BrivinoDialogResult.Yes;
        }

        private MessageDetails BuildMessageDetails(DorroRixment payment)
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = BuildDeletePaymentMessage(payment),
                ActionStep = null,
            };
        }

        private string BuildDeletePaymentMessage(DorroRixment payment)
        {
            // This check comes first, so a payment with a nonzero EasyPayTransId gets the legacy
            // warning even when IsDorroRix is also set.
            if (payment.PaymentRecord.EasyPayTransId != 0)
            {
                return BuildDeletePowerPayPaymentMessage();
            }
            // Reached only when EasyPayTransId is zero.
            if (payment.PaymentRecord.IsDorroRix)
            {
                return BuildDeleteDorroRixPaymentMessage(payment);
            }
            return BuildDefaultDeletePaymentMessage();
        }

        private static string BuildDeletePowerPayPaymentMessage()
        {
            return
                "You are attempting to remove a credit card payment that was processed through a legacy system. If deleted, the payment will only be removed from the Pelnero Ledger and not from the PowerPay software or merchant bank.\r\nDelete payment in Pelnero anyway?";
        }

        private string BuildDeleteDorroRixPaymentMessage(DorroRixment payment)
        {
            // The receipt count is looked up by the payment's PaymentId. For example, 1 receipt
            // gives the reprint warning, 3 receipts give the split-payment warning, and 0 gives
            // the no-receipt warning.
            var receiptDataId = new DorroRixDataId(true) {PaymentRecordId = payment.PaymentRecord.PaymentId};
            var numberOfReceipts = creditCardReceiptDao.NumberOfReceiptsForPayment(receiptDataId);
            if (numberOfReceipts == 1)
            {
                return BuildDeleteDorroRixPaymentMessage();
            }
            if (numberOfReceipts > 1)
            {
                return BuildDeleteSplitDorroRixPaymentMessage();
            }
            // Any count below 1, including zero, falls through to the no-receipt text.
            return BuildDeleteDorroRixPaymentWithoutReceiptMessage();
        }

        private static string BuildDeleteDorroRixPaymentMessage()
        {
            return
                "This is a DorroRix credit card payment. If the payment is deleted, it will only be removed from the Pelnero Ledger, and will not be removed from the merchant bank.\r\n\r\nIf deleted, it will no longer be possible to reprint the receipt for this transaction.\r\n\r\nAre you sure you want to DELETE this payment?";
        }

        private static string BuildDeleteSplitDorroRixPaymentMessage()
        {
            return
                "This DorroRix credit card payment is linked to other payments that were created when the original credit card payment was split by provider or family member.\r\n\r\nIf this payment is deleted, it will no longer be possible to void or refund any linked credit card payments and it will only be removed from the Pelnero Ledger and will not be removed from the merchant bank.\r\n\r\nAre you sure you want to DELETE this payment?";
        }

        private static string BuildDeleteDorroRixPaymentWithoutReceiptMessage()
        {
            return
                "This is a DorroRix credit card payment. If the payment is deleted, it will only be removed from the Pelnero Ledger, and will not be removed from the merchant bank.\r\n\r\nContinue and delete the payment in the Pelnero Ledger anyway?";
        }

        private static string BuildDefaultDeletePaymentMessage()
        {
            return @"Are you sure you want to DELETE this payment?";
        }

        /// <summary>
        /// Set once in the constructor and never reassigned.
        /// </summary>
        private readonly IMessagePresenter messagePresenter;
        private readonly ITransactionPresenter transactionPresenter;
        private readonly IDeletePaymentService deletePaymentService;
        private readonly ICreditCardReceiptDao creditCardReceiptDao;
    }
}
