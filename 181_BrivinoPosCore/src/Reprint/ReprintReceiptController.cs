/*
 * Forwards a reprint request for the receipt with this id straight to the reprint use case, with
 * no permission check and no result.
 */
using Brivino.Core;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Reprint {
    public class ReprintReceiptController : IReprintReceiptController {
        private readonly ReprintReceiptUseCase rePrintUseCase;

        public static IFactory<IReprintReceiptController> Factory { get; set; }

        public ReprintReceiptController(ReprintReceiptUseCase rePrintUseCase) {
            this.rePrintUseCase = rePrintUseCase;
        }

        public void Execute(IDataId dataId) {
            rePrintUseCase.Execute(dataId);
        }
    }
}
