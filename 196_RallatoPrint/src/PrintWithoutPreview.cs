using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.ReportViewControl;

namespace RallatoPrint
{
	/// <summary>
	/// Prints an HTML report without showing it: a small status window that, once shown, loads the
	/// report data into the document, hands it to the printer through the document's own print
	/// dialog and closes.
	/// </summary>
	public class PrintWithoutPreview : Form
	{
		private readonly IPreviewableDoc m_document;
		private readonly string m_xmlData;

		public PrintWithoutPreview(IPreviewableDoc document, string xmlData)
		{
			m_document = document;
			m_xmlData = xmlData;
			Text = "Printing";
			ClientSize = new Size(260, 60);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			Controls.Add(new Label { Text = "Preparing the report for printing...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
			Shown += delegate { BeginInvoke(new MethodInvoker(PrintDocument)); };
		}

		/// <summary>
		/// Whether the document was sent to a printer.
		/// </summary>
		public bool CurrentDocumentPrinted()
		{
			return m_document.PreviewControl.DocumentPrinted;
		}

		private void PrintDocument()
		{
			try
			{
				m_document.AddReportData(m_xmlData);
				m_document.ProcessReport();
				m_document.PreviewControl.PrintWithoutView();
			}
			finally
			{
				Close();
			}
		}
	}
}
