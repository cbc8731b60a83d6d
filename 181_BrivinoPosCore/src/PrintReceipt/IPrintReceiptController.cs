/*
 * Declares printing a CreditCardReceipt with a chosen PrintReceiptOption and a caller-supplied
 * string-to-string dictionary of receipt entity values.
 */
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.PrintReceipt
{
    public interface IPrintReceiptController
    {
        void Execute(CreditCardReceipt receipt, PrintReceiptOption printReceiptOption, Dictionary<string, string> receiptEntityDictionary);
    }
}
