/*
 * Sends PDF bytes to a named printer through a printer object the static Factory makes per call,
 * so Factory must be set first.
 */
using Brivino.Core;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PdfPrinter
    {
        public static IFactory<IPrintPdf> Factory { get; set; }

        protected PdfPrinter()
        {
        }

        public static void PrintPdf(string printer, string documentTitle, byte[] pdf)
        {
            Factory.Make().PrintPdf(printer, documentTitle, pdf);
        }
    }
}
