/*
 * Forwards a refund request to the injected use case and uses the request's own
 * NamedReceiptEntityData as the receipt entity. The static Factory is a settable hook that this
 * class never assigns itself.
 */
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.IndependentRefund
{
    public class ProcessIndependentRefundController : IProcessIndependentRefundController
    {
        readonly IIndependentRefundUseCase processIndependentRefundUseCase;
        
        public static IFactory<IProcessIndependentRefundController> Factory { get; set; }

        public ProcessIndependentRefundController(IIndependentRefundUseCase processIndependentRefundUseCase)
        {
            this.processIndependentRefundUseCase = processIndependentRefundUseCase;
        }

        public TransactionResultType Execute(TransactionRequest transactionRequest)
        {
            // Returns whatever result type the use case reports, without changing it.
            return processIndependentRefundUseCase.Execute(transactionRequest, transactionRequest.NamedReceiptEntityData);
        }
    }
}
