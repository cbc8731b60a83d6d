/*
 * Fills in the shared transaction flow for a card purchase. The terminal purchase service runs the
 * transaction, the credit card posting use case posts an approved receipt, and the receipt use
 * case shows the results. The base class decides when each hook runs; this class only maps each
 * hook to one dependency.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.ProcessTransaction;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Purchase
{
    public interface IPurchaseUseCase
    {
        TransactionResultType Execute(TransactionRequest request, NamedReceiptBase namedReceiptEntity);
    }

    /// <summary>
    /// Closes the generic base over TransactionRequest, so every hook receives the request type the
    /// controller passes.
    /// </summary>
    public class PurchaseUseCase : ProcessTransactionUseCase<TransactionRequest>, IPurchaseUseCase
    {
        private readonly IPurchaseService processPurchaseTerminalService;
        private readonly IPostCreditCardTransactionUseCase postCreditCardTransactionUseCase;
        private readonly CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase;

        public PurchaseUseCase
            (CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase,
            IPurchaseService processPurchaseTerminalService, 
            IPostCreditCardTransactionUseCase postCreditCardTransactionUseCase,
            ISignatureService signatureService,
            ISignatureDao signatureDao,
            ILocalDorroRixSettingsService localDorroRixSettingsService,
            IMessagePresenter messagePresenter) : base (localDorroRixSettingsService, signatureService, signatureDao, messagePresenter)
        {
            this.processPurchaseTerminalService = processPurchaseTerminalService;
            this.postCreditCardTransactionUseCase = postCreditCardTransactionUseCase;
            this.creditCardTransactionReceiptUseCase = creditCardTransactionReceiptUseCase;
        }
        /// <summary>
        /// This is the public entry point; the base flow handles signature capture, posting and
        /// display according to the result.
        /// </summary>
        public TransactionResultType Execute(TransactionRequest request, NamedReceiptBase namedReceiptEntity)
        {
            return BaseExecute(request, namedReceiptEntity);
        }

        protected override TransactionReceiptResponse ExecuteTransaction(TransactionRequest transactionRequest)
        {
            return processPurchaseTerminalService.Execute(transactionRequest);
        }

        protected override void PostDataToPelnero(TransactionRequest transactionRequest, TransactionReceiptResponse transactionReceiptResponse, PatientData patientData)
        {
            // Only the approved receipt and the patient data are passed on; the request itself is
            // not used here.
            postCreditCardTransactionUseCase.Execute(transactionReceiptResponse.ApprovedReceipt, patientData);
        }

        protected override void DisplayTransactionResult(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            creditCardTransactionReceiptUseCase.DisplayTransactionResults(response, namedReceiptEntity);
        }

        /// <summary>
        /// The exception is not inspected. Every posting failure gets this message, which tells the
        /// user the payment went through and to record it in the Ledger through Enter Payment.
        /// </summary>
        protected override MessageDetails GetExceptionMessage(System.Exception e)
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message =
                    "The payment transaction was successfully processed, but an error occurred posting the payment.",
                ActionStep =
                    "It is recommended that through the Enter Payment window you post a payment to the Ledger to account for the payment transaction."
            };
        }
    }
}
