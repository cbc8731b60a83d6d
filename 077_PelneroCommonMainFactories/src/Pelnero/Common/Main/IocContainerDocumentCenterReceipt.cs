using Brivino.Core;
using Brivino.Pos.Core.PrintReceipt;
using Pelnero.Common.Main.Factories;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// The container of 278's batch insurance payment window: while it is open, card receipts go to the
    /// carrier's Document Center documents (DocumentCenterReceiptControllerFactory) instead of the printer;
    /// Cleanup gives the receipt factory back.
    /// </summary>
    public class IocContainerDocumentCenterReceipt
    {
        private IFactory<IPrintReceiptController> previousFactory;

        public void Initialize()
        {
            IocContainer.Initialize();
            previousFactory = PrintReceiptController.Factory;
            PrintReceiptController.Factory = new DocumentCenterReceiptControllerFactory();
        }

        public void Cleanup()
        {
            PrintReceiptController.Factory = previousFactory;
        }
    }
}
