using Pelnero.Common;
using Pelnero.Common.DataAccess;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.Core.IndependentRefund;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Core;
using Rallato.Common;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;

namespace Rallato.AccountAPI.Payments.Business.PostAdjustment
{
    /// <summary>
    /// Handles DorroRix post-adjustments such as refunds and receipt reprints.
    /// </summary>
    public class DorroRixPostAdjustment
    {
        /// <summary>
        /// Processes a refund transaction using DorroRix.
        /// </summary>
        /// <param name="doManualCardEntry">Indicates whether to perform manual card entry.</param>
        /// <param name="patientId">The patient ID associated with the refund.</param>
        /// <param name="patientName">The patient name associated with the refund.</param>
        /// <param name="adjustment">The adjustment details.</param>
        /// <returns>The result of the refund transaction.</returns>
        public static DorroRixTransactionResult ProcessRefund(bool doManualCardEntry, int patientId, string patientName, Adjustment adjustment)
        {
            // The receipt carries the patient who was charged, but the data ID used to find the
            // stored card transaction is keyed on the guarantor. For a dependent, these two IDs
            // differ.
            var transactionRequest = new TransactionRequest
            {
                Amount = adjustment.Amount,
                TransactionType = TransactionType.Refund,
                DoManualCardEntry = doManualCardEntry,
                NamedReceiptEntityData = new PatientData
                {
                    PatientName = patientName,
                    PatientId = patientId,
                    GuarantorId = adjustment.GuarantorId
                },
                DataId = new DorroRixDataId { PatientId = adjustment.GuarantorId }
            };
            // The receipt service takes the credit card receipt, adjustment and payment agreement
            // payment stores, so one approved refund can be recorded against all three.
            var creditCardReceiptDao = new CreditCardReceiptDao();
            var adjustmentDao = new Pelnero.DorroRix.DataAccess.AdjustmentDao();
            var paymentAgreementPaymentDao = new PaymentAgreementPaymentDao();
            ISaveRefundCreditCardReceiptService saveRefundCcReceiptService = new SaveRefundCreditCardReceiptService(creditCardReceiptDao, adjustmentDao, paymentAgreementPaymentDao);

            // Message and transaction presenters are created here as Windows Forms views, so this
            // method must be called from the UI thread.
            var postIndependentRefundUseCase =
                new PostIndependentRefundUseCase(
                    adjustment,
                    saveRefundCcReceiptService,
                    new MessagePresenter(new MessageView()),
                    new TransactionPresenter());

            return ProcessRefund(postIndependentRefundUseCase, transactionRequest);
        }

        private static DorroRixTransactionResult ProcessRefund(IPostCreditCardTransactionUseCase postTransactionUseCase, TransactionRequest transactionRequest)
        {
            // The processor's result is mapped straight through. Any outcome other than approved
            // or not approved comes back as Error.
            return ConvertToDorroRixResult(Pelnero.DorroRix.Core.IndependentRefund.ProcessIndependentRefundController.Factory.Make(postTransactionUseCase).Execute(transactionRequest));
        }

        /// <summary>
        /// Launches the reprint receipt.
        /// </summary>
        /// <param name="dataId">Data to find the receipt to be reprint</param>
        public static void LaunchReprintReceipt(IDataId dataId)
        {
            // The receipt to reprint is located only by the given data ID.
            ReprintReceiptController.Factory.Make().Execute(dataId);
        }

        /// <summary>
        /// Converts the DorroRix Transaction Result into a DorroRixTransactionResult.
        /// </summary>
        /// <param name="transactionResult">The transaction result.</param>
        /// <returns>The DorroRixTransactionResult.</returns>
        private static DorroRixTransactionResult ConvertToDorroRixResult(TransactionResultType transactionResult)
        {
            switch (transactionResult)
            {
                case TransactionResultType.Approved:
                    return DorroRixTransactionResult.Approved;

                case TransactionResultType.NotApproved:
                    return DorroRixTransactionResult.NotApproved;

                // A result type the processor adds later is treated as Error rather than as
                // approved, so an unknown outcome is never reported as a completed refund.
                default:
                    return DorroRixTransactionResult.Error;
            }
        }

        /// <summary>
        /// Represents the result of a DorroRix transaction.
        /// </summary>
        public enum DorroRixTransactionResult
        {
            /// <summary>The card is approved</summary>
            Approved,
            /// <summary>The card is not approved</summary>
            NotApproved,
            /// <summary>A transaction error was encountered</summary>
            Error
        }
    }
}
