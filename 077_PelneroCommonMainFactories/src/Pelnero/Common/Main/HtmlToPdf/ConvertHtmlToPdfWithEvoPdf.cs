/*
 * Turns HTML into PDF through EvoPdf's HtmlToPdfConverter. The instance method renders an HTML
 * string onto a page of a given size and returns the PDF bytes. The two static methods render a
 * file or a string onto a Letter page, write the PDF to a file and report success as a bool. All
 * three start from a converter made by CreateConverterInstance.
 */
using EvoPdf;
using Brivino.Pos.Core.PrintReceipt;
using System;
using HtmlToPdfConverter = EvoPdf.HtmlToPdfConverter;

namespace Pelnero.Common.Main.HtmlToPdf
{
    public class ConvertHtmlToPdfWithEvoPdf : IConvertHtmlToPdf
    {
        public byte[] ConvertHtmlToPdf(float pageWidthInches, float pageHeightInches, string html)
        {
            // The viewer width is fixed at 380 for every call, whatever page size is asked for.
            var width = 380;
            // Both page dimensions are converted from inches to points (72 points per inch)
            // before being passed on.
            var size = new PdfPageSize(pageWidthInches * 72f, pageHeightInches * 72f);
            // Example: a page of 3 by 11 inches becomes 216 by 792 points.
            var converter = CreateConverterInstance(width, size);

            // There is no try block here, so conversion errors reach the caller, unlike in the
            // static methods; an empty base URL is passed.
            return converter.ConvertHtml(html, string.Empty);
        }

        public static bool ConvertHtmlToPdf(string htmlFileName, string pdfFileName, bool isLandscape, int htmlViewerWidth)
        {
            var converter = CreateConverterInstance(htmlViewerWidth, PdfPageSize.Letter);

            // Setting the orientation is inside the try, so a failure there also returns false;
            // errors are written to the console and not rethrown.
            try
            {
                converter.PdfDocumentOptions.PdfPageOrientation = isLandscape ? PdfPageOrientation.Landscape : PdfPageOrientation.Portrait;
                converter.ConvertHtmlFileToFile(htmlFileName, pdfFileName);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E]Unable to convert HTML to PDF. : " + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Unlike the file overload, this one sets its options before the try, so an exception
        /// there escapes. Content is fitted to the page width but not its height, with right and
        /// bottom margins of 25, while the top margin keeps the helper's 0.
        /// </summary>
        public static bool ConvertHtmlToPdf2(string html, string fileName, bool isLandscape, int htmlViewerWidth)
        {
            var converter = CreateConverterInstance(htmlViewerWidth, PdfPageSize.Letter);
            converter.PdfDocumentOptions.PdfPageOrientation = isLandscape ? PdfPageOrientation.Landscape : PdfPageOrientation.Portrait;
            converter.PdfDocumentOptions.FitHeight = false;
            converter.PdfDocumentOptions.FitWidth = true;
            converter.PdfDocumentOptions.LeftMargin = 0;
            converter.PdfDocumentOptions.RightMargin = 25;
            converter.PdfDocumentOptions.BottomMargin = 25;

            try
            {
                converter.ConvertHtmlToFile(html, null, fileName);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E]Unable to convert HTML to PDF. : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Each call creates a new converter with zero margins and the given page size; callers may
        /// change these options afterwards.
        /// </summary>
        private static HtmlToPdfConverter CreateConverterInstance(int htmlViewerWidth, PdfPageSize pagesize)
        {
            var converter = new HtmlToPdfConverter
            {
                LicenseKey = @"YOUR_EVOPDF_LICENSE_KEY",
                HtmlViewerWidth = htmlViewerWidth,
                PdfDocumentOptions =
                {
                    LeftMargin = 0,
                    TopMargin = 0,
                    RightMargin = 0,
                    BottomMargin = 0,
                    PdfPageSize = pagesize,
                },
                ConversionDelay = 0,
            };

            return converter;
        }
    }
}
