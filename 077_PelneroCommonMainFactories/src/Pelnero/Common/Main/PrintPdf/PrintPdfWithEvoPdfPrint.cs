using Brivino.Pos.Core.PrintReceipt;
using EvoPdf.PdfPrint;
using System.Drawing.Printing;
using System.IO;

namespace Pelnero.Common.Main.PrintPdf
{
    /// <summary>
    /// Prints PDF files and bytes through EvoPdf's print component: the Report Manager (174) prints its reports
    /// with the printer settings the user chose, the receipt printer (151, through PdfPrinter.Factory) on a
    /// printer named by its settings.
    /// </summary>
    public class PrintPdfWithEvoPdfPrint : IPrintPdf
    {
        public void PrintPdf(string printer, string documentTitle, byte[] pdf)
        {
            var settings = new PrinterSettings();
            // With no printer named, the default printer prints.
            if (!string.IsNullOrEmpty(printer))
            {
                settings.PrinterName = printer;
            }
            PrintPDF(pdf, documentTitle, settings);
        }

        public static void PrintPDF(byte[] pdf, string documentTitle, PrinterSettings settings)
        {
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            try
            {
                File.WriteAllBytes(fileName, pdf);
                PrintPDF(fileName, documentTitle, settings);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        public static void PrintPDF(string fileName, string documentTitle, PrinterSettings settings)
        {
            var pdfPrint = new PdfPrint
            {
                LicenseKey = "YOUR_EVOPDF_PRINT_LICENSE_KEY",
                DocumentName = documentTitle
            };
            pdfPrint.PrinterSettings.PrinterName = settings.PrinterName;
            pdfPrint.DefaultPageSettings.PaperSize = settings.DefaultPageSettings.PaperSize;
            pdfPrint.DefaultPageSettings.Margins = settings.DefaultPageSettings.Margins;
            pdfPrint.Color = settings.SupportsColor ? PrintColor.Color : PrintColor.Monochrome;
            pdfPrint.DefaultPageSettings.Landscape = settings.DefaultPageSettings.Landscape;

            pdfPrint.Print(fileName);
        }
    }
}
