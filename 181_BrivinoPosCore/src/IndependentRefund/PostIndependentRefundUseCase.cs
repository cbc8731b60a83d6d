/*
 * Posts the ledger adjustment and saved receipt for an approved independent refund, and reports
 * the outcome as a bool. Execute passes the injected Adjustment, the receipt and the patient's id
 * to the save service, then refreshes the transaction presenter. Any exception is logged and shown
 * to the user as a message saying the bank refund succeeded but posting failed, and the method
 * returns false instead of letting the exception propagate.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.IndependentRefund
{
    public class PostIndependentRefundUseCase : Ledger.IPostCreditCardTransactionUseCase
    {
        /// <summary>
        /// Injected once and passed unchanged to every Execute call.
        /// </summary>
        private readonly Adjustment adjustment;
        private readonly ISaveRefundCreditCardReceiptService refundCreditCardReceiptService;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(PostIndependentRefundUseCase));
        private readonly Brivino.Core.IMessagePresenter messagePresenter;
        private readonly ITransactionPresenter transactionPresenter;

        public PostIndependentRefundUseCase(Adjustment adjustment, ISaveRefundCreditCardReceiptService refundCreditCardReceiptService, Brivino.Core.IMessagePresenter messagePresenter, ITransactionPresenter transactionPresenter)
        {
            this.adjustment = adjustment;
            this.refundCreditCardReceiptService = refundCreditCardReceiptService;
            this.messagePresenter = messagePresenter;
            this.transactionPresenter = transactionPresenter;
        }

        /// <summary>
        /// A null patient fails on patient.PatientId inside the try, so the exception is caught and
        /// the method returns false.
        /// </summary>
        public bool Execute(CreditCardReceipt creditCardReceipt, PatientData patient)
        {
            try
            {
                refundCreditCardReceiptService.PostAdjustmentAndReceipt(adjustment, creditCardReceipt , patient.PatientId);
                // Refresh runs only after posting returns. If Refresh throws, the catch still
                // returns false even though the posting has already completed.
                transactionPresenter.Refresh();
                return true;
            }
            catch (Exception e)
            {
                log.Error($@"An exception was encountered posting independent refund: [{e}]");
                messagePresenter.DisplayErrorMessage(new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "The refund transaction was successfully processed with the merchant bank, but an error occurred posting the corresponding adjustment(s).", 
                    ActionStep = "It is recommended that you print the refund receipt from the Approved window and then manually post an adjustment(s) to the Ledger to offset the refunded transaction."
                });

                return false;
            }
        }
    }
}
