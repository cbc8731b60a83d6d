/*
 * Runs the document-center tree report as a chain of steps. VerifyExeData checks the print
 * permission and stores the report data. RunDialog shows a print dialog preset to a stored default
 * printer. Gathering wraps the tree nodes, formatting builds a dataset from them, and the last
 * step prints it. Each step keeps its result in a field, and a matching Get method hands that
 * field to the next step, so the caller must run the steps in order. Most steps write exceptions
 * to the console and return an Error status instead of throwing.
 */
using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.ReportBase;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;


namespace RptDocCenterTree
{
    public class DocCenterTree : Rallato.ReportBase.IBaseReport
    {
        /// <summary>
        /// Set only when VerifyExeData succeeds, and handed to the gathering step by
        /// GetDataForGathering.
        /// </summary>
        private IDocCenterTreeReport m_docCenterTreeReport;
        private IGatheredData m_gatheredData;
        private DocCenterTreeDataFormatter m_docCenterTreeDataFormatter;
        private DocCenterTreeDestination m_docCenterTreeDestination;
        /// <summary>
        /// Created by GetDataForTheDialog or RunDialog. SendReportToDestination reads the printer,
        /// copies and page range from it, so it must exist by then; if it is still null, that step
        /// ends in Error.
        /// </summary>
        private PrintDialog m_printDialog;

        public DocCenterTree()
        {
            m_gatheredData = null;
            m_docCenterTreeDestination = null;
            m_docCenterTreeDataFormatter = null;
        }

        # region IBaseReport Members

        /// <summary>
        /// Returns true only when the user holds the DocCenterPrint right and exeData implements
        /// IDocCenterTreeReport. Without the right it returns false and writes nothing. A null
        /// exeData throws inside the try, so the result is also false.
        /// </summary>
        public bool VerifyExeData(object exeData)
        {
            bool agoodtogo = false;
            
            try
            {
 
                //Security Check
                if (Password.CheckRights(EPermission.DocCenterPrint))
                {

                    // Confirm that we received the proper type of data
                    if (exeData.GetType().GetInterface("IDocCenterTreeReport") == null)
                    {
                        Console.WriteLine("Invalid data for Document Center reportt");
                    }
                    else
                    {
                        agoodtogo = true;
                        m_docCenterTreeReport = (IDocCenterTreeReport)exeData;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return agoodtogo;

        } // end of VerifyExeData

        public object GetDataForTheDialog()
        {
            m_printDialog = new PrintDialog();
            return m_printDialog;
        } //end of GetDataForTheDialog

        /// <summary>
        /// Creates the dialog here if GetDataForTheDialog was not called first. It enables page
        /// ranges and turns off selection and print-to-file before showing the dialog.
        /// </summary>
        public DialogResult RunDialog(object data)
        {
            if (m_printDialog == null)
            {
                m_printDialog = new PrintDialog();
            }

            m_printDialog.UseEXDialog = true;
            m_printDialog.AllowSomePages = true;
            m_printDialog.AllowSelection = false;
            m_printDialog.AllowPrintToFile = false;
            String defaultPrinter;
            // Read from the app settings under "DocCenter"/"DefaultPrinter", with an empty string
            // when the setting is absent.
            defaultPrinter = RegFuncs.GetAppSettingsString("DocCenter", "DefaultPrinter", "");
            m_printDialog.PrinterSettings.PrinterName = defaultPrinter;
            
            return m_printDialog.ShowDialog();

        } // end of RunDialog 

        public object GetDataForGathering()
        {
            return m_docCenterTreeReport;
        } // end of GetDataForGathering

        /// <summary>
        /// Has no try block, so a failed cast or a failure while preparing the temp folder reaches
        /// the caller. When nothing throws, it returns DataGathered.
        /// </summary>
        public EReportStatus GatherReportData(object data)
        {


            EReportStatus reportStatus = EReportStatus.DataGathered;

            Utilities.PrepareTempFolder();
            

            IDocCenterTreeReport docCenterTreeReport = (IDocCenterTreeReport)data;

            // Casting through object allows this cast whatever type TreeNodes is declared as. At
            // run time it throws unless the value really is a TreeNodesCollection.
            DocCenterTreeGathering docCenterTreeGathering = new DocCenterTreeGathering((TreeNodesCollection)(object)docCenterTreeReport.TreeNodes, 
                "", false, 1, 0, 0);

            m_gatheredData = docCenterTreeGathering;

            return reportStatus;
         
        } // end of GatherReportData

        public object GetDataForFormatting()
        {
            return m_gatheredData;
        } // end of GetDataForFormatting

        /// <summary>
        /// Makes a new formatter on every call, so results from an earlier run are never reused.
        /// The status stays Error unless FormatData returns normally.
        /// </summary>
        public EReportStatus FormatData(object data)
        {
            EReportStatus reportStatus = EReportStatus.Error;

            try
            {
                IGatheredData gatheredData = (IGatheredData)data;

                m_docCenterTreeDataFormatter = new DocCenterTreeDataFormatter();
                m_docCenterTreeDataFormatter.FormatData(gatheredData);

                //If successful, set the report status as completed.
                reportStatus = EReportStatus.DataFormated;
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }

            return reportStatus;

        } // end of FormatData

        public object GetFormattedData()
        {
            return m_docCenterTreeDataFormatter;
        }

        /// <summary>
        /// Expects the formatter returned by GetFormattedData. It builds the destination from that
        /// formatter's dataset and printer name.
        /// </summary>
        public EReportStatus SetupDataDestinationObject(object data)
        {
            EReportStatus report_status = EReportStatus.Error;
            try
            {
                DocCenterTreeDataFormatter docCenterTreeDataFormatter = (DocCenterTreeDataFormatter)data;
                m_docCenterTreeDestination = new DocCenterTreeDestination(docCenterTreeDataFormatter.TreeDataSet, docCenterTreeDataFormatter.PrinterSelected);
                report_status = EReportStatus.DestinationObjectCreated;
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }

            return report_status;
        } // end of SetupDataDestinationObject

        public object GetDataDestinationObject()
        {
            return m_docCenterTreeDestination;
        }

        /// <summary>
        /// Prints through a destination built from the formatter's dataset and the printer chosen
        /// in the dialog. It passes on the dialog's copy count and from/to pages.
        /// </summary>
        public EReportStatus SendReportToDestination(object data, object destinationObject)
        {
            EReportStatus reportStatus = EReportStatus.Error;

            try
            {
                DocCenterTreeDestination docCenterTreeDestination = new DocCenterTreeDestination(
                                                                    ((DocCenterTreeDataFormatter)data).TreeDataSet,
                                                                    m_printDialog.PrinterSettings.PrinterName);
                int copies;
                int fromPage;
                int toPage;

                copies = m_printDialog.PrinterSettings.Copies;
                fromPage = m_printDialog.PrinterSettings.FromPage;  
                toPage = m_printDialog.PrinterSettings.ToPage;

                docCenterTreeDestination.PrintReport(copies, fromPage, toPage);

                reportStatus = EReportStatus.ReportPrinted;
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }

            return reportStatus;
        } // end of SendReportToDestination


        #endregion 
    }

}
