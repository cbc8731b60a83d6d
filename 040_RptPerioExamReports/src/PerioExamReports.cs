using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Shared.Nondb;
using Rallato.ReportBase;
using Rallato.POAssist;
using Rallato.Common.ReportViewControl;
using Rallato.Common.Reports.Perio;


namespace RptPerioExamReports
{
	// Utility Enumeration
	/*
	** EPerioValueType	
	**		Info about what the passed in value is
	**		0 = other
	**		1 = Pocket Depth
	**		2 = Gingival Margin
	**		3 = Clinical Attachment Level
	**		4 = Mucogingival Junction
	*/
	public enum EPerioValueType
	{
		Other = 0,
		PocketDepth = 1,
		GingivalMargin = 2,
		ClinicalAttachmentLevel = 3,
		MucogingivalJunction = 4
	}
	/*
	** PerioExamReports
	**		Implements IBaseReport interface and using PerioExamFormatter class, prepare perio exams report.
	*/
	public class PerioExamReports : IBaseReport
	{
		private IPerioExams m_perioExamsData;
		private IPerioExams m_gatheredData;
		private PerioExamFormatter m_dataFormatter;
		
		private string m_xmlString;

		/*
		** constructor
		*/
		public PerioExamReports() 
		{
			m_xmlString = string.Empty;
		}
		
		/*
		** VerifyExeData
		**		Validates data that are to be used for the report. 
		*/	
		public bool VerifyExeData( Object exeData )
		{
			bool returnValue = false;
			
			try {
				// check for the interface first
				if ( exeData.GetType().GetInterface("IPerioExams") == null )
					Console.WriteLine("Invalid data for Pero Exams report");
				else {
					returnValue = true;
					// Kept so GetDataForGathering can hand the verified data back later.
					m_perioExamsData = (IPerioExams)exeData;
				}
			}
			catch ( Exception x ) {
				Console.WriteLine( x.Message );
			}
			return returnValue;
		}
		
		/*
		** GetDataForTheDialog
		**		No dialog data is needed for this report.
		*/
		public Object GetDataForTheDialog() 
		{		
			return null;
		}

		public DialogResult RunDialog( Object data )
		{
			return( DialogResult.OK );
		}	
		/*
		** GetDataForGathering
		**		Return the verified perio exams data to the caller.
		*/
		public Object GetDataForGathering() 
		{
			return m_perioExamsData;
		}
		/*
		** GatherReportData
		**		Getting data about perio exams from the given configuration. 
		*/
		public EReportStatus GatherReportData( Object data )
		{
			EReportStatus currentStatus = EReportStatus.DataGathered;
			// 1. Prepare temp folder.
			Utilities.PrepareTempFolder();

			// Throws if data is not an IPerioExams; the status is still set to success only when
			// the cast holds.
			m_gatheredData = (IPerioExams)data;

			return currentStatus;
		}
		
		/*
		** GetDataForFormatting
		**		Return m_gatheredData to the caller addressing to format the data. 
		*/
		public Object GetDataForFormatting()
		{
			return m_gatheredData;
		}
		/*
		** FormatData
		**		Using PerioExamFormatter class, format all data for the report.
		*/
		public EReportStatus FormatData( Object data )
		{
			// Starts as failed so any exception in building the formatter or its document leaves
			// FormattingFailed.
			EReportStatus currentStatus = EReportStatus.Error;
			try {
				m_dataFormatter = new PerioExamFormatter( (IPerioExams)data );
				m_dataFormatter.CreateXMLDocument();
				currentStatus = EReportStatus.DataFormated;
			} 
			catch ( Exception x ) {
				Console.WriteLine( x.Message );
			}
			return currentStatus;
		}
		/*
		** GetFormattedData
		**		Return m_dataFormatter instance to the caller.
		*/
		public Object GetFormattedData()
		{
			return m_dataFormatter;
		}
		/*
		** SetupDataDestinationObject
		**		It's not used for the Perio exam report. 
		*/
		public EReportStatus SetupDataDestinationObject( Object data )
		{
			return EReportStatus.DestinationObjectCreated;
		} 

		/*
			GetDataDestinationObject
		*/
		public Object GetDataDestinationObject()
		{
			// Throws if FormatData has not run or failed, because m_dataFormatter is only set
			// there.
			return m_dataFormatter.GetPerioExamsData();
		} 

		/*
		** SendReportToDestination
		**		Take the report xml string from the formatter and show it through an HtmlReportViewControl,
		**		either in the print preview dialog or by printing without preview.
		*/
		public EReportStatus SendReportToDestination( Object data, Object destinationObject )
		{
			// Any cast or viewer exception falls through with this failed status.
			EReportStatus currentStatus = EReportStatus.Error;

			try {
				PerioExamFormatter reportData = (PerioExamFormatter)data;
				IPerioExams repDestinationObject = (IPerioExams)destinationObject;
				m_xmlString = reportData.GetXMLString();
				// The viewer gets international numbering only when the exam data does not ask for
				// US numbering. The cast to IAllPerioExamReports throws if the data lacks it, and
				// the catch then reports SendingDataFailed.
				HtmlReportsViewer.HtmlReportViewControl htmlReportsView = 
					new HtmlReportsViewer.HtmlReportViewControl( new HtmlReportsViewer.ReportProcessors.PerioHtmlReportsProcessor() 
					{UseInternationalToothNumbering = !((IAllPerioExamReports) reportData.GetPerioExamsData()).IsUSToothNumbering()}, true );

				// Checked again after the viewer is disposed so the status says which route ran; a
				// preview result differs from a direct print result.
				if ( ((IAllPerioExamReports)repDestinationObject).PreviewReport ) 
				{
					// open the preview dialog
					RallatoPrint.PrintPreviewDlg previewDlg = new RallatoPrint.PrintPreviewDlg();

					// The viewer is attached to the dialog before the report XML is added and
					// processed, so the dialog shows the processed report when it opens.
					previewDlg.AddDocument( htmlReportsView );
					htmlReportsView.AddReportData( m_xmlString );
					htmlReportsView.ProcessReport();
					previewDlg.ShowDialog();
					previewDlg.Dispose(); 
				}
				else 
				{
					RallatoPrint.PrintWithoutPreview printWP = new RallatoPrint.PrintWithoutPreview( htmlReportsView, m_xmlString );
					printWP.ShowDialog();
						// After the printing the document
					printWP.Dispose();
				}
				htmlReportsView.Dispose();

				if ( ((IAllPerioExamReports)repDestinationObject).PreviewReport )
					currentStatus = EReportStatus.ReportPreviewed;
				else
					currentStatus = EReportStatus.ReportPrinted;
			}
			catch ( Exception x ) {
				Console.WriteLine( x.Message );
			}
			return currentStatus;
		}
	}
}
