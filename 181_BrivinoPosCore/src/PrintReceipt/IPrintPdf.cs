/*
 * Declares sending raw PDF bytes to a named printer under a document title.
 */
using System;

namespace Brivino.Pos.Core.PrintReceipt
{
    public interface IPrintPdf
    {
        void PrintPdf(string printer, string documentTitle, Byte[] pdf);
    }
}
