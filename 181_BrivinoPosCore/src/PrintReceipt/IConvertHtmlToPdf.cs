/*
 * Declares conversion of an HTML string to PDF bytes, for a page size given in inches.
 */
namespace Brivino.Pos.Core.PrintReceipt
{
    public interface IConvertHtmlToPdf
    {
        byte[] ConvertHtmlToPdf(float pageWidthInches, float pageHeightInches, string html);
    }
}
