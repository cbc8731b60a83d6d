/*
 * Renders receipts with the base HTML builder and sends each copy to the injected IReceiptPrinter
 * as its own job, titled by copy type. The two public methods only pick the copy.
 * BuildAndPrintReceipt turns any exception from template loading, substitution or printing into
 * PrintResult.Error, so callers get a result instead of an exception.
 */
using System;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PrintReceiptPresenter : PrintReceiptBasePresenter, IPrintReceiptPresenter
    {
        private readonly IReceiptPrinter printer;        

        public PrintReceiptPresenter(IReceiptPrinter printer, IReceiptTemplateDao receiptTemplateDao) : base(receiptTemplateDao)
        {
            this.printer = printer;
        }
        public PrintResult PrintCustomerReceipt(PrintCreditCardReceiptModel printCreditCardReceipt, string selectedPrinter)
        {
            return BuildAndPrintReceipt(printCreditCardReceipt, selectedPrinter, ReceiptType.Cardholder);
        }
        public PrintResult PrintMerchantReceipt(PrintCreditCardReceiptModel printCreditCardReceipt, string selectedPrinter)
        {
            return BuildAndPrintReceipt(printCreditCardReceipt, selectedPrinter, ReceiptType.Merchant);
        }
        /// <summary>
        /// The catch-all records nothing itself; failures inside BuildHtml have already been logged
        /// before being rethrown.
        /// </summary>
        private PrintResult BuildAndPrintReceipt(PrintCreditCardReceiptModel printCreditCardReceipt, string selectedPrinter, ReceiptType receiptType)
        {
            try
            {
                var html = BuildHtml(printCreditCardReceipt, receiptType);
                var documentTitle = GetDocumentTitle(receiptType);
                printer.PrintReceipt(selectedPrinter, documentTitle, html, printCreditCardReceipt);
                return PrintResult.Success;
            }
            catch
            {
                return PrintResult.Error;
            }
        }

        /// <summary>
        /// The default arm is reached only if a value outside the two enum members is passed.
        /// </summary>
        private string GetDocumentTitle(ReceiptType receiptType)
        {
            switch (receiptType)
            {
                case ReceiptType.Merchant:
                    return "Merchant Receipt";
                case ReceiptType.Cardholder:
                    return "Cardholder Receipt";
                default:
                    throw new ArgumentOutOfRangeException(nameof(receiptType), receiptType, null);
            }
        }
    }
}
