/*
 * Declares showing a reprint dialog, given the receipt print model, the list of print options and
 * a default PrintReceiptOption.
 */
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.Reprint
{
    public interface IReprintReceiptPresenter
    {
        void DisplayReprintDialog(PrintCreditCardReceiptModel printCreditCardReceiptModel, List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintOption);
    }
}
