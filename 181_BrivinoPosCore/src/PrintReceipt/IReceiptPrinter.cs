/*
 * Declares printing receipt HTML to a named printer, with the receipt model passed alongside the
 * HTML.
 */
namespace Brivino.Pos.Core.PrintReceipt
{
    public interface IReceiptPrinter
    {
        void PrintReceipt(string printer, string documentTitle, string html, PrintCreditCardReceiptModel printCreditCardReceiptModel);
    }
}
