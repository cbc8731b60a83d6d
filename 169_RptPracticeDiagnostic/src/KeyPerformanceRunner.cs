/*
 * Produces the practice advisor report set from data built by two formatters: an optional cover
 * page, the key performance report and an optional provider detail report. It then prints or
 * previews that set. Preview is the main path: it formats the data, archives the reports as zipped
 * Crystal files and optionally emails them as PDFs. It then shows all of them in one multi-report
 * dialog, and a printer change in that dialog is handled by rebuilding the set. The three report
 * object fields are shared by every export and preview step, and each step binds data to them, so
 * the code closes and recreates them between steps. Gathering and formatting must run before any
 * export, preview or rebuild, because those steps read the formatters' datasets.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Rallato.crPrint;
using Rallato.Shared.Legacy;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Rallato.Common.Progress;
using System.Xml.Serialization;
using Rallato.Shared.Nondb;

namespace RptPracticeDiagnostic
{
	public class KeyPerformanceRunner
	{
		/// <summary>
		/// Dialog last built for printing, previewing or exporting; each export replaces it, and
		/// the rebuild handler works on whichever one the preview created.
		/// </summary>
		private PrintPreviewDlg m_printDlg;
		/// <summary>
		/// The three report instances below are closed and recreated after each export or preview
		/// stage, so the next stage starts from reports with no data bound.
		/// </summary>
		private KpiCoverpage m_kpiCoverpageReport;
		private KeyPerformanceFormatter m_formatter;
        private KeyPrefFromatData m_KeyPrefFormatter;
        private KeyPerformance m_KeyPerformanceReport;
        private KeyPrefDetail m_KeyPrefDetailReport;
        /// <summary>
        /// Read once in the constructor; decides whether the cover page is archived, emailed and
        /// previewed.
        /// </summary>
        private bool m_includeCoverPage;
        /// <summary>
        /// Reports handed to the preview dialog in this order: cover page (if included), key
        /// performance, then detail (if printed); the rebuild handler indexes it with the dialog's
        /// current report index.
        /// </summary>
        private crReport[] m_crReportArray;

		/// <summary>
		/// Both formatters are built from the same providers and database data, and the runner
		/// reads the filter options through the second one.
		/// </summary>
		public KeyPerformanceRunner(AllProviders allProviders, DatabaseData databaseData)
		{
			m_formatter = new KeyPerformanceFormatter(allProviders, databaseData);
            m_KeyPrefFormatter = new KeyPrefFromatData(allProviders, databaseData);
            m_printDlg = null;
            m_kpiCoverpageReport = null;
            m_crReportArray = null;
            m_includeCoverPage = databaseData.m_filterOptions.IncludeCoverPage;
		}

        /// <summary>
        /// Releases the formatters' data and drops both references; every report method uses the
        /// formatters, so call this only after report work is finished.
        /// </summary>
        public void ClearMemory()
        {
            if (m_formatter != null)
            {
                m_formatter.ClearMemory();
                m_formatter = null;
            }

            if (m_KeyPrefFormatter != null)
            {
                m_KeyPrefFormatter.ClearMemory();
                m_KeyPrefFormatter = null;
            }
        }
		
		/// <summary>
		/// Prints only the key performance report to the office default printer, without preview,
		/// cover page or detail report; only the first formatter is run.
		/// </summary>
		public void PrintKeyPerformanceReport()
		{
			m_KeyPerformanceReport = new KeyPerformance();
            m_KeyPrefDetailReport = new KeyPrefDetail();

			// GatherData runs before FormatData, and the key performance dataset comes from
			// m_formatter.
			m_formatter.GatherData();
			m_formatter.FormatData();

			m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.Data_Set, m_KeyPerformanceReport);
			m_printDlg.DefaultPrinter = EReportDefaultPrinter.Office;
			m_printDlg.PrintToPrinter(1, 1, -1);
		}
		
		/// <summary>
		/// Runs the full preview sequence: format, archive, email, then show the set in the dialog,
		/// recreating the report objects between stages because each stage binds data to them.
		/// </summary>
		public void PreviewKeyPerformanceReport()
		{
            // The count drops by one for each omitted part; for example, cover off and details on
            // gives 2, with key performance at index 0 and detail at index 1.
            int iReportCount = 3;  // 3 for Coverpage, KeyPerformance report and Detail report

			m_kpiCoverpageReport = new KpiCoverpage();
			m_KeyPerformanceReport = new KeyPerformance();
            m_KeyPrefDetailReport = new KeyPrefDetail();

			m_formatter.GatherData();
			m_formatter.FormatData();

            // The detail dataset is formatted only when a detail report will be produced, so every
            // later use of it is guarded by the same check.
            if ( PrintDetailsReport() )
            {
                m_KeyPrefFormatter.FormatData();
            }
            else
            {
                iReportCount--;
            }

            // Archiving uses the first set of report instances, which are then closed and replaced
            // so that emailing starts from fresh reports.
            SaveAdvisorHistoryReport();

			m_kpiCoverpageReport.Close();
			m_kpiCoverpageReport.Dispose();

			m_KeyPerformanceReport.Close();
			m_KeyPerformanceReport.Dispose();

			m_KeyPrefDetailReport.Close();
			m_KeyPrefDetailReport.Dispose();

			m_kpiCoverpageReport = new KpiCoverpage();
			m_KeyPerformanceReport = new KeyPerformance();
			m_KeyPrefDetailReport = new KeyPrefDetail();

            // Emailing exports its own PDFs from the new instances; ResetDialog then clears the
            // shared dialog before the preview set is built.
            EmailDocument();

            CR_Runner.ResetDialog();

			m_kpiCoverpageReport.Close();
			m_kpiCoverpageReport.Dispose();

			m_KeyPerformanceReport.Close();
			m_KeyPerformanceReport.Dispose();

			m_KeyPrefDetailReport.Close();
			m_KeyPrefDetailReport.Dispose();

			m_kpiCoverpageReport = new KpiCoverpage();
			m_KeyPerformanceReport = new KeyPerformance();
			m_KeyPrefDetailReport = new KeyPrefDetail();

            // This decrement is separate from the detail one above, so when both parts are omitted
            // a single report remains.
            if (!m_includeCoverPage)
            {
                iReportCount--; // Don't include Cover page
            }

            // Every slot gets a new crReport before population, and i then walks the slots in the
            // same order in which the count was reduced.
            m_crReportArray = new crReport[iReportCount];
            int i = 0;
            for (i = 0; i < iReportCount; i++)
            {
                m_crReportArray[i] = new crReport();
            }
            i = 0;
            if (m_includeCoverPage)
            {
                m_crReportArray[i].Populate(m_formatter.CoverpageDataset, m_kpiCoverpageReport, "Practice Advisor Coverpage");
                i++;
            }
			m_crReportArray[i].Populate(m_formatter.Data_Set, m_KeyPerformanceReport, "Practice Advisor Report");
            // The recommendations subreport is bound on the same report instance just passed to
            // Populate, so it carries recommendations only when footnotes are selected.
            if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeFootnotes)
            {
                m_KeyPerformanceReport.Subreports["Recommendations.rpt"].SetDataSource(m_formatter.RecommendationsDataSet);
            }
            i++;
            if (PrintDetailsReport())
            {
                // The detail report is added last and only when PrintDetailsReport agrees, which
                // keeps i in step with the array size.
                m_crReportArray[i].Populate(m_KeyPrefFormatter.m_DataSet, m_KeyPrefDetailReport, "Practice Advisor Report – Provider Detail");
                i++;
            }
			// The rebuild handler is attached before the preview so that a printer change inside
			// the dialog rebuilds the set through m_printDlg_OnRebuildReport.
			m_printDlg = CR_Runner.GetPrintPreviewDlg(m_crReportArray);
            m_printDlg.OnRebuildReport += new RebuildReport(m_printDlg_OnRebuildReport);
            m_printDlg.NumCopies = m_KeyPrefFormatter.m_databaseData.m_filterOptions.NumberOfCopies;
			m_printDlg.PreviewReport();
            m_printDlg.ClearMemory();

            // Close before exit
            foreach (crReport crReport in m_crReportArray)
            {
                // After the dialog closes, each report in the array is closed and disposed and the
                // array is cleared, so a later rebuild finds no stale reports.
                if (crReport.CrystalReport != null)
                {
                    crReport.CrystalReport.Close();
                    crReport.CrystalReport.Dispose();
                }
            }
            m_crReportArray = null;
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added before the preview.
            m_printDlg.OnRebuildReport -= new RebuildReport(m_printDlg_OnRebuildReport);
		}

        /// <summary>
        /// True when at least one detail option is set together with its section: dentist or
        /// hygienist schedule detail with schedule management, patient analysis detail with new
        /// patient analysis, or dentist or hygienist production detail with production. For
        /// example, production hygienist detail with production turned off counts only if another
        /// pair holds.
        /// </summary>
        private bool PrintDetailsReport()
        {
            bool bPrintDetails = false;
            if ((m_KeyPrefFormatter.m_databaseData.m_filterOptions.Include_SM_DentistDetail && m_KeyPrefFormatter.m_databaseData.m_filterOptions.ScheduleManagement) ||
                (m_KeyPrefFormatter.m_databaseData.m_filterOptions.Include_SM_HygientistDetail && m_KeyPrefFormatter.m_databaseData.m_filterOptions.ScheduleManagement) ||
                (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludePatAnalysisDetail && m_KeyPrefFormatter.m_databaseData.m_filterOptions.NewPatAnalysis) ||
                (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeProdDentDetail && m_KeyPrefFormatter.m_databaseData.m_filterOptions.Production) ||
                (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeProdHygDetail && m_KeyPrefFormatter.m_databaseData.m_filterOptions.Production)
                )
            {
                bPrintDetails = true;
            }
            return bPrintDetails;
        }
        /// <summary>
        /// Acts only when email sending is selected: exports PDFs into a DocFiles folder under the
        /// database path, attaches those that match the report set, sends them, then deletes the
        /// files.
        /// </summary>
        private void EmailDocument()
        {
            if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.SendToEmail)
            {
                try
                {
                    // File names carry the date string, so two runs on the same day produce the
                    // same names.
                    string strCurDate = GetTimeString();

                    // Use tempory folder to hold doc temporarily
                    string folderName = RegFuncs.GetDatabasePath() + "DocFiles\\";
                    if (!Directory.Exists(folderName))
                    {
                        Directory.CreateDirectory(folderName);
                    }
                   
                    string strCoverPage = folderName + "KPICoverPage" + strCurDate + ".PDF";
                    string strPerformance = folderName + "KPIKeyPerformance" + strCurDate + ".PDF";
                    string strDetail = folderName + "KPIDetail" + strCurDate + ".PDF";

                    // Create the PDF Documents for cover page, key performance report and detail report
                    CreatePDFDocuments(strCoverPage, strPerformance, strDetail);

                    // Attachments follow the same rules as the report set: the cover page only
                    // when included, and the detail report only when PrintDetailsReport is true.
                    EmailData emailData = new EmailData();

                    // Add attachments
                    if (m_includeCoverPage)
                    {
                        emailData.AddAttachmentFileName(strCoverPage);
                    }
                    emailData.AddAttachmentFileName(strPerformance);
                    if (PrintDetailsReport())
                    {
                        emailData.AddAttachmentFileName(strDetail);
                    }

                    // Add recipients
                    emailData.AddRecipientToName(m_KeyPrefFormatter.m_databaseData.m_filterOptions.EmailAddresses);
                    MAPIEmailSender.SendEmail(emailData, true);

                    // All three deletes run even for files that were never created, because
                    // DeleteFile checks for existence first.
                    DeleteFile(strCoverPage);
                    DeleteFile(strPerformance);
                    DeleteFile(strDetail);
                }
                catch (Exception e)
                {
                    // Any exception raised in the sequence is shown in a message box instead of
                    // reaching the caller.
                    MessageBox.Show(e.Message,
                        "Practice Advisor Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// Builds a two-digit year, month and day string, subtracting 2000 from the year and
        /// padding each part below 10 with one zero; for example, a month of 3 becomes 03 while 11
        /// stays 11.
        /// </summary>
        private string GetTimeString()
        {
            string strCurDate = string.Empty;
            DateTime curTime = DateTime.Now;
            if ((curTime.Year - 2000) < 10)
            {
                strCurDate = strCurDate + "0";
            }
            strCurDate = strCurDate + (curTime.Year - 2000).ToString();
            if (curTime.Month < 10)
            {
                strCurDate = strCurDate + "0";
            }
            strCurDate = strCurDate + curTime.Month.ToString();
            if (curTime.Day < 10)
            {
                strCurDate = strCurDate + "0";
            }
            strCurDate = strCurDate + curTime.Day.ToString();

            return strCurDate;
        }

        private void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Exports the cover page (if included), key performance report and detail report (if
        /// printed) to the given paths in the given format from the current report instances,
        /// clearing the dialog's memory after each export.
        /// </summary>
        private void CreateRreportFiles(string coverPage, string performance, string detail, ExportFormatType formatType)
        {
            if (m_includeCoverPage)
            {
                m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.CoverpageDataset, m_kpiCoverpageReport);
                m_printDlg.InternalReport = m_kpiCoverpageReport;
                m_printDlg.ExportDocumentToFile(coverPage, formatType);
                m_printDlg.ClearMemory();
            }

            m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.Data_Set, m_KeyPerformanceReport);
            // With footnotes on, the recommendations subreport is bound before export, as in the
            // preview path.
            if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeFootnotes)
            {
                m_KeyPerformanceReport.Subreports["Recommendations.rpt"].SetDataSource(m_formatter.RecommendationsDataSet);
            }
            m_printDlg.InternalReport = m_KeyPerformanceReport;
            m_printDlg.ExportDocumentToFile(performance, formatType);
            m_printDlg.ClearMemory();

            if ( PrintDetailsReport())
            {
                m_printDlg = CR_Runner.GetPrintPreviewDlg(m_KeyPrefFormatter.m_DataSet, m_KeyPrefDetailReport);
                m_printDlg.InternalReport = m_KeyPrefDetailReport;
                m_printDlg.ExportDocumentToFile(detail, formatType);
                m_printDlg.ClearMemory();
            }
        }
        /// <summary>
        /// Deletes each of the three paths that exists; paths for reports that were not exported
        /// are skipped.
        /// </summary>
        private void DeleteRreportFiles(string coverPage, string performance, string detail)
        {
            if (File.Exists(coverPage))
            {
                File.Delete(coverPage);
            }

            if (File.Exists(performance))
            {
                File.Delete(performance);
            }

            if (File.Exists(detail))
            {
                File.Delete(detail);
            }
        }

        /// <summary>
        /// Same export sequence as CreateRreportFiles, but always to PDF and without clearing the
        /// dialog between exports.
        /// </summary>
        private void CreatePDFDocuments(string coverPage, string performance, string detail)
        {
            if (m_includeCoverPage)
            {
                m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.CoverpageDataset, m_kpiCoverpageReport);
                m_printDlg.InternalReport = m_kpiCoverpageReport;
                m_printDlg.ExportDocumentToFile(coverPage, ExportFormatType.PortableDocFormat);
            }
            m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.Data_Set, m_KeyPerformanceReport);
            if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeFootnotes)
            {
                m_KeyPerformanceReport.Subreports["Recommendations.rpt"].SetDataSource(m_formatter.RecommendationsDataSet);
            }
            m_printDlg.InternalReport = m_KeyPerformanceReport;
            m_printDlg.ExportDocumentToFile(performance, ExportFormatType.PortableDocFormat);

            if (PrintDetailsReport())
            {
                m_printDlg = CR_Runner.GetPrintPreviewDlg(m_KeyPrefFormatter.m_DataSet, m_KeyPrefDetailReport);
                m_printDlg.InternalReport = m_KeyPrefDetailReport;
                m_printDlg.ExportDocumentToFile(detail, ExportFormatType.PortableDocFormat);
            }
        }

        /// <summary>
        /// Archives the report set by exporting Crystal report files into the advisor path for the
        /// current time and zipping them under that same time. It then deletes the unzipped files.
        /// The list passed to the zip always names all three paths, even when the cover page or
        /// detail report was not exported.
        /// </summary>
        private void SaveAdvisorHistoryReport()
        {
            DateTime curTime = DateTime.Now;
            string sFilePath = AdvisorUtilities.GetAdvisorReportPath(curTime) + @"\";

            string strCoverPage = sFilePath + "KPICoverPage.RPT";
            string strPerformance = sFilePath + "KPIKeyPerformance.RPT";
            string strDetail = sFilePath + "KPIDetail.RPT";

            // Create the Report files that will be zipped for backup
            CreateRreportFiles(strCoverPage, strPerformance, strDetail, ExportFormatType.CrystalReport);

            AdvisorUtilities.ZipAdvisorFiles(new List<string>() { strCoverPage, strPerformance, strDetail }, curTime);

            // Delete the Report files
            DeleteRreportFiles(strCoverPage, strPerformance, strDetail);
        }
        /// <summary>
        /// Create the files that will be sent to the new Product Center
        /// </summary>
        private void SendDocumentsToDocCenter()
        {
            // When sending to the document center is selected, exports PDFs into the temp folder
            // and writes an XML metadata file beside each PDF with the same base name. It then
            // runs the unfiled document utility on each PDF in turn.
            if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.SendToDocumentCenter)
            {
                List<string> dentistList;
                string strCurDate = GetTimeString();

                string tempFolder = Path.GetTempPath();
                string strCoverPage = tempFolder + "KPICoverPage" + strCurDate;
                string strPerformance = tempFolder + "KPIKeyPerformance" + strCurDate;
                string strDetail = tempFolder + "KPIDetail" + strCurDate;

                CreatePDFDocuments(strCoverPage + ".PDF", strPerformance + ".PDF", strDetail + ".PDF");
                
                DocumentCenterDocument docDocument = new DocumentCenterDocument();

                // Format the string of user id.
                string loggedUserId = Password.GetLoggedUserId();
                // A missing or empty logged user id means passwords are off, and the note says so
                // instead of naming a user.
                if (loggedUserId == null || (loggedUserId != null && loggedUserId.Length < 1))
                {
                    docDocument.Note = "The report was generated while passwords were not enabled.";
                }
                else
                {
                    docDocument.Note = "This report was generated by <" + loggedUserId + ">";
                }
                docDocument.ReferenceDate = System.DateTime.Today;
                docDocument.DocumentType = "Practice Advisor";
                docDocument.Description = "Key Performance Indicators Report";
                docDocument.Category = "Practice Advisor";
                // Capacity and dentist list come from the same choice between all dentist ids and
                // only the selected ones; each id becomes one PROVIDER attachment keyed by its
                // integer form.
                int nArraySize = 0;
                if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.AllDentists)
                {
                    nArraySize = m_KeyPrefFormatter.m_databaseData.m_filterOptions.AllDentistIDs.Count;
                }
                else
                {
                    nArraySize = m_KeyPrefFormatter.m_databaseData.m_filterOptions.DentistsSelected.Count;
                }
                docDocument.Attachments = new List<DocumentCenterAttachment>(nArraySize);
                if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.AllDentists)
                {
                    dentistList = m_KeyPrefFormatter.m_databaseData.m_filterOptions.AllDentistIDs;
                }
                else
                {
                    dentistList = m_KeyPrefFormatter.m_databaseData.m_filterOptions.DentistsSelected;
                }

                foreach (string strProvId in dentistList)
                {
                    int nProvId = Rallato.Common.Progress.ProviderEnumsExtensionHelper.ConvertProviderIdToInt(strProvId);
                    docDocument.Attachments.Add(new DocumentCenterAttachment() { Type = "PROVIDER", Key = nProvId });
                }
                //save info about file being sent
                FileStream fsInfo = null;
                // Here the cover page choice is read from the filter options directly rather than
                // from m_includeCoverPage; the same metadata object is serialized once for each
                // exported report.
                if(m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeCoverPage)
                {
                    fsInfo = new FileStream(strCoverPage + ".xml",  FileMode.Create);
                    XmlSerializer serializer = new XmlSerializer(typeof(DocumentCenterDocument));
                    serializer.Serialize(fsInfo, docDocument);
                    fsInfo.Close();
                }
                fsInfo = new FileStream(strPerformance + ".xml",  FileMode.Create);
                XmlSerializer serializer1 = new XmlSerializer(typeof(DocumentCenterDocument));
                serializer1.Serialize(fsInfo, docDocument);
                fsInfo.Close();
                if (PrintDetailsReport())
                {
                    fsInfo = new FileStream(strDetail + ".xml",  FileMode.Create);
                    XmlSerializer serializer2 = new XmlSerializer(typeof(DocumentCenterDocument));
                    serializer2.Serialize(fsInfo, docDocument);
                    fsInfo.Close();
                }
                
                // Run the unfiled document utility for each document
                ProcessStartInfo psi = null;
                // Each utility run starts only if the executable passes the signature check, and
                // WaitForExit makes the runs happen one after another, cover page first.
                string execDir = RegFuncs.GetPelneroExePath();
                Process p = null;

                if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeCoverPage)
                {
                    // Cover page document
                    psi = new ProcessStartInfo();
                    psi.FileName = Path.Combine(execDir, "Document.UnfiledUtility.exe");
                    psi.Arguments = "\"" + strCoverPage + ".PDF\"";
                    psi.UseShellExecute = false;

                    p = new Process();
                    p.StartInfo = psi;
                    if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(psi.FileName, false))
                    {
                        p.Start();
                        p.WaitForExit();
                    }
                }

                // Key performance indicator document
                psi = new ProcessStartInfo();
                psi.FileName = Path.Combine(execDir, "Document.UnfiledUtility.exe");
                psi.Arguments = "\"" + strPerformance + ".PDF\"";
                psi.UseShellExecute = false;

                p = new Process();
                p.StartInfo = psi;
                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(psi.FileName, false))
                {
                    p.Start();
                    p.WaitForExit();
                }

                if (PrintDetailsReport())
                {
                    // Detail document
                    psi = new ProcessStartInfo();
                    psi.FileName = Path.Combine(execDir, "Document.UnfiledUtility.exe");
                    psi.Arguments = "\"" + strDetail + ".PDF\"";
                    psi.UseShellExecute = false;

                    p = new Process();
                    p.StartInfo = psi;
                    if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(psi.FileName, false))
                    {
                        p.Start();
                        p.WaitForExit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 whatever id is passed.
        /// </summary>
        private int GetProviderID(string strProvId)
        {
            return 0;
        }

		/// <summary>
		/// Sends each report of the set to the document center by printing it with a description,
		/// following the same cover page and detail rules as the exports.
		/// </summary>
		private void DocCenter()
		{
			if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.SendToDocumentCenter)
			{
                string strDescription = "Send to Pelnero Document Center";
                // Cover page document
                if (m_includeCoverPage)
                {
                    m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.CoverpageDataset, m_kpiCoverpageReport);
                    m_printDlg.InternalReport = m_kpiCoverpageReport;
                    m_printDlg.PrintToPrinter(1, 0, 0, true, false, strDescription);
                }
				// Key performance indicator report
                m_printDlg = CR_Runner.GetPrintPreviewDlg(m_formatter.Data_Set, m_KeyPerformanceReport);
                m_printDlg.InternalReport = m_KeyPerformanceReport;
                m_printDlg.PrintToPrinter(1, 0, 0, true, false, strDescription);

                // Detail document
                if (PrintDetailsReport())
                {
                    m_printDlg = CR_Runner.GetPrintPreviewDlg(m_KeyPrefFormatter.m_DataSet, m_KeyPrefDetailReport);
                    m_printDlg.InternalReport = m_KeyPrefDetailReport;
                    m_printDlg.PrintToPrinter(1, 0, 0, true, false, strDescription);
                }
			}
		}

        /// <summary>
        /// Called by the preview dialog with the chosen printer name. Closes the current reports,
        /// recreates the three instances and rebuilds the array with the same counting as the
        /// preview. Then applies the printer to each report and rebinds the already formatted data
        /// without gathering it again.
        /// </summary>
        private void m_printDlg_OnRebuildReport(string printerName)
        {
            if (m_printDlg != null)
            {
                int i = 0;
                int iReportCount = 3;  // 3 for Coverpage, KeyPerformance report and Detail report
                if (m_crReportArray != null)
                {
                    foreach (crReport crReport in m_crReportArray)
                    {
                        if (crReport.CrystalReport != null)
                        {
                            crReport.CrystalReport.Close();
                        }
                    }
                }
                if ( null != m_kpiCoverpageReport )
                {
                    m_kpiCoverpageReport.Close();
                    m_kpiCoverpageReport.Dispose();
                }
                m_KeyPerformanceReport.Close();
                m_KeyPerformanceReport.Dispose();
                if ( null != m_KeyPrefDetailReport )
                {
                    m_KeyPrefDetailReport.Close();
                    m_KeyPrefDetailReport.Dispose();
                }

                m_kpiCoverpageReport = new KpiCoverpage();
                m_KeyPerformanceReport = new KeyPerformance();
                m_KeyPrefDetailReport = new KeyPrefDetail();

                CR_Runner.ResetDialog();

                if ( !m_includeCoverPage )
                {
                    iReportCount--; // Don't include Cover page
                }
                // Both decrements start from 3 here, so cover off and details off leaves one
                // report, matching the preview's count.
                if ( !PrintDetailsReport() )
                {
                    iReportCount--; // no details report
                }
                m_crReportArray = new crReport[iReportCount];

                for (i = 0; i < iReportCount; i++)
                {
                    m_crReportArray[i] = new crReport();
                }

                i = 0;
                if (m_includeCoverPage)
                {
                    // Each report receives the printer name before its data source is set and it
                    // is placed in the array.
                    m_kpiCoverpageReport.PrintOptions.PrinterName = printerName;
                    m_kpiCoverpageReport.SetDataSource(m_formatter.CoverpageDataset);
                    m_crReportArray[i].Populate(m_formatter.CoverpageDataset, m_kpiCoverpageReport, "Practice Advisor Coverpage");
                    i++;
                }

                m_KeyPerformanceReport.PrintOptions.PrinterName = printerName;
                // The key performance report is set to landscape on every rebuild, along with the
                // new printer name.
                m_KeyPerformanceReport.PrintOptions.PaperOrientation = PaperOrientation.Landscape;
                m_KeyPerformanceReport.SetDataSource(m_formatter.Data_Set);
                m_crReportArray[i].Populate(m_formatter.Data_Set, m_KeyPerformanceReport, "Practice Advisor Report");
                if (m_KeyPrefFormatter.m_databaseData.m_filterOptions.IncludeFootnotes)
                {
                    m_KeyPerformanceReport.Subreports["Recommendations.rpt"].SetDataSource(m_formatter.RecommendationsDataSet);
                }
                i++;

                if (PrintDetailsReport())
                {
                    m_KeyPrefDetailReport.PrintOptions.PrinterName = printerName;
                    m_KeyPrefDetailReport.SetDataSource(m_KeyPrefFormatter.m_DataSet);
                    m_crReportArray[i].Populate(m_KeyPrefFormatter.m_DataSet, m_KeyPrefDetailReport, "Practice Advisor Report – Provider Detail");
                    i++;
                }
                // The dialog keeps showing the report at its current index; because the counting
                // rules match the preview, that index points at the same kind of report as before.
                m_printDlg.InternalReport = m_crReportArray[m_printDlg.m_currentReportIndex].CrystalReport;
                m_printDlg.ResetReports(m_crReportArray, false);
            }
        }

	}
}
