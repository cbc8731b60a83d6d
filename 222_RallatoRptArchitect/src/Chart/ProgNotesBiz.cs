/*
 * Builds and prints or previews a patient's progress-notes report. RunReport stores the patient,
 * filter, dialog options and ink, then resolves a printer name. It calls FillChartReportDataset to
 * build one row each for report settings, patient, display columns and (when a chart image is
 * wanted) legend colours, plus one row per included progress item. It then sets the report fonts,
 * calls MoveColumns to lay out the columns, and either shows a preview dialog or prints directly.
 * While the preview is open, printDlg_OnRebuildReport can replace the report for another printer
 * using the same dataset, and the finally block closes whichever report is current.
 */
#region Using directives

using System; 
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

using Rallato.Common;
using Rallato.Common.Reports;

using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;

using Rallato.Chart.Engine2D;
using Rallato.Shared;
using Rallato.Shared.Settings.Chart;

using Rallato.PORep;
using Rallato.crPrint;
using Rallato.Shared.Nondb;

#endregion //Using Directives

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Holds per-run state in fields, so the rebuild handler can reach the patient, options and
	/// dataset that RunReport set up; one instance should run one report at a time.
	/// </summary>
	public class ProgNotesBiz
	{
		#region Private Member Variables

		/// <summary>
		/// Filled once per RunReport and reused unchanged by printDlg_OnRebuildReport, so a printer
		/// change does not re-query patient data.
		/// </summary>
		private ProgNotesDataset	_progNotesDataset;
		
		private DataTable			_procedureDataTable;
		private DataTable			_patientDataTable;
		private DataTable			_reportDataTable;
		private DataTable			_displayColumnDataTable;
		private DataTable			_colorDataTable;

		private PrintPreviewDlg		_printDlg;
		
		private ProgNotesReport		_report;
		private PrintPatientChart	_patientChartDlg;

		private POAssist.Patient		_pat;
		private Bitmap				_chartBitmap;
		private byte[]				_bitmapData;

		/// <summary>
		/// Result handed back by RunReport: UnPrinted until the dialog is shown (Displayed), a
		/// direct print finishes, or a rebuild occurs (Printed).
		/// </summary>
		private EPrintStatus	_printStatus;
		/// <summary>
		/// Optional ink strokes drawn over the chart bitmap; null means the plain chart image is
		/// used.
		/// </summary>
		private Microsoft.Ink.Ink _notationsInk;
		private POAssist.Progress.ProgressFilter _pFilter;
		#endregion //Private Member Vars


		#region Constructor

		/// <summary>
		/// Default Ctor.
		/// </summary>
		public ProgNotesBiz()
		{
			_printDlg				= null;
			_report					= null;
			_patientChartDlg		= null;
			_printStatus			= EPrintStatus.UnPrinted;
		}

		#endregion //Ctor


		#region Public Methods

		public EPrintStatus RunReport(POAssist.Patient pat, ProgressFilter pf, PrintPatientChart patientChartDlg, Microsoft.Ink.Ink notationsInk)
		{
			try
			{
				// Reset first so a failure before display or printing returns UnPrinted.
				this._printStatus		= EPrintStatus.UnPrinted;
				this._patientChartDlg	= patientChartDlg;
				this._pat				= pat;
				this._notationsInk		= notationsInk;
				this._pFilter			= pf;

				_report					= new ProgNotesReport();

				// Printer choice falls back in order: the CHART/Printer setting, then the default
				// printer, then the first installed printer; it stays empty if none exist.
				string strPrinter		= RegFuncs.GetAppSettingsString("CHART", "Printer", "");

				// If no printer name was specified in the settings, get the default printer
				if (strPrinter == "")
				{
					PrintDocument defaultPrintDocument = new PrintDocument();
					strPrinter = defaultPrintDocument.PrinterSettings.PrinterName;

					// if there was still no default printer, use the first installed printer
					if (strPrinter == "" && PrinterSettings.InstalledPrinters.Count > 0)
					{
						strPrinter = PrinterSettings.InstalledPrinters[0];
					}
				}

				_report.PrintOptions.PrinterName  = strPrinter;

				// Fill the Custom Report Data Set.
				FillChartReportDataset();

				// change the font format of the report grids and labels in ProgNoteDataset to fix the 'color-depth' problem in Terminal Service
				CRFontChanger.Launch(_report);

				// Move the columns of the report to their correct positions.
				MoveColumns(_report);
			
				// Display the printPreviewDlg.
				_printDlg				= new PrintPreviewDlg(_progNotesDataset,
												_report);

				// Subscribed only for the dialog's lifetime; the handler swaps _report, so the
				// finally block closes the rebuilt report rather than the first one.
				_printDlg.OnRebuildReport += new RebuildReport(printDlg_OnRebuildReport);

				if(_patientChartDlg.PrintPreview)
				{
					// Set before ShowDialog because the call blocks; a rebuild during preview
					// overwrites it with Printed.
					_printStatus	= EPrintStatus.Displayed;
					_printDlg.ShowDialog();
				}
				else
				{
					this._printDlg.PrintToPrinter(0, 0, 0, true, false, strPrinter);
					_printStatus	= EPrintStatus.Printed;
				}
				
				_printDlg.OnRebuildReport -= new RebuildReport(printDlg_OnRebuildReport);
			}
			catch(Exception ex)
			{
				// Any failure, including a bad teeth-style name in GetChartImage, is reported in a
				// message box and not rethrown; the status reached so far is still returned.
				string strMessage = ex.ToString();
				string strTitle = "error";

				MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				if( _report != null )
				{
					_report.Close();
					_report = null;
				}
			}

			return _printStatus;
		}


		#endregion //Public methods


		#region Private Methods

		private void FillChartReportDataset()
		{
			// Create new dataset 
			_progNotesDataset	= new ProgNotesDataset();

			// Fill report portion of the dataset.
			_reportDataTable	= _progNotesDataset.Tables["ReportData"];
			// ReportData gets exactly one row holding the header text and the print options.
			DataRow dr			= _reportDataTable.NewRow();
			dr["Date"] = Utilities.GetDateString(DateTime.Today);
			
			// Provider Info
			dr["Provider"] = _pat.PrimaryProvider.Name_FMLT;

			dr["Phone"] = _pat.PrimaryProvider.Phone;
			dr["Address1"] = _pat.PrimaryProvider.Street;
			dr["Address2"] = _pat.PrimaryProvider.Street2;

			// The comma is only used when a city exists and a state or zip exists, e.g. City
			// "Salem", State "OR", Zip "97301" gives "Salem, OR 97301", while an empty city gives
			// " OR 97301".
			if((_pat.PrimaryProvider.City.Length < 1) || (_pat.PrimaryProvider.State.Length < 1 && _pat.PrimaryProvider.Zip.Length < 1))
				dr["CityStateZip"] = string.Format("{0} {1} {2}", _pat.PrimaryProvider.City, _pat.PrimaryProvider.State, _pat.PrimaryProvider.Zip);				
			else
				dr["CityStateZip"] = string.Format("{0}, {1} {2}", _pat.PrimaryProvider.City, _pat.PrimaryProvider.State, _pat.PrimaryProvider.Zip);

			if(_patientChartDlg.IncludeGraphicChart)
			{
				// Add image data.
				GetChartImage();
				// When ink is null, this array's runtime type (byte[]) tells ImageConverter which
				// target type to produce; otherwise the overlay bytes replace it.
				_bitmapData         = new byte[_chartBitmap.Width*_chartBitmap.Height];

				if(_notationsInk != null)
				{
					RallatoInk rallatoInk			= new RallatoInk(_notationsInk,_chartBitmap);
					_bitmapData				= rallatoInk.GetOverlayImageBytes(true);
				}
				else
				{
					ImageConverter	converter			= new ImageConverter();
					_bitmapData							= (byte[])converter.ConvertTo(_chartBitmap,_bitmapData.GetType());
				}
				dr["Image"] = _bitmapData;
				// Legend colours are only added alongside the image, so the ColorLegend table
				// stays empty without a graphic chart.
				ChangeLegendColor();
			}

			// Add settings
			dr["ShowImage"] = _patientChartDlg.IncludeGraphicChart;
			dr["ShowLegend"] = _patientChartDlg.IncludeLegend;
			dr["HideSSN"] = _patientChartDlg.HidePatSSN;
			dr["HideChartNum"] = _patientChartDlg.HidePatChartNum;
			dr["HideBirthdate"] = _patientChartDlg.HidePatBirthdate;
			
			// the text above SSN, typically 'SSN' except for Japan where it is 'Social Ins.'
			// need this because the report is unable to determine the correct TIN string when exported to Excel
			dr["SSNtext"] = RegionSpecificStringGetter.GetTINString( true );

			// Add ReportData row to dataset.
			_reportDataTable.Rows.Add(dr);

			// Fill Patient portion of the dataset.
			_patientDataTable			= _progNotesDataset.Tables["PatientData"];
			DataRow drPat				= _patientDataTable.NewRow();
			drPat["PatName"]	= _pat.Name_FML;
			drPat["Birthday"]	= Utilities.GetDateString(_pat.BirthDate);
			drPat["ChartNum"]	= _pat.ChartNumber;
			drPat["SSNum"]		= _pat.SSN;
			
			// Add PatientData row to dataset.
			_patientDataTable.Rows.Add(drPat);

			// Fill Procedures portion of the dataset.
			_procedureDataTable			= _progNotesDataset.Tables["ProcedureData"];

			// Add a row to ProcedureData for each procedure, existing work, etc.
			foreach(IProgressItemContainer ipic in _pFilter.FilteredData)
			{
				if(ipic is ProcedureContainer)
				{
					ProgressNotesDisplayItem progItem = new ProgressNotesDisplayItem( ipic, _pat );

					// Only the date range is tested here, because the filter has already applied
					// the per-type view flags.
					if(IncludeProcedure(progItem,_patientChartDlg))
					{
						DataRow drProc				= _procedureDataTable.NewRow();
						drProc["Tooth"]		= progItem.ToothString;
						drProc["Description"]	= progItem.Description;
						drProc["Amount"]		= progItem.AmountDecimal;
						drProc["Surface"]		= progItem.Surface;
						drProc["ProcCode"]	= progItem.AdaCode;
						drProc["Provider"]	= progItem.ProviderId;
						drProc["Date"]		= Utilities.GetDateString(progItem.Date);
						drProc["Stat"]		= progItem.StatusString;

						string strNote = string.Empty;

						// When procedure notes are not to be shown, the row still gets an empty
						// Note rather than a null.
						if(_patientChartDlg.ViewProcedureNotes)
							strNote = progItem.Note;

						drProc["Note"] = strNote;
						
						// Sort key is the date key, the tooth padded to two characters, then the
						// code. For example, 5 Mar 2023, tooth "8", code "D2140" gives "2023 3 5 8
						// D2140", so rows sort by date and then by tooth within a day.
						drProc["SortString"]	= 
							 string.Format("{0} {1,-2} {2}",
								GetSortType(progItem.Date),
								progItem.ToothString,
								progItem.AdaCode);										
						_procedureDataTable.Rows.Add(drProc);
					}
				}
				else if(ipic is ClinicalNoteContainer)
				{
					ClinicalNoteContainer cnc = (ClinicalNoteContainer)ipic;
					if(IncludeClinicalNote(cnc,_patientChartDlg))
					{
						DataRow drProc				= _procedureDataTable.NewRow();
						drProc["Tooth"]		= string.Empty;
						drProc["Description"]	= "Clinical Note";
						drProc["Amount"]		= 0;
						drProc["Surface"]		= string.Empty;
						drProc["ProcCode"]	= string.Empty;
						drProc["Provider"]	= cnc.ProviderId;
						drProc["Date"]		= Utilities.GetDateString(cnc.Date);
						drProc["Stat"]		= string.Empty;
						drProc["Note"]		= cnc.Note;
						// Notes and exams sort by date alone, so on a given day they come before
						// any procedure key that extends the same date prefix.
						drProc["SortString"]	= GetSortType(cnc.Date);
						_procedureDataTable.Rows.Add(drProc);
					}
				}
				else if(ipic is PerioExamContainer)
				{
					PerioExamContainer pc = (PerioExamContainer)ipic;
					if(_patientChartDlg.ViewExams)
					{
						// Same inclusive, date-only range test as IncludeProcedure, done inline;
						// continue skips the row.
						if(_patientChartDlg.DateRangeChecked)
						{
							if(pc.Date.Date < _patientChartDlg.DateFrom.Date)
								continue;
							if(pc.Date.Date > _patientChartDlg.DateTo.Date)
								continue;
						}

						DataRow drProc				= _procedureDataTable.NewRow();
						drProc["Tooth"]		= string.Empty;
						drProc["Description"]	= "Perio Exam";
						drProc["Amount"]		= 0;
						drProc["Surface"]		= string.Empty;
						drProc["ProcCode"]	= string.Empty;
						drProc["Provider"]	= pc.ProviderId;
						drProc["Date"]		= Utilities.GetDateString(pc.Date);
						drProc["Stat"]		= string.Empty;
						drProc["Note"]		= pc.Note;
						drProc["SortString"]	= GetSortType(pc.Date);
						_procedureDataTable.Rows.Add(drProc);
					}
				}
			}

			// Fill DisplayColumnData portion of the dataset.
			_displayColumnDataTable			= _progNotesDataset.Tables["DisplayColumnData"];
			DataRow displayColumnDataRow	= _displayColumnDataTable.NewRow();

			// Default to showing all columns.
			displayColumnDataRow["ShowDate"]	= true;
			displayColumnDataRow["ShowTooth"]	= true;
			displayColumnDataRow["ShowSurface"]	= true;
			displayColumnDataRow["ShowProcCode"]	= true;
			displayColumnDataRow["ShowProvider"]	= true;
			displayColumnDataRow["ShowStat"]	= true;
			displayColumnDataRow["ShowAmount"]	= true;

			// Loop through metadata and set display settings of columns.
			foreach(DUGMetaDataElement dugMetaDataElement in this._patientChartDlg.ProgNotesMetaData)
			{
				// A column is visible only when its state is Undefined; any other state hides it.
				bool displayColumn = false;
				if(dugMetaDataElement.ColumnState == EDefaultColumnState.Undefined)
					displayColumn = true;

				if(dugMetaDataElement.DataColumnName == "Date")
				{
					displayColumnDataRow["ShowDate"] = displayColumn;
				}
				else if(dugMetaDataElement.DataColumnName == "ToothString")
				{
					displayColumnDataRow["ShowTooth"] = displayColumn;
				}
				else if(dugMetaDataElement.DataColumnName == "Surface")
				{
					displayColumnDataRow["ShowSurface"] = displayColumn;
				}
				else if(dugMetaDataElement.DataColumnName == "ProcCode")
				{
					displayColumnDataRow["ShowProcCode"] = displayColumn;
				}
				else if(dugMetaDataElement.DataColumnName == "ProviderId")
				{
					displayColumnDataRow["ShowProvider"] = displayColumn;
				}
				else if(dugMetaDataElement.DataColumnName == "StatusString")
				{
					displayColumnDataRow["ShowStat"] = displayColumn;
				}
				else if(dugMetaDataElement.DataColumnName == "Amount")
				{
					displayColumnDataRow["ShowAmount"] = displayColumn;
				}
			} // End of meta data element foreach.

			// Add row to display column data table.
			_displayColumnDataTable.Rows.Add(displayColumnDataRow);
		}
		
		/// <summary>
		/// Inclusive on both ends and compares date parts only, so an item at 23:59 on DateTo is
		/// still included.
		/// </summary>
		private bool IncludeProcedure(ProgressNotesDisplayItem procedure, PrintPatientChart noteOptions)
		{
			bool include = true;
			if(noteOptions.DateRangeChecked)
			{
				if(procedure.Date.Date < noteOptions.DateFrom.Date ||
					procedure.Date.Date > noteOptions.DateTo.Date)
					include = false;
			}
			return include;
		}

		/// <summary>
		/// Year followed by month and day, each padded to two characters with a leading space. For
		/// example, 5 Mar 2023 gives "2023 3 5" and 25 Dec 2023 gives "20231225". Because a space
		/// sorts before digits, plain string order follows date order for four-digit years.
		/// </summary>
		public string GetSortType(DateTime date)
		{
			string returnString = string.Empty;
			returnString = date.Year.ToString();
			if(date.Month <  10)
				returnString += " ";
			returnString += date.Month.ToString();
			if(date.Day < 10)
				returnString += " ";
			returnString += date.Day.ToString();
			return returnString;
		}

		private bool IncludeClinicalNote(ClinicalNoteContainer cNoteContainer, PrintPatientChart noteOptions)
		{
			bool include = true;
			// The view flag is tested here as well as the date range; perio exams test ViewExams
			// inline instead.
			if(!noteOptions.ViewClinicalNotes)
				include = false;
			else if(noteOptions.DateRangeChecked)
			{
				DateTime cNoteDate = ((ClinicalNoteContainer)cNoteContainer).Date;
				
				if(cNoteDate.Date < noteOptions.DateFrom.Date ||
					cNoteDate.Date > noteOptions.DateTo.Date)
					include = false;
			}
			return include;
		}

		/// <summary>
		/// Lays out the visible columns left to right in OriginX order, starting at the first
		/// header object's left edge, with a fixed gap after each. Widths of hidden columns are
		/// added to object 5 so the row keeps its total width.
		/// </summary>
		private void MoveColumns(ProgNotesReport report)
		{
			CrystalDecisions.CrystalReports.Engine.ReportObjects reportObjectsHeader = report.ReportDefinition.Sections["Section2"].ReportObjects;
			CrystalDecisions.CrystalReports.Engine.ReportObjects reportObjectsDetail = report.ReportDefinition.Sections["Section3"].ReportObjects;

			CrystalDecisions.CrystalReports.Engine.ReportObjects reportObjectsPageHeaderSection = report.ReportDefinition.Sections["PageHeaderSection4"].ReportObjects;

			int leftMax		= reportObjectsHeader[0].Left;	// Left origin should be the left origin of the first
															// column.
			int colWidth	= (reportObjectsHeader[8].Width * 2)/4;	// Amount column width / 2
															// Divide by 4 to give 1/2 inch margin on either side

			// Store column positions of visible columns and then move them.
			int[] column	= new int[_patientChartDlg.ProgNotesMetaData.Count];
			int[] objIndex  = new int[_patientChartDlg.ProgNotesMetaData.Count];

			// Store column positions and data for columns that will be displayed.
			for(int i=0; i<_patientChartDlg.ProgNotesMetaData.Count; i++)
			{
				DUGMetaDataElement dugMetaDataElement 
					= (DUGMetaDataElement)_patientChartDlg.ProgNotesMetaData[i];
				// Hidden widths always flow into report object 5, the one the switch maps
				// Description to.
				int objNum = 5;
				int reportObjNum = 0;
				bool hide = false;
				if(dugMetaDataElement.ColumnState != EDefaultColumnState.Undefined)
					hide = true;

				// Names not listed leave reportObjNum at 0.
				switch(dugMetaDataElement.DataColumnName)
				{
					case "Date":
						reportObjNum = 0;
						break;
					case "ToothString":
						reportObjNum = 1;
						break;
					case "Surface":
						reportObjNum = 2;
						break;
					case "ProcCode":
						reportObjNum = 3;
						break;
					case "ProviderId":
						reportObjNum = 4;
						break;
					case "Description":
						reportObjNum = 5;
						break;
					case "StatusString":
						reportObjNum = 6;
						break;
					case "Amount":
						reportObjNum = 7;
						break;
				} // End of switch.
					
				// OriginX is used as a position index from 0 to Count-1 in the second pass; an
				// element whose OriginX falls outside that range is never positioned.
				column[i]	= dugMetaDataElement.OriginX;
				objIndex[i] = reportObjNum;

				// Consolidate hidden columns into the description
				// column to make sure no space is left where the
				// column was.
				if(hide)
				{
					reportObjectsHeader[objNum].Width += reportObjectsHeader[reportObjNum].Width;
					reportObjectsDetail[objNum].Width += reportObjectsDetail[reportObjNum].Width;
				}
			} // End of first for.

			// Layout the columns using stored column data.
			for(int i=0; i<_patientChartDlg.ProgNotesMetaData.Count; i++)
			{
				for(int j=0; j<_patientChartDlg.ProgNotesMetaData.Count; j++)
				{
					if(i == column[j])
					{
						DUGMetaDataElement dugMetaDataElement 
							= (DUGMetaDataElement)_patientChartDlg.ProgNotesMetaData[j];
						int reportObjNum = objIndex[j];
						bool displayColumn = false;
						if(dugMetaDataElement.ColumnState == EDefaultColumnState.Undefined)
							displayColumn = true;

						// If a column to be displayed then layout the column.
						if(displayColumn)
						{
							// Layout report object.
							reportObjectsHeader[reportObjNum].Left    = leftMax;
							reportObjectsDetail[reportObjNum].Left    = leftMax;

							// The cursor advances by the header object's width only; the detail
							// object is assumed to match it.
							leftMax                 += reportObjectsHeader[reportObjNum].Width;
							leftMax                 += colWidth;
						}
					}
				} // End of first inner for.
			}// End of second for.

			// Run after the grid layout so the chart image is centred in the page header
			// independently of the columns.
			Utilities.CenterChartImage(reportObjectsPageHeaderSection);
		}

		
		/// <summary>
		/// Requires RunReport to have set the dialog, options and patient. It rebuilds the report
		/// for the chosen printer using the same font and layout steps, binds the existing dataset
		/// and hands the report to the dialog.
		/// </summary>
		private void printDlg_OnRebuildReport( string printerName )
		{
			if(( _printDlg != null ) && (_patientChartDlg != null) && (_pat != null))
			{
				if( _report != null )
				{
					// The old report is closed before it is replaced, so only the current report
					// stays open.
					_report.Close();
				}

				_report			= new ProgNotesReport();
				_report.PrintOptions.PrinterName  = printerName;

				// change the font format of the report grids and labels in ProgNoteDataset to fix the 'color-depth'
				// problem in Terminal Service
				CRFontChanger.Launch(_report);

				// Move the columns of the report to their correct positions.
				MoveColumns(_report);

				_report.SetDataSource(_progNotesDataset);
				_printDlg.InternalReport		= _report;
				_printStatus					= EPrintStatus.Printed;
			}
		}


		/// <summary>
		/// Renders the chart to a fixed 2496x1648 bitmap, using a filter built from the patient's
		/// full progress list rather than the _pFilter passed to RunReport.
		/// </summary>
		public void GetChartImage()
		{
			Rallato2DTeethControl imageEngine  = new Rallato2DTeethControl();

			int _width		= 2496;
			int _height		= 1648;

			this._chartBitmap		= new Bitmap(_width, _height);

			ProgressFilter pf		= new ProgressFilter(_pat.Progress.Items);
			pf.ViewTreatementPlan	= this._patientChartDlg.ViewTreatmentPlan;
			pf.ViewCompletedWork	= this._patientChartDlg.ViewCompletedWork;
			pf.ViewProgressNotes	= this._patientChartDlg.ViewProcedureNotes;
			pf.ViewExistingWork		= this._patientChartDlg.ViewExistingWork;
			pf.ViewExams			= this._patientChartDlg.ViewExams;
			pf.ViewConditions		= this._patientChartDlg.ViewConditions;
			pf.ViewClinicalNotes	= this._patientChartDlg.ViewClinicalNotes;
			if(_patientChartDlg.DateRangeChecked)
			{
				pf.FromDate = _patientChartDlg.DateFrom;
				pf.ToDate = _patientChartDlg.DateTo;
			}
			else
			{
				// With no date range, the MinValue/MaxValue bounds let every item through.
				pf.FromDate = DateTime.MinValue;
				pf.ToDate = DateTime.MaxValue;
			}

			// Printing the treatment plan forces it into the image even when ViewTreatmentPlan is
			// off.
			if(_patientChartDlg.PrintTreatmentPlan)
				pf.ViewTreatementPlan = true;
						
			string sTeeth			= this._patientChartDlg.TeethStyle;
			
			// Compared with the localized "Same as Displayed" text; any other value must be an
			// EToothSets name, matched case-insensitively, or Enum.Parse throws.
			if(sTeeth != StringManager.GetString("Same as Displayed"))
			{
				EToothSets toothSet	= (EToothSets)Enum.Parse(typeof(EToothSets), sTeeth, true);
				((Rallato2DTeethControl)imageEngine).SetTeethImageSet(toothSet);
			}

			// The mouth must be assigned before PaintToBitmap, which draws it onto the bitmap.
			imageEngine.Mouth			= pf.MouthFilter;
			imageEngine.PaintToBitmap(this._chartBitmap);
		}

		/// <summary>
		/// Stores the red, green and blue components of five chart colours in one ColorLegend row
		/// for the report to use.
		/// </summary>
		private void ChangeLegendColor()
		{
			if(this._patientChartDlg.IncludeGraphicChart)
			{
				this._colorDataTable			= _progNotesDataset.Tables["ColorLegend"];
				DataRow dr						= this._colorDataTable.NewRow();

				Color tmpColor;
				
				tmpColor						= ChartAppearance.TreatmentPlanColor;

				dr["R_TxPlan"]=tmpColor.R;
				dr["G_TxPlan"]=tmpColor.G;
				dr["B_TxPlan"]=tmpColor.B;

				tmpColor						= ChartAppearance.CompletedWorkColor;

				dr["R_Completed"]=tmpColor.R;
				dr["G_Completed"]=tmpColor.G;
				dr["B_Completed"]=tmpColor.B;

				tmpColor						= ChartAppearance.ConditionColor;

				dr["R_Condition"]=tmpColor.R;
				dr["G_Condition"]=tmpColor.G;
				dr["B_Condition"]=tmpColor.B;

				tmpColor						= ChartAppearance.ExistingWorkColor;

				dr["R_ExistThisProv"]=tmpColor.R;
				dr["G_ExistThisProv"]=tmpColor.G;
				dr["B_ExistThisProv"]=tmpColor.B;

				tmpColor						= ChartAppearance.ExistingOtherWorkColor;

				dr["R_ExistOtherProv"]=tmpColor.R;
				dr["G_ExistOtherProv"]=tmpColor.G;
				dr["B_ExistOtherProv"]=tmpColor.B;
				this._colorDataTable.Rows.Add(dr);
			}
		}
		#endregion //Private Methods
	}
}
