/*
 * Make returns a new ConvertHtmlToPdfWithEvoPdf on each call, so IConvertHtmlToPdf is served by
 * EvoPdf.
 */
using Brivino.Core;
using Brivino.Pos.Core.PrintReceipt;

namespace Pelnero.Common.Main.HtmlToPdf
{
    public class HtmlToPdfConverterFactory : IFactory<IConvertHtmlToPdf>
    {
        public IConvertHtmlToPdf Make()
        {
            return new ConvertHtmlToPdfWithEvoPdf();
        }
    }
}
