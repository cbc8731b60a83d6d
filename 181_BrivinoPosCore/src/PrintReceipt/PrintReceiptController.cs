/*
 * Passes a receipt, print option and entity dictionary straight to PrintReceiptUseCase. The static
 * Factory is a settable hook that this class never assigns.
 */
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PrintReceiptController : IPrintReceiptController
    {
        private readonly PrintReceiptUseCase printReceiptUseCase;

        public static IFactory<IPrintReceiptController> Factory { get; set; }

        public PrintReceiptController(PrintReceiptUseCase printReceiptUseCase)
        {
            this.printReceiptUseCase = printReceiptUseCase;
        }
        
        public void Execute(CreditCardReceipt receipt, PrintReceiptOption printReceiptOption, Dictionary<string, string> receiptEntityDictionary)
        {
            printReceiptUseCase.PrintReceipt(receipt, printReceiptOption, receiptEntityDictionary);
        }
    }
}
