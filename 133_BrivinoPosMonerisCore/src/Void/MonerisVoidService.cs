/*
 * Routes a void request by receipt type: receipts of type IndependentRefund are voided through the
 * gateway service, and every other type through the terminal void service.
 */
using Brivino.Pos.Core.Void;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.Void
{
    public class MonerisVoidService : IVoidService
    {
        private readonly IGatewayVoidService gatewayVoidService;
        private readonly ITerminalVoidService terminalVoidService;

        public MonerisVoidService(IGatewayVoidService gatewayVoidService, ITerminalVoidService terminalVoidService)
        {
            this.gatewayVoidService = gatewayVoidService;
            this.terminalVoidService = terminalVoidService;
        }

        public TransactionReceiptResponse Execute(VoidRequest request)
        {
            // Only the exact IndependentRefund type goes to the gateway; an ordinary Refund
            // receipt still takes the terminal path.
            bool isRefund = (request.Receipt.TransactionType == CreditCardTransactionType.IndependentRefund);
            if (isRefund)
            {
                // Run Gateway void
                return gatewayVoidService.Execute(request);
            }
            else
            {
                // Run terminal void
                return terminalVoidService.Execute(request);
            }
        }
    }
}
