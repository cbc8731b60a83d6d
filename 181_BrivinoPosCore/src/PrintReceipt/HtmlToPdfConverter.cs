/*
 * Converts HTML to PDF bytes at a given page size through a converter the static Factory makes per
 * call, so Factory must be set first.
 */
using Brivino.Core;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class HtmlToPdfConverter
    {
        public static IFactory<IConvertHtmlToPdf> Factory { get; set; }

        protected HtmlToPdfConverter()
        {
        }

        public static byte[] ConvertHtmlToPdf(float pageWidthInches, float pageHeightInches, string html)
        {
            return Factory.Make().ConvertHtmlToPdf(pageWidthInches, pageHeightInches, html);
        }
    }
}
