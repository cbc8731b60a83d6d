/*
 * Prints a list of document attachments after checking print rights, in two passes. The first pass
 * handles image documents. It shows one print dialog, exports each image document to a temporary
 * folder and keeps only the exported pages inside the chosen page range. It sends those pages to
 * the report generator, followed by a signature page for each signed attachment. The second pass
 * prints every other format through its report or the signed consent report, plus a signature
 * report when signed. GetTotalNumberPages supplies the page total that seeds the dialog's range,
 * using the same one-third layout rule as the page counter.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Attachments;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Imaging.Builder.Reports;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Progress.Attachments;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist.Progress.TxGroup;
using Rallato.ReportEngine;
using Rallato.RptArchitect.SignedConsent;
using Rallato.Shared.Debug;
using Rallato.Shared.Legacy;
using PORep;

namespace Rallato.Document.CommonUtils.Export
{
    public class Printer
    {        
        /// <summary>
        /// Without DocCenterPrint rights it returns before any dialog shows or anything prints.
        /// </summary>
        public static void PrintSelectedDocuments(DocumentFilter filter, List<DCDocumentAttachment> attachments)
        {
            //First Make sure we have Document Print Permissions
            if (Password.CheckRights(Rallato.Common.Security.EPermission.DocCenterPrint) == false)
            {
                return;
            }

            ReportGenerator reportGenerator = new ReportGenerator();
            EDocumentFormat currentPrintFormat = EDocumentFormat.Undefined;
            List<string> imageFiles = new List<string>();
            string currentDateText = string.Empty;
            string currentAttachmentType = string.Empty;
            string currentAttachmentName = string.Empty;
            // The total covers only image attachments, since only those are numbered against the
            // dialog's page range.
            int numberPrintPages = GetTotalNumberPages(attachments);
            // Running page number across all image attachments and their signature pages, compared
            // with startingWinPage and endingWinPage, which the dialog overwrites before first
            // use.
            int startingPortClick = 0;
            int startingWinPage = 1;
            int endingWinPage = 10000;

            EDCPrinterPageLayoutSettings pageLayoutForPrint = DCSettingsManager.Printer.PageLayoutSettings;
            PrintDialog printDialog = null;
            bool cancelAllPrinting = false;
            foreach (DCDocumentAttachment attach in attachments)
            {
                if (attach.Document.DocumentFormat == EDocumentFormat.Image &&
                    cancelAllPrinting == false)
                {
                    // Created and shown only once, at the first image attachment; its printer,
                    // collation and copy settings are reused for every later image and signature
                    // report.
                    if(printDialog == null)
                    {
                        printDialog = new PrintDialog();
                        PrintDocument docToPrint = new PrintDocument();
                        if (DCSettingsManager.Printer.DefaultPrinterName.Length > 0)
                        {
                            docToPrint.PrinterSettings.PrinterName = DCSettingsManager.Printer.DefaultPrinterName;
                        }

                        // The range is seeded as 1 to the computed total, so those values bound
                        // printing unless the user narrows them.
                        docToPrint.PrinterSettings.FromPage = 1;
                        docToPrint.PrinterSettings.ToPage = numberPrintPages;
                        printDialog.Document = docToPrint;
                        printDialog.AllowPrintToFile = false;
                        printDialog.AllowSelection = false;
                        printDialog.AllowSomePages = true;
                        // Cancel stops all remaining image printing, but the second loop still
                        // prints the non-image attachments.
                        if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        {
                            cancelAllPrinting = true;
                        }
                        
                        //Get Number of Pages to Print
                        startingWinPage = docToPrint.PrinterSettings.FromPage;
                        endingWinPage = docToPrint.PrinterSettings.ToPage;                        
                    }

                    if (cancelAllPrinting == false)
                    {
                        // Reset for each attachment, so every image document starts on a fresh
                        // page even in the one-third layout.
                        int previousPageNumber = 1;
                        imageFiles.Clear();

                        //Get Export Settings
                        currentPrintFormat = attach.Document.DocumentFormat;

                        currentDateText = attach.Document.ReferenceDate.ToShortDateString();
                        // The type label comes from the filter, not the attachment, so every
                        // attachment in one call gets the same label.
                        currentAttachmentType = ThirdPartyPrintData.GetAttachmentEntityTypeName(filter.FilterType);
                        currentAttachmentName = attach.Entity.Name_AttachmentNode;

                        using (ExportTempDirectory exportTempDir = new ExportTempDirectory())
                        {
                            Exporter e = new Exporter(attach.Document);
                            e.ExportDirectory = exportTempDir.Info.FullName;
                            e.IsFolderSelectionAllowed = false;
                            e.OverwriteFileAction = Rallato.Common.Documents.OverwriteFileAction.Overwrite;
                            e.Export();
                            // Files are taken by last write time, which decides which exported
                            // image lands on which counted page.
                            foreach (System.IO.FileInfo fi in exportTempDir.Info.GetFiles().OrderBy(f => f.LastWriteTime))
                            {
                                // In the one-third layout three images share a page:
                                // previousPageNumber cycles 1, 2, 3 and the counter advances only
                                // on 1. With four images it advances for the first and fourth,
                                // giving two pages, which matches 1 + (4 - 1) / 3 = 2 in
                                // GetTotalNumberPages.
                                if (pageLayoutForPrint == EDCPrinterPageLayoutSettings.OneThirdPage)
                                {
                                    if (previousPageNumber == 1)
                                    {
                                        startingPortClick++;
                                    }
                                    if (previousPageNumber == 3)
                                    {
                                        previousPageNumber = 0;
                                    }
                                    previousPageNumber++;
                                }
                                else
                                {
                                    startingPortClick++;
                                }
                                // Only pages inside the user's range are kept, so an image
                                // document may print in part.
                                if (startingPortClick >= startingWinPage && startingPortClick <= endingWinPage)
                                {
                                    imageFiles.Add(fi.FullName);
                                }                            
                            }
                            
                            // imageFiles holds only this attachment's in-range pages, because it
                            // is cleared before each export.
                            ThirdPartyImagePrint fileprint = new ThirdPartyImagePrint(currentPrintFormat, imageFiles, currentDateText, currentAttachmentType, currentAttachmentName);

                            fileprint.Collate = printDialog.PrinterSettings.Collate;                            
                            fileprint.NumberOfCopies = printDialog.PrinterSettings.Copies;
                            fileprint.DefaultPrinterName = printDialog.PrinterSettings.PrinterName;
                            reportGenerator.RunReport("ThirdPartyPrint", "", fileprint);

                            // A signed image document uses one more page number for its signature
                            // page, which prints only if that number is also in range.
                            if (attach.IsSigned)
                            {
                                startingPortClick++;
                                if (startingPortClick >= startingWinPage && startingPortClick <= endingWinPage)
                                {
                                    // PageNumberStart continues after the printed image pages:
                                    // four images give 2 + (4 - 1) / 3 = 3 in the one-third layout
                                    // and 2 + 3 = 5 otherwise.
                                    int startingSigPage = 2;
                                    if (DCSettingsManager.Printer.PageLayoutSettings == EDCPrinterPageLayoutSettings.OneThirdPage)
                                    {
                                        startingSigPage = startingSigPage + ((imageFiles.Count - 1) / 3);
                                    }
                                    else
                                    {
                                        startingSigPage = startingSigPage + (imageFiles.Count - 1);
                                    }
                                    
                                    SigImageReportData signab = new SigImageReportData();
                                    signab.FillSignatureData(filter, attach, attach.Entity.Name_AttachmentNode);
                                    signab.Collate = printDialog.PrinterSettings.Collate;                                    
                                    signab.NumberOfCopies = printDialog.PrinterSettings.Copies;
                                    signab.DefaultPrinterName = printDialog.PrinterSettings.PrinterName;
                                    signab.ShowPrintDialog = false;
                                    signab.PageNumberStart = startingSigPage;
                                    reportGenerator.RunReport("SignatureImage", "", signab);                                    
                                }                                
                            }
                        }
                    }
                }
            }

            // Non-image attachments print after all image ones, outside the page range and without
            // the dialog's printer, collation or copy settings.
            foreach (DCDocumentAttachment attach in attachments)
            {
                if (attach.Document.DocumentFormat != EDocumentFormat.Image)
                {
                    ThirdPartyPrintData thirdReportData = new ThirdPartyPrintData(filter, attach, attach.Entity.Name_AttachmentNode);
                    switch (attach.Document.DocumentFormat)
                    {
                        case EDocumentFormat.HTML:
                            reportGenerator.RunReport("ThirdPartyPrint", "", thirdReportData);                            
                            break;
                        case EDocumentFormat.XML:                            
                        case EDocumentFormat.Word:                    
                        case EDocumentFormat.Excel:
                            reportGenerator.RunReport("ThirdPartyPrint", "", thirdReportData); 
                            break;
                        case EDocumentFormat.PDF:                            
                            reportGenerator.RunReport("ThirdPartyPrint", "", thirdReportData);
                            break;
                        case EDocumentFormat.RTF:
                        case EDocumentFormat.Text:
                            reportGenerator.RunReport("ThirdPartyPrint", "", thirdReportData);
                            break;
                        case EDocumentFormat.PowerPoint:                        
                            reportGenerator.RunReport("ThirdPartyPrint", "", thirdReportData);
                            break;
                        // Electronic consents skip the generic report: the first page's data is
                        // read as an ElectronicTxConsent and printed to the configured default
                        // printer.
                        case EDocumentFormat.EConsent:                            
                            string printerName = DCSettingsManager.Printer.DefaultPrinterName;
                            SignedConsentReport.PrintReport(attach.Document.DocumentPages[0].PageData as ElectronicTxConsent, printerName);
                            break;
                        case EDocumentFormat.Image:
                            //Handled Above.
                            break;
                    }

                    // For any signed format except EConsent, including one the switch printed
                    // nothing for, a separate signature report follows.
                    if (attach.IsSigned && attach.Document.DocumentFormat != EDocumentFormat.EConsent)
                    {                        
                        SigImageReportData signab = new SigImageReportData();
                        signab.FillSignatureData(filter, attach, attach.Entity.Name_AttachmentNode);
                        reportGenerator.RunReport("SignatureImage", "", signab); 
                    }
                }
            }
        }

        /// <summary>
        /// Counts pages only for image attachments. The one-third layout uses 1 + (pages - 1) / 3,
        /// so seven pages give 1 + 2 = 3, the full layout uses the page count, and each signed
        /// attachment adds one signature page.
        /// </summary>
        private static int GetTotalNumberPages(List<DCDocumentAttachment> attachments)
        {
            int totalPageCount = 0;
            EDCPrinterPageLayoutSettings layoutSetting = DCSettingsManager.Printer.PageLayoutSettings;
            foreach (DCDocumentAttachment attach in attachments)
            {
                if (attach.Document.DocumentFormat == EDocumentFormat.Image)
                {
                    if (layoutSetting == EDCPrinterPageLayoutSettings.OneThirdPage)
                    {
                        totalPageCount = totalPageCount + 1 + ((attach.Document.DocumentPages.Count - 1) / 3);
                    }
                    else
                    {
                        totalPageCount = totalPageCount + attach.Document.DocumentPages.Count;
                    }
                    
                    if (attach.IsSigned)
                    {
                        totalPageCount++;
                    }
                }
            }

            return totalPageCount;
        }
    }
}
