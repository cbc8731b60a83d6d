/*
 * Charges a saved card through the purchase use case, passes the response and the request's
 * patient data to the response handler, then returns the result type.
 */
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Main;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ProcessSavedCardPurchase
{
    public class ProcessSavedCardPurchaseController : IProcessSavedCardPurchaseController
    {
        private readonly ProcessSavedCardPurchaseUseCase processSavedCardPurchaseUseCase;
        private readonly TransactionResponseUseCase transactionResponseUseCase;

        public static IProcessSavedCardPurchaseControllerFactory Factory { get; set; }

        public ProcessSavedCardPurchaseController(ProcessSavedCardPurchaseUseCase processSavedCardPurchaseUseCase, TransactionResponseUseCase transactionResponseUseCase)
        {
            this.processSavedCardPurchaseUseCase = processSavedCardPurchaseUseCase;
            this.transactionResponseUseCase = transactionResponseUseCase;
        }

        public TransactionResultType Execute(ProcessTokenRequest request)
        {
            var response = processSavedCardPurchaseUseCase.ProcessToken(request);
            // The handler runs on every result before the result type is returned, including the
            // error responses the purchase use case builds itself.
            transactionResponseUseCase.HandleTransactionResponse(response, request.PatientData);

            return response.ResultType;
        }

    }
}
