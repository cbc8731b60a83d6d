/*
 * Prints a receipt by turning its HTML into a PDF sized to the target printer's printable area and
 * then sending that PDF to the printer. A wait cursor is shown the whole time and restored in a
 * finally block, even on failure. Each stage logs its exception and rethrows it unchanged, so
 * callers still receive the original error.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Brivino.Logging;
using Brivino.Pos.Core.PrintReceipt;

namespace Brivino.Pos.Gui.WinForms
{
    public class ReceiptPrinter:IReceiptPrinter
    {
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(ReceiptPrinter));

        public void PrintReceipt(string printer, string documentTitle, string html, PrintCreditCardReceiptModel printCreditCardReceiptModel)
        {
            Cursor previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Conversion runs first because PrintPdf needs its bytes; if it throws, nothing is
                // sent to the printer.
                byte[] pdf = ConvertHtmlToPdf(printer, html);
                PrintPdf(printer, documentTitle, pdf);
            }
            finally
            {
                Cursor.Current = previous;
            }
        }

        private byte[] ConvertHtmlToPdf(string printer, string html) {
            try {
                return TryConvertHtmlToPdf(printer, html);
            }
            catch (Exception e) {
                log.Error(string.Format("Unable to convert receipt from html to pdf, conversion failed with exception [{0}]", e));
                throw;
            }
        }

        private byte[] TryConvertHtmlToPdf(string printer, string html)
        {
            PrinterSettings printerSettings = GetPrinterSettings(printer);
            // PrintableArea is given in hundredths of an inch, so a width of 300 is passed on as
            // 3.0 inches.
            return HtmlToPdfConverter.ConvertHtmlToPdf(HundrethsOfInchesToInches(printerSettings.DefaultPageSettings.PrintableArea.Width), HundrethsOfInchesToInches(printerSettings.DefaultPageSettings.PrintableArea.Height), html);
        }
        
        private float HundrethsOfInchesToInches(float hundrethOfInches)
        {
            return hundrethOfInches * 1.00F/100;
        }

        private static PrinterSettings GetPrinterSettings(string printer) {
            PrinterSettings printerSettings = new PrinterSettings();
            // With a null or empty name, the settings keep the system default printer.
            if (!string.IsNullOrEmpty(printer))
            {
                printerSettings.PrinterName = printer;
            }
            return printerSettings;
        }

        private void PrintPdf(string printer, string documentTitle, byte[] pdf) {
            try {
                PdfPrinter.PrintPdf(printer, documentTitle, pdf);
            }
            catch (Exception e) {
                log.Error(string.Format("Unable to print receipt, printing failed with exception [{0}]", e));
                throw;
            }
        }
                
    }
}
