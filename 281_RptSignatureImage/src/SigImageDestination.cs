/*
 * Prepares the SigImage Crystal report for printing on a named printer and runs its font change.
 * For the one-third-page layout it shrinks the "ImageSection" band and moves its first object
 * sideways. It then wraps the report and dataset in a preview dialog, which PrintReport later uses
 * to print before closing the report.
 */
using System.Data;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

using Rallato.crPrint;
using Rallato.Common.Documents;

namespace RptSignatureImage
{
	/// <summary>
	/// Summary description for SigImageDestination.
	/// </summary>
	class SigImageDestination
	{
		PrintPreviewDlg  m_printDlg;
		SigImage m_report;
		public SigImageDestination(System.Data.DataSet dataSet, string printerName, EDCPrinterPageLayoutSettings PageLayoutSettings)
		{
			m_report = new SigImage();
			m_report.PrintOptions.PrinterName=printerName;
			CRFontChanger.Launch(m_report);
			if (PageLayoutSettings==EDCPrinterPageLayoutSettings.OneThirdPage)
			{
				float xSize=10f;
				ReportObjects sectionObjects= m_report.ReportDefinition.Sections["ImageSection"].ReportObjects;
				int HorizSize=m_report.ReportDefinition.Sections["ImageSection"].Height;
				// The band height is divided by 3.9 and truncated, so a height of 3900 becomes
				// 1000.
				m_report.ReportDefinition.Sections["ImageSection"].Height=(int)(HorizSize/3.9f);		//Done for Reducing the image height to fit if one signature is there to page
			
				// Left is set from the object's own width scaled by 10/8.64, so a width of 864
				// gives a Left of 1000.
				sectionObjects[0].Left = (int)((float)(sectionObjects[0].Width*xSize)/8.64f);
			}

			// The dialog is built after the layout changes, so it sees the resized section.
			m_printDlg= CR_Runner.GetPrintPreviewDlg(dataSet, m_report);
			
		}
		public void PrintReport(int copies, int startPage, int endPage, bool collated)
		{
			m_printDlg.PrintToPrinter(copies, startPage, endPage, false, collated);
			// The report is closed right after printing, so each instance prints only once.
			m_report.Close();
		}
	}
}
