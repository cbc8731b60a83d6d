/*
 * Drives the exam comparison report through a staged pipeline. It checks the incoming object,
 * passes it through gathering, and builds the XML with a formatter. It then shows the result
 * either in a preview dialog or in a print dialog without preview. Each Get method returns what an
 * earlier stage stored, so the caller must run VerifyExeData, GatherReportData and FormatData in
 * that order. SendReportToDestination then takes the formatter as its data and the verified print
 * data as its destination. Most errors are written to the console and show up as a Default status
 * rather than being thrown.
 */
using System;
using System.Windows.Forms;

using Rallato.Common.Reports.Perio;
using Rallato.Perio.Common;
using Rallato.POAssist;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;

namespace RptExamComparison
{
    /// <summary>
    /// Holds no state beyond the three fields that the pipeline stages fill in turn.
    /// </summary>
    public class ExamComparison : Rallato.ReportBase.IBaseReport
    {
        #region Private Member Properties 

        /// <summary>
        /// Created only by FormatData. It is null until then, so GetDataDestinationObject throws a
        /// NullReferenceException if it is called earlier.
        /// </summary>
        private ExamComparisonFormatter m_dataFormatter = null;

        #endregion

        #region Public Member Properties 

        /// <summary>
        /// Set only when VerifyExeData accepts its input, and returned unchanged by
        /// GetDataForGathering.
        /// </summary>
        public IPrintExamComparisonData m_examComparisonDataData = null;

        /// <summary>
        /// Set by GatherReportData and passed on by GetDataForFormatting.
        /// </summary>
        public IPrintExamComparisonData m_gatheredData = null;

        #endregion

        #region Member Functions

        public ExamComparison()
        {
 
        }

        public bool VerifyExeData(object exeData)
        {
            bool bRetVal = false;

            try
            {
                // The check looks up the interface by name on the runtime type. A null exeData
                // throws here, and the catch leaves the result false.
                if (exeData.GetType().GetInterface(@"IPrintExamComparisonData") == null)
                {
                    Console.WriteLine(@"Invalid data for Pero Exam Comparison report");
                    bRetVal = false;
                }
                else
                {
                    bRetVal = true;
                    m_examComparisonDataData = (IPrintExamComparisonData)exeData;
                }              
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return bRetVal;
        }

        public object GetDataForTheDialog()
        {
            return null;
        }

        /// <summary>
        /// No dialog is shown. Returning OK, with no dialog data, lets the pipeline go on without
        /// user input.
        /// </summary>
        public DialogResult RunDialog(object data)
        {
            return DialogResult.OK;
        }

        public object GetDataForGathering()
        {
            return m_examComparisonDataData;
        }

        /// <summary>
        /// The cast below is outside any try block, so data that does not implement the interface
        /// throws out of this method. The temp folder is prepared first because FormatData saves
        /// chart images there.
        /// </summary>
        public EReportStatus GatherReportData(object data)
        {
            EReportStatus returnStatus = EReportStatus.DataGathered;

            // Prepares tmp folder used to store image files from the report
            Utilities.PrepareTempFolder();

            m_gatheredData = (IPrintExamComparisonData)data;

            return returnStatus;
        }

        public object GetDataForFormatting()
        {
            return m_gatheredData;
        }

        public EReportStatus FormatData(object data)
        {
            // The status stays Default when the cast or the formatter constructor throws.
            EReportStatus returnStatus = EReportStatus.Default;

            try
            {
                m_dataFormatter = new ExamComparisonFormatter((IPrintExamComparisonData)data);
                m_dataFormatter.CreateXMLDocument();

                returnStatus = EReportStatus.DataFormated;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return returnStatus;
        }

        public object GetFormattedData()
        {
            return m_dataFormatter;
        }

        public EReportStatus SetupDataDestinationObject(object data)
        {
            EReportStatus returnStatus = EReportStatus.DestinationObjectCreated;

            ExamComparisonFormatter dataFormatter = (ExamComparisonFormatter)data;

            return returnStatus;
        }

        /// <summary>
        /// Returns the print data the formatter was built with. SendReportToDestination reads its
        /// PreviewReport flag.
        /// </summary>
        public object GetDataDestinationObject()
        {
            return m_dataFormatter.GetExamComparison();
        }

        /// <summary>
        /// data must be the formatter and destinationObject the print data. If they are swapped,
        /// the cast throws, the exception is caught, and the method returns Default.
        /// </summary>
        public EReportStatus SendReportToDestination(object data, object destinationObject)
        {
            EReportStatus returnReportStatus = EReportStatus.Default;

            try
            {
                IPrintExamComparisonData examComparisionData =
                    (IPrintExamComparisonData)destinationObject;

                // Gets print data in XML format
                ExamComparisonFormatter tmpPtr = (ExamComparisonFormatter)data;
                string sXMLData = tmpPtr.GetXMLString();

                // Creates PerioHtmlReportsViewer
                #region PerioHtmlReportsViewer
                HtmlReportsViewer.ReportProcessors.IHtmlReportProcessor htmlReportProcessor = new
                        HtmlReportsViewer.ReportProcessors.PerioHtmlReportsProcessor();
                // One view control serves both branches and is disposed once, after whichever
                // dialog has closed.
                HtmlReportsViewer.HtmlReportViewControl htmlReportViewControl =
                        new HtmlReportsViewer.HtmlReportViewControl(htmlReportProcessor, true);
                #endregion PerioHtmlReportsViewer

                #region Preview and Print

                // Preview the Report
                if (examComparisionData.PreviewReport)
                {
                    RallatoPrint.PrintPreviewDlg previewDlg = new RallatoPrint.PrintPreviewDlg();
                    previewDlg.AddDocument(htmlReportViewControl);

                    // The XML is loaded and processed after the control is added and before
                    // ShowDialog, so the preview has content when it opens.
                    htmlReportViewControl.AddReportData(sXMLData);
                    htmlReportViewControl.ProcessReport();

                    previewDlg.ShowDialog();
                    previewDlg.Dispose();
                }
                else 
                {
                    // Without preview, the control and the XML string go to the print dialog
                    // together instead of being loaded here.
                    RallatoPrint.PrintWithoutPreview prt = new RallatoPrint.PrintWithoutPreview(htmlReportViewControl,sXMLData);
                    prt.ShowDialog();
                    prt.Dispose();
                }

                htmlReportViewControl.Dispose();

                #endregion
                

                // Set flag
                if (examComparisionData.PreviewReport)
                {
                    returnReportStatus = EReportStatus.ReportPreviewed;
                }
                else
                {
                    returnReportStatus = EReportStatus.ReportPrinted;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return returnReportStatus;
        }

        #endregion
    }
}
