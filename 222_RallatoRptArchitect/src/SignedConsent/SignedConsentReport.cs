/*
 * Prints an electronic consent form, with patient and practice signatures, through a report
 * preview dialog. The constructor keeps the consent and puts empty SignatureRecords in place of
 * missing signatures. PrintReport then creates a ConsentReport, fills one ReportData row through
 * FillDataset, and passes the dataset and report to PrintPreviewDlg, which prints without being
 * shown. While printing, the dialog can raise OnRebuildReport, which swaps in a fresh report for
 * the requested printer over the same dataset. GetSignatureBytes turns each signature into image
 * bytes for that row.
 */
using System;
using System.Data;
using Rallato.PORep.Signature;
using Rallato.POAssist.Progress.TxCases;
using System.Windows.Forms;
using Rallato.crPrint;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Ink;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.PORep;
using CrystalDecisions.CrystalReports.Engine;
using Rallato.Shared.Nondb;

namespace Rallato.RptArchitect.SignedConsent
{
	public class SignedConsentReport
	{
		/// <summary>
		/// Never null after construction, because a missing signature becomes an empty record that
		/// FillDataset can still read.
		/// </summary>
		SignatureRecord _patSign;
		SignatureRecord _pracSign;
		SignedConsentDataset _signedConsentDataset;
		DataTable _reportDataTable;
		ConsentReport _report;
		PrintPreviewDlg _printDlg;
		ElectronicConsent _consentForm;
		string _additionalInfo;
		byte[] _patBitmapData;
		byte[] _provBitmapData;

		public SignedConsentReport(ElectronicConsent econsent)
		{
			_patSign = econsent.PatientSignature;
			if (_patSign == null)
				_patSign = new SignatureRecord();

			_pracSign = econsent.PraticeSignature;
			if (_pracSign == null)
				_pracSign = new SignatureRecord();


			_consentForm = econsent;
			_signedConsentDataset = new SignedConsentDataset();
			_reportDataTable = null;
			_report = null;
			_additionalInfo = econsent.CompositeNote;
		}

		/// <summary>
		/// Each read runs FillDataset first, so every access adds another row to the ReportData
		/// table before the dataset is returned.
		/// </summary>
		public SignedConsentDataset ConsentDataset
		{
			get
			{
				FillDataset();
				return _signedConsentDataset;
			}
		}
		public static EPrintStatus PrintReport(ElectronicConsent econsent, string PrinterName)
		{
			string lPrinterName = PrinterName;

			SignedConsentReport report = new SignedConsentReport(econsent);
			// The literal "<Default Printer>" choice becomes an empty printer name; any other name
			// is passed on unchanged.
			if (PrinterName.CompareTo("<Default Printer>") == 0)
			{
				lPrinterName = String.Empty;
			}
			else
			{
				lPrinterName = PrinterName;
			}

			return report.PrintReport(lPrinterName);
		}
		public static EPrintStatus PrintReport(ElectronicConsent econsent)
		{
			SignedConsentReport report = new SignedConsentReport(econsent);
			// The printer name comes from the application settings, section "CHART", key
			// "Printer".
			string PrinterName =RegFuncs.GetAppSettingsString("CHART", "Printer", "");
			
			return report.PrintReport(PrinterName);
		}

		public EPrintStatus PrintReport(string PrinterName)
		{
			if (_patSign == null || _pracSign == null || _consentForm == null)
			{
				MessageBox.Show("Unable to Print Report", "Data Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return EPrintStatus.Error;
			}

			try
			{
				// A new report is made for each call. The finally block closes it and clears the
				// field whether printing succeeded or failed.
				_report = new ConsentReport();

				// Collect the data and pass the report to a print dialog.
				FillDataset();

				// CRFontChanger.Launch is applied to every report instance, here and again in the
				// rebuild handler, before that instance is used.
				CRFontChanger.Launch(_report);
                
				_printDlg = new PrintPreviewDlg(_signedConsentDataset, _report);
				// The rebuild handler is attached only for the duration of the print call and is
				// detached right after it.
				_printDlg.OnRebuildReport += new RebuildReport(printDlg_OnRebuildReport);
				_printDlg.PrinterName = PrinterName;
				_printDlg.PrintToPrinter(0, 0, 0);//Invisible
				_printDlg.OnRebuildReport -= new RebuildReport(printDlg_OnRebuildReport);

				_report.Dispose();
				return EPrintStatus.Printed;
			}
			catch (Exception ex)
			{
				// Failures show the full exception text and return EPrintStatus.Error instead of
				// throwing.
				string Message = ex.ToString();
				string Title   = "Error";
				MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return EPrintStatus.Error;
			}
			finally
			{
				//Cleanup
				if (_report != null)
				{
					_report.Close();
					_report = null;
				}
			}
		}


		/// <summary>
		/// Collect all of the necessary data for printout
		/// </summary>
		private void FillDataset()
		{
			if (_signedConsentDataset == null)
				_signedConsentDataset = new SignedConsentDataset();

			// A row is added rather than replaced, so repeated calls leave several rows in
			// ReportData.
			_reportDataTable = _signedConsentDataset.Tables["ReportData"];
			DataRow reportRow = _reportDataTable.NewRow();

			reportRow["ReportTitle"] = _consentForm.FormName;

			// Get Procedure Text
			string consentText = _consentForm.RtfString;
			reportRow["ProcedureText"] = consentText;

			// Fill Dr and Patient signature Data. Date and Name
			reportRow["PatientName"] = _patSign.SignerName;
			_patBitmapData = GetSignatureBytes(_patSign);
			reportRow["PatSignature"] = _patBitmapData;

			// A signature image is flagged for display only when its record has a defined data
			// type.
			if (_patSign.DataType != ESignatureDataType.Undefined)
				reportRow["ShowPatSig"] = true;
			else
				reportRow["ShowPatSig"] = false;

			// DateTime.MinValue marks an unsigned record, and its date prints as an empty string.
			if (_patSign.SignedDate != DateTime.MinValue)
				reportRow["PatDate"] = _patSign.SignedDate.ToLongDateString();
			else
				reportRow["PatDate"] = String.Empty;


			reportRow["ProvName"] = _pracSign.SignerName;
			_provBitmapData = GetSignatureBytes(_pracSign);
			reportRow["ProvSignature"] = _provBitmapData;

			if (_pracSign.DataType != ESignatureDataType.Undefined)
				reportRow["ShowProvSig"] = true;
			else
				reportRow["ShowProvSig"] = false;

			if (_pracSign.SignedDate != DateTime.MinValue)
				reportRow["provDate"] = _pracSign.SignedDate.ToLongDateString();
			else
				reportRow["provDate"] = String.Empty;
			

			// When neither party has signature data, the row is marked BlankSignature and PatDate
			// is blanked as well. GetSignatureBytes has still supplied white placeholder images
			// for both.
			if (_pracSign.Data == null && _patSign.Data == null)
			{
				reportRow["PatDate"] = string.Empty;
				reportRow["BlankSignature"] = true;
			}
			else
				reportRow["BlankSignature"] = false;

			_reportDataTable.Rows.Add(reportRow);
		}


		/// <summary>
		/// Called by the preview dialog with the chosen printer. It closes the current report,
		/// builds a new one bound to the same dataset, and hands it back through InternalReport.
		/// Nothing happens if there is no dialog or dataset.
		/// </summary>
		private void printDlg_OnRebuildReport(string printerName)
		{
			if (_printDlg != null)
			{
				if (_signedConsentDataset != null)
				{
					//Remove old report
					if (_report != null)
						_report.Close();

					//Create new report
					_report = new ConsentReport();

					//Set printer name
					_report.PrintOptions.PrinterName = printerName;

					CRFontChanger.Launch(_report);
                    
					//Load data into report
					_report.SetDataSource(_signedConsentDataset);

					//Assign report to preview dlg
					_printDlg.InternalReport = _report;
				}
			}
		}

		/// <summary>
		/// Returns image bytes according to the record. No data gives an encoded blank white 265 by
		/// 90 bitmap. Ink strokes are loaded and overlaid onto a white bitmap of the record's Width
		/// by Height. Bitmap data is returned as stored. Any other data type that carries data
		/// returns null.
		/// </summary>
		private byte[] GetSignatureBytes(SignatureRecord sigRec)
		{
			byte[] retBytes = null;
			if (sigRec.Data == null)
			{
				Image img = new Bitmap(265, 90);
				retBytes = new byte[img.Width * img.Height];
				Graphics g = Graphics.FromImage(img);
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, img.Width, img.Height);
				g.Dispose();
				ImageConverter converter = new ImageConverter();
				// ImageConverter returns the bitmap's encoded image bytes, not raw pixels, so the
				// result's length does not follow from width times height.
				retBytes = (byte[])converter.ConvertTo(img, retBytes.GetType());
			}
			else if (sigRec.DataType == ESignatureDataType.InkStrokes)
			{
				Ink inkImage = new Ink();
				inkImage.Load(sigRec.Data);
				Image img = new Bitmap(sigRec.Width, sigRec.Height);
				Graphics g = Graphics.FromImage(img);
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, sigRec.Width, sigRec.Height);
				g.Dispose();
				RallatoInk dInk = new RallatoInk(inkImage, img);
				retBytes = dInk.GetOverlayImageBytes(false);
			}
			else if (sigRec.DataType == ESignatureDataType.Bitmap)
			{
				retBytes = sigRec.Data;
			}
			return retBytes;
		}
	}
}
