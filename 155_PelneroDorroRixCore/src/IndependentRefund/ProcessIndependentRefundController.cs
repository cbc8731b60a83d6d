/*
 * Forwards an independent refund request to its use case and returns the use case's
 * TransactionResultType unchanged. It passes the request together with the NamedReceiptEntityData
 * read from that same request.
 */
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.Core.IndependentRefund {
    public class ProcessIndependentRefundController : IProcessIndependentRefundController {

        private readonly IndependentRefundUseCase processIndependentRefundUseCase;

        /// <summary>
        /// Static factory property that is assigned from outside; this class never reads it.
        /// </summary>
        public static Pelnero.DorroRix.Core.Main.IProcessIndependantRefundControllerFactory Factory { get; set; }
        public ProcessIndependentRefundController(IndependentRefundUseCase processIndependentRefundUseCase) {
            this.processIndependentRefundUseCase = processIndependentRefundUseCase;
        }

        public TransactionResultType Execute(TransactionRequest transactionRequest) {
            return processIndependentRefundUseCase.Execute(transactionRequest, transactionRequest.NamedReceiptEntityData);
        }
    }
}
