/*
 * Runs an independent refund through the shared ProcessTransactionUseCase base and supplies the
 * refund-specific steps as overrides. Execute passes the request and named receipt entity to
 * BaseExecute. The overrides below hand that base its collaborators: the refund service that sends
 * the request, the posting use case that receives the approved receipt, the receipt use case that
 * shows results for patients, and the error text for exceptions. The signature and settings
 * services go to the base constructor, and this class keeps only the three refund-specific
 * collaborators.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.ProcessTransaction;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.IndependentRefund
{
    public class IndependentRefundUseCase : ProcessTransactionUseCase<TransactionRequest>, IIndependentRefundUseCase
    {
        readonly CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase;
        readonly IIndependentRefundService independentRefundService;
        readonly IPostCreditCardTransactionUseCase postCreditCardTransactionUseCase;

        /// <summary>
        /// The settings service, signature service, signature DAO and message presenter go to the
        /// base; the remaining three are kept here for the overrides.
        /// </summary>
        public IndependentRefundUseCase(IIndependentRefundService independentRefundService,
                                        ILocalDorroRixSettingsService localDorroRixSettingsService,
                                        CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase,
                                        IPostCreditCardTransactionUseCase postCreditCardTransactionUseCase,
                                        ISignatureService signatureService,
                                        Signature.ISignatureDao signatureDao,
                                        Brivino.Core.IMessagePresenter messagePresenter) : base(localDorroRixSettingsService, signatureService, signatureDao, messagePresenter)
        {
            this.independentRefundService = independentRefundService;
            this.creditCardTransactionReceiptUseCase = creditCardTransactionReceiptUseCase;
            this.postCreditCardTransactionUseCase = postCreditCardTransactionUseCase;
        }


        public TransactionResultType Execute(TransactionRequest request, NamedReceiptBase namedReceiptEntity)
        {
            return BaseExecute(request, namedReceiptEntity);
        }

        /// <summary>
        /// Returns the service's response unchanged, so the approved receipt that PostDataToPelnero
        /// reads comes from this call.
        /// </summary>
        protected override TransactionReceiptResponse ExecuteTransaction(TransactionRequest transactionRequest)
        {
            return independentRefundService.Execute(transactionRequest);
        }

        /// <summary>
        /// The transaction request goes unused here; only the approved receipt and the patient data
        /// reach the posting use case.
        /// </summary>
        protected override void PostDataToPelnero(TransactionRequest transactionRequest, TransactionReceiptResponse transactionReceiptResponse, PatientData patientData)
        {
            postCreditCardTransactionUseCase.Execute(transactionReceiptResponse.ApprovedReceipt, patientData);
        }

        protected override void DisplayTransactionResult(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            // The "as" cast yields null for any entity that is not PatientData, so no results are
            // displayed for other receipt entities.
            var patientData = namedReceiptEntity as PatientData;
            if (patientData != null)
            {
                creditCardTransactionReceiptUseCase.DisplayTransactionResults(response, patientData);
            }
        }

        /// <summary>
        /// The exception itself is ignored, so every exception gets the same text: the bank
        /// processed the refund but posting the adjustments failed.
        /// </summary>
        protected override MessageDetails GetExceptionMessage(Exception e)
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = "The refund transaction was successfully processed with the merchant bank, but an error occurred posting the corresponding adjustment(s).",
                ActionStep =
                    "It is recommended that you print the refund receipt from the Approved window and then manually post an adjustment(s) to the Ledger to offset the refunded transaction."
            };
        }
    }
}
