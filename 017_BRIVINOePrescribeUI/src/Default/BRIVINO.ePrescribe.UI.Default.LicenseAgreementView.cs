/*
 * Shows the end-user licence agreement as a modal window, either in view-only mode or with accept
 * and decline choices. The text is loaded from an RTF file next to the entry assembly, and the
 * same file is loaded again when the agreement is printed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
	public partial class LicenseAgreementView : Window
	{
		public LicenseAgreementView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The return value is true for accept and false for decline. OK and the close box leave
		/// DialogResult unset, so the result is false.
		/// </summary>
		public bool? ShowDialog(bool viewOnlyMode, Window parentWindow)
		{
			if (viewOnlyMode)
			{
				acceptButton.Visibility = Visibility.Collapsed;
				declineButton.Visibility = Visibility.Collapsed;
				okButton.Visibility = Visibility.Visible;
			}
			else
			{
				acceptButton.Visibility = Visibility.Visible;
				declineButton.Visibility = Visibility.Visible;
				okButton.Visibility = Visibility.Collapsed;
			}
			LoadRTF("ePrescribeEULA.rtf", licenseTextBox.Document);
			// With no parent, the dialog gets its own taskbar entry so it stays reachable. With a
			// parent, it is owned by that window instead.
			if (parentWindow == null)
			{
				base.ShowInTaskbar = true;
			}
			else
			{
				base.ShowInTaskbar = false;
				base.Owner = parentWindow;
			}
			return ShowDialog();
		}

		private void acceptButton_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = true;
			Close();
		}

		private void declineButton_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
			Close();
		}

		private void LoadRTF(string _fileName, FlowDocument fd)
		{
			TraceLog.LogInformation("LicenseAgreementView.LoadRTF: Begin");
			// The file name is resolved against the folder of the entry assembly, not the current
			// working directory.
			_fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), _fileName);
			TraceLog.LogInformation("LicenseAgreementView.LoadRTF: EULA = " + _fileName);
			// If the file is missing, the document is left as it is and no error is raised; only
			// the begin and end trace lines are written.
			if (File.Exists(_fileName))
			{
				TextRange textRange = new TextRange(fd.ContentStart, fd.ContentEnd);
				using (FileStream stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
				{
					textRange.Load(stream, DataFormats.Rtf);
					stream.Close();
				}
			}
			TraceLog.LogInformation("LicenseAgreementView.LoadRTF: End");
		}

		private void printButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				PrintDialog printDialog = new PrintDialog();
				if (printDialog.ShowDialog() == true)
				{
					// A fresh document is loaded for printing, so changing its page size does not
					// disturb the one on screen.
					FlowDocument flowDocument = new FlowDocument();
					LoadRTF("ePrescribeEULA.rtf", flowDocument);
					IDocumentPaginatorSource documentPaginatorSource = flowDocument;
					// Setting the column width to the printable width keeps the text in one column
					// per page.
					flowDocument.ColumnWidth = printDialog.PrintableAreaWidth;
					flowDocument.PageHeight = printDialog.PrintableAreaHeight;
					flowDocument.MaxPageHeight = printDialog.PrintableAreaHeight;
					flowDocument.PagePadding = new Thickness(80.0);
					printDialog.PrintDocument(documentPaginatorSource.DocumentPaginator, "ePrescribe EULA");
				}
			}
			catch (Exception arg)
			{
				TraceLog.LogError("Error printing EULA", arg);
				MessageBox.Show("The EULA could not be printed");
			}
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
