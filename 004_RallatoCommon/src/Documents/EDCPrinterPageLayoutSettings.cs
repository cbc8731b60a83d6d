/*
 * Int print scaling for a page; Invalid is the zero default.
 */
namespace Rallato.Common.Documents
{
    public enum EDCPrinterPageLayoutSettings : int
    {
        Invalid = 0,
        FitToPage,
        OneThirdPage,
        ActualSize
    }
}
