using Brivino.Core;
using Brivino.Pos.Core.PrintReceipt;

namespace Pelnero.Common.Main.PrintPdf
{
    /// <summary>
    /// Each Make returns a new EvoPdf-based printer that holds no state (IocContainer sets it as PdfPrinter.Factory).
    /// </summary>
    public class PrintPdfFactory : IFactory<IPrintPdf>
    {
        public IPrintPdf Make()
        {
            return new PrintPdfWithEvoPdfPrint();
        }
    }
}
