/*
 * Print job for document signature images: printer, copies, collation, print dialog, starting
 * page, page layout, footers, and the list of images to print.
 */
using System.Collections.Generic;
using Rallato.Common.Documents;

namespace Rallato.Common.Reports
{
    /// <summary>
    /// Multitypeded data for document signature images
    /// </summary>
    public interface IDocSigImageList
    {
        string DefaultPrinterName { get; set; }
        int NumberOfCopies { get; set; }
        bool Collate { get; set; }
        bool ShowPrintDialog { get; set; }
        int PageNumberStart { get; set; }
        EDCPrinterPageLayoutSettings PageLayoutSetting { get; }
        bool IncludeFooters { get; }

        List<ISigImage> ISigImageList
        {
            get;
        }
    }
}
