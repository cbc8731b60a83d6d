/*
 * Declares two printing calls with identical signatures, one for the customer copy and one for the
 * merchant copy, each returning a PrintResult.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public interface IPrintReceiptPresenter
    {
        PrintResult PrintCustomerReceipt(PrintCreditCardReceiptModel printCreditCardReceipt, string selectedPrinter);
        PrintResult PrintMerchantReceipt(PrintCreditCardReceiptModel printCreditCardReceipt, string selectedPrinter);
    }
}
