/*
 * Drives one signature-image print job through the IBaseReport stages, with each stage's output
 * passed back in as the next stage's input. VerifyExeData takes the caller's IDocSigImageList.
 * RunDialog records the printer, copies, collation and page range. The gathering stage only
 * bundles these values. FormatData builds a SigImageDataFormatter. SetupDataDestinationObject
 * creates a SigImageDestination from the formatted dataset, and SendReportToDestination prints
 * through it. Exceptions are written to the console, and the stage returns status 0 instead of a
 * success value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

using Rallato.Common.Documents;	
using Rallato.Common.Reports;
using Rallato.ReportBase;

namespace RptSignatureImage
{
	/// <summary>
	/// Summary description for SignatureImage.
	/// </summary>
		

	public class SignatureImage : IBaseReport
	{
		/// <summary>
		/// Holds the raw object passed to VerifyExeData, which stays stored even when verification
		/// fails.
		/// </summary>
		Object m_exeData;

		IDocSigImageList m_docSigImageList = null;
		string m_printerSelected = ""; 
		bool m_collate=false; 
		/// <summary>
		/// Declared short to match PrinterSettings.Copies, which it is read from.
		/// </summary>
		short m_copies=0; 
		int m_fromPage = 0; 
		int m_toPage=0;
		SigImageDataFormatter m_SigImageDataFormatter=null;
		SigImageDestination m_sigImageDestination = null;
		SigImageDataForGathering m_dataForGathering=null;

		public SignatureImage()
		{
			m_exeData = null;
			m_printerSelected=string.Empty;
		}
		public bool VerifyExeData(Object exeData)
		{
			bool returnValue=false;
			try
			{
				m_exeData = exeData;
				// A null exeData throws here and is caught, so the method returns false.
				if(exeData.GetType().GetInterface("IDocSigImageList")==null)
					Console.WriteLine("Invalid Data for Document Center Report");
				else
					returnValue = true;
				// The cast runs even after the failed interface check. If it throws, the catch
				// leaves returnValue false.
				m_docSigImageList=(IDocSigImageList)m_exeData;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
			return returnValue;
		}
		public Object GetDataForTheDialog()
		{
			return m_docSigImageList.DefaultPrinterName;
		}
		public DialogResult RunDialog(Object data)
		{
			DialogResult result = DialogResult.Cancel;
			try
			{
				string defaultPrinter = (string)data;
				PrintDialog dlg = new PrintDialog();

				dlg.UseEXDialog=true;
				// Sets the largest image count that still fits on one page: 1 for a full page, 3
				// for the one-third layout.
				int ImageArrayLastCount=1;
				if(m_docSigImageList.PageLayoutSetting==EDCPrinterPageLayoutSettings.OneThirdPage)
					ImageArrayLastCount=3;
				// Page selection is disabled only when the first list entry has no more images
				// than fit on one page and an empty SigName. For example, a one-third layout with
				// 2 images and no name hides the page range.
				if(m_docSigImageList!=null &&
					m_docSigImageList.ISigImageList!=null && 
					m_docSigImageList.ISigImageList.Count>0 &&
					m_docSigImageList.ISigImageList[0].ImageArray.Count<=ImageArrayLastCount &&
					m_docSigImageList.ISigImageList[0].SigName.Length<1)	//IF You Print One Image Only, Block The Print Pages Option
						dlg.AllowSomePages=false;
				else
						dlg.AllowSomePages=true;

				dlg.AllowSelection=false;
				dlg.AllowPrintToFile=false;
				dlg.PrintToFile=false;

				dlg.PrinterSettings.PrinterName=defaultPrinter;
				// When the dialog is skipped, the result is OK and the values below come from the
				// dialog's default settings for the given printer.
				if(m_docSigImageList.ShowPrintDialog)
					result = dlg.ShowDialog(); 
				else
					result = DialogResult.OK;
				// These values are read even after a cancel, but callers are expected to check the
				// returned result.
				m_printerSelected =  dlg.PrinterSettings.PrinterName; 
				m_collate = dlg.PrinterSettings.Collate; 
				m_copies = dlg.PrinterSettings.Copies; 
				m_fromPage = dlg.PrinterSettings.FromPage; 
				m_toPage = dlg.PrinterSettings.ToPage; 
			
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}

			return result;
		}
		public Object GetDataForGathering()
		{
			// Bundles the list and the print settings taken by RunDialog, so that stage must run
			// first.
			m_dataForGathering = new SigImageDataForGathering(
				m_docSigImageList, 
				m_printerSelected,
				m_collate,
				m_copies,
				m_fromPage,
				m_toPage);

			return m_dataForGathering;
		}
		public EReportStatus GatherReportData(Object data)
		{
			EReportStatus  status = 0;
			try
			{
				// No data is gathered here. The stage only checks the type by casting and keeps
				// the object for GetDataForFormatting.
				m_dataForGathering=(SigImageDataForGathering)data;
				status = EReportStatus.DataGathered;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
			return status;
		}
		public Object GetDataForFormatting()
		{
			return m_dataForGathering;
		}
		public EReportStatus FormatData(Object data)
		{
		
			EReportStatus  status=0;
			try
			{
				SigImageDataForGathering dataForGathering=(SigImageDataForGathering)data;
				m_SigImageDataFormatter = new SigImageDataFormatter(dataForGathering);
				m_SigImageDataFormatter.FormatData();
				status= EReportStatus.DataFormated;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
			return status;
		}
		public Object GetFormattedData()
		{
			return m_SigImageDataFormatter;
		}
		public EReportStatus SetupDataDestinationObject(Object data)
		{
			EReportStatus  status = 0;
			try
			{
				SigImageDataFormatter docsFormatter = (SigImageDataFormatter)data;
				// The formatter carries the dataset, printer and layout that the destination uses
				// to build and position the report.
				m_sigImageDestination = new SigImageDestination(docsFormatter.SigImageDataSet, docsFormatter.PrinterSelected, docsFormatter.PageLayoutSettings);
				status= EReportStatus.DestinationObjectCreated;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
			return status;
		}
		public Object GetDataDestinationObject()
		{
			return m_sigImageDestination;
		}
		public EReportStatus SendReportToDestination(Object data, Object destinationObject)
		{
			EReportStatus  status = 0;
			try
			{
				SigImageDataFormatter docsFormatter = (SigImageDataFormatter)data;
				SigImageDestination destination = (SigImageDestination)destinationObject;
				// Copies, page range and collation come from the formatter rather than from the
				// fields set by RunDialog.
				destination.PrintReport(docsFormatter.Copies, docsFormatter.FromPage, docsFormatter.ToPage, docsFormatter.Collate);

				status= EReportStatus.ReportPrinted;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
			return status;
		}
	}
}
