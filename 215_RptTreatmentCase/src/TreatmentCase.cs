/*
 * Produces the treatment case report in stages that share state through private fields.
 * VerifyExeData stores the caller's data and RunDialog shows the options dialog. GatherReportData
 * fills a DataCollector from that data and dialog, and FormatData builds a DataFormatter from the
 * collector. SetupDataDestinationObject turns the formatter into an XML string, and
 * SendReportToDestination prints it, with or without preview. The Get methods hand on what earlier
 * stages stored, so the stages must run in this order. The last stage clears the data, dialog,
 * collector and formatter fields, so a new run starts again at VerifyExeData.
 */
using System;
using HtmlReportsViewer;
using HtmlReportsViewer.ReportProcessors;
using Rallato.ReportBase;
using Rallato.Common.Reports;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.POAssist.Progress;
using System.Windows.Forms;
using Rallato.Common.Reports.TxPlanner;
using Rallato.XMLEngine;
using Rallato.Chart.Engine2D;
using RallatoPrint;
using Rallato.Shared;

using Infragistics.Win.Misc;
using Infragistics.Win;

using InsEstimator;

using RptTreatmentCase;


namespace RptTreatmentCase
{
	public class TreatmentCase : IBaseReport
	{
        /// <summary>
        /// Shared print options instance passed to every dialog this report opens.
        /// </summary>
        private TxCasePrintOptionsManager _TCPOManager = TxCasePrintOptionsManager.TheInstance;
		#region Data Members
		object m_exeData;
		IRptTreatmentCase m_treatmentCaseData;
		DataCollector m_txCaseDataCollector;
		DataFormatter m_dataFormatter;
		TreatmentCaseDlg m_treatmentCaseDlg;
		string m_xmlString;     
		#endregion

		#region Constructor
		public TreatmentCase()
		{
			m_exeData = null;
		}
		#endregion
		#region IUDMReport Members

		public bool VerifyExeData(object exeData)
		{
			bool allOk = false;
			try
			{							
				// Stored before the check, so GetDataForTheDialog returns it even when validation
				// fails.
				m_exeData = exeData;
				// The interface is found by name. A null exeData throws here, and data lacking the
				// interface fails the cast below; both are caught and give false.
				if(exeData.GetType().GetInterface("IRptTreatmentCase") == null)
				{
					Console.WriteLine("Invalid Data for treatment case report");		
				}
				else
				{
					allOk = true;
				}
				this.m_treatmentCaseData = (IRptTreatmentCase)m_exeData;
			}
			catch (Exception err)
			{
				Console.WriteLine(err.Message);		
			}
			return allOk;
		}

		public object GetDataForTheDialog()
		{
			return m_exeData;
		}

		public DialogResult RunDialog(object data)
		{			
			// The dialog is kept so GetDataForGathering can pass its selections to the collector.
			this.m_treatmentCaseDlg = new TreatmentCaseDlg((IForTxCaseDlg)data,_TCPOManager);
			return this.m_treatmentCaseDlg.ShowDialog();			
		}

		public object GetDataForGathering()
		{			
			return new TxCaseDataForGathering(this.m_treatmentCaseData, this.m_treatmentCaseDlg);
		}

		public EReportStatus GatherReportData(object data)
		{
			EReportStatus reportStatus = EReportStatus.Error;					

			try
			{
				TxCaseDataForGathering txCaseData = (TxCaseDataForGathering)data;
				this.m_txCaseDataCollector = new DataCollector();				
				IRptTreatmentCase iTxCaseData = txCaseData.iRptTreatmentCase;
				// The patient and case record are cast to concrete POAssist types. Any other type
				// throws, and the status stays Error.
				this.m_txCaseDataCollector.FillDataMembers(txCaseData.iTxCaseDialog,(Rallato.POAssist.Patient)iTxCaseData.CurrentPatient,(Rallato.POAssist.Progress.TxCases.TxCase)iTxCaseData.CurrentCaseRecord,
					iTxCaseData.SnapshotArray,iTxCaseData.PatEdTopicArray,iTxCaseData.PracticeName);				
				reportStatus = EReportStatus.DataGathered;
			}
			catch (Exception err)
			{
				Console.WriteLine(err.Message);
			}

			return reportStatus;
		}

		public object GetDataForFormatting()
		{
			return m_txCaseDataCollector;
		}

		public  EReportStatus FormatData(object data)
		{
			EReportStatus reportStatus = EReportStatus.Error;					

			try
			{
				this.m_dataFormatter = new DataFormatter(data);
				this.m_dataFormatter.FormatData();
				reportStatus = EReportStatus.DataFormated;
			}
			catch (Exception err)
			{
				Console.WriteLine(err.Message);
			}

			return reportStatus;
		}

		public object GetFormattedData()
		{
			return m_dataFormatter;
		}

		public object GetDataDestinationObject()
		{			
			return m_xmlString;
		}
		
		public EReportStatus SetupDataDestinationObject(object data)
		{
			// Always reports success. The XML string is kept for GetDataDestinationObject to hand
			// back.
			EReportStatus reportStatus = EReportStatus.DestinationObjectCreated;

			DataFormatter formattedData = (DataFormatter)data;						
			this.m_xmlString = formattedData.GetXMLString();							
			return reportStatus;
		}

		public EReportStatus SendReportToDestination(object data,object destinationObject)
		{
			EReportStatus reportStatus = EReportStatus.Error;

			try
			{	            
				
				bool currentDocumentPrinted = false;
				
				string xmlString = (string)destinationObject;                    				
				DataFormatter dataFormatter = (DataFormatter)data;				
				
				HtmlReportViewControl htmlPreviewDocument = new HtmlReportViewControl(new TxPlannerHtmlReportsProcessor(),true);

				// PreviewReport chooses between a preview dialog and direct printing through
				// PrintWithoutPreview; both use the same HTML control.
				if(dataFormatter.PreviewReport == true)				
				{
					PrintPreviewDlg m_printWithPreview = new PrintPreviewDlg();					
					m_printWithPreview.AddDocument(htmlPreviewDocument);
					htmlPreviewDocument.AddReportData(xmlString);
					htmlPreviewDocument.ProcessReport();
                        // With no report data, the preview is unhooked and closed, the control is
                        // disposed and Error is returned at once; the finally block still runs.
                        if (htmlPreviewDocument.NoDataInReport == false)
						{
						m_printWithPreview.ShowDialog();
						currentDocumentPrinted = m_printWithPreview.CurrentDocumentPrinted();					
						m_printWithPreview.Dispose();	
						}
						else
						{
							HtmlViewControl.NoDataforPrinting(false);
							m_printWithPreview.Unhook(true);
							m_printWithPreview.Close();
							htmlPreviewDocument.Dispose();
							return EReportStatus.Error;
						}
					
				}
				else
				{
					PrintWithoutPreview m_printWithoutPreview = new PrintWithoutPreview(htmlPreviewDocument,xmlString);
					m_printWithoutPreview.ShowDialog();
					currentDocumentPrinted = m_printWithoutPreview.CurrentDocumentPrinted();						
					m_printWithoutPreview.Dispose();
				}
				htmlPreviewDocument.Dispose();


				// Whichever path ran, a document that was not printed counts as a user cancel.
				if (currentDocumentPrinted)
				{
					reportStatus = EReportStatus.ReportPrinted;
				}
				else
				{
					reportStatus = EReportStatus.UserCanceled;
				}
			}
			catch(Exception err)
			{
				Console.WriteLine(err.Message);
				// The error is shown to the user and the status stays Error.
				MessageBox.Show(err.Message,"Error");
			}
			finally
			{
				// Runs on every exit, including the no-data return. It needs the collector and
				// formatter to exist because it calls ClearMemory on both.
				m_exeData = null;
				m_treatmentCaseData = null;
				this.m_txCaseDataCollector.ClearMemory();
				m_txCaseDataCollector = null;				
				m_dataFormatter.ClearMemory();
				m_dataFormatter = null;
				m_treatmentCaseDlg = null;
			}

			return reportStatus;
		}
		#endregion
	}
}
