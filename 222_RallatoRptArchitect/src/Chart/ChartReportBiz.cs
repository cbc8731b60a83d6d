/*
 * Builds a patient chart report with Crystal Reports and either previews it or prints it.
 * RunReport stores the patient, procedure filter, print options dialog and ink notations in
 * fields, then picks a printer. It fills a ChartReportDataset with header, patient, procedure,
 * display-column and color-legend rows, and shifts the report's money columns to match the chosen
 * options. When the preview dialog raises a rebuild for another printer, the handler makes a fresh
 * report and binds the same dataset. Every helper reads the fields RunReport sets, so they only
 * work after RunReport has assigned them.
 */
#region NameSpaces

using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;

using Rallato.Shared.Nondb;

using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Common.Progress;
using Rallato.Common.Mouth;
using Rallato.Common.Insurance;
using Rallato.Common.Reports;
using Rallato.Common;

using Microsoft.Ink;

using RallatoCommonData = Rallato.Common;
using RallatoCommonEnum = Rallato.Common;
using RallatoShared = Rallato.Shared;

using RallatoCommon = Rallato.Common;
using RallatoSharedEnum = Rallato.Shared;


using RallatoSettingsEngineChart = Rallato.Shared.Settings.Chart;
#endregion

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Holds the state of one chart print run; fields are reassigned on every RunReport call, so
	/// one instance handles one run at a time.
	/// </summary>
	public class ChartReportBiz
	{

		#region Data Members

		/// <summary>
		/// Rebuilt by each FillChartReportDataset call and reused unchanged by the rebuild handler.
		/// </summary>
		private ChartReportDataset _chartReportDataset;

		private DataTable _procedureDataTable;
		private DataTable _patientDataTable;
		private DataTable _reportDataTable;
		private DataTable _displayColumnDataTable;
		private DataTable _colorDataTable;
		/// <summary>
		/// Created per patient in FillChartReportDataset and used for the insurance and patient
		/// amounts of each listed procedure.
		/// </summary>
		private InsEstimator.IInsuranceEstimator insuranceEstimatior;

		private Rallato.crPrint.PrintPreviewDlg _printDlg			= null;
		private ChartReport					_report				= null;
		private PrintPatientChart			_patientChartDlg	= null;
		private Patient						_pat				= null;
		private System.Drawing.Bitmap		_chartBitmap		= null;
		/// <summary>
		/// Encoded chart image bytes placed in the ReportData "Image" column.
		/// </summary>
		private byte[]						_bitmapData			= null;
		private ProgressFilter				_pFilter			= null;
		/// <summary>
		/// Returned by RunReport; the rebuild handler also writes it.
		/// </summary>
		private RallatoCommon.Reports.EPrintStatus _printStatus		= RallatoCommon.Reports.EPrintStatus.Error;
		/// <summary>
		/// Optional notation strokes drawn over the chart image; when null the plain bitmap is
		/// embedded.
		/// </summary>
		private Microsoft.Ink.Ink           _notationsInk       = null;

		#endregion

		#region Constructor

		public ChartReportBiz()
		{
			
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Returns Error unless the run reaches the preview or print call. Exceptions are shown in
		/// a message box rather than rethrown, and the report is always closed afterwards.
		/// </summary>
		public RallatoCommon.Reports.EPrintStatus RunReport(Patient pat, ProgressFilter pf, PrintPatientChart patientChartDlg, Microsoft.Ink.Ink notationsInk)
		{
			try
			{
				// Reset at the start because the field may still hold the previous run's status.
				_printStatus = RallatoCommon.Reports.EPrintStatus.Error;

				_patientChartDlg	= patientChartDlg;
				_pat				= pat;
				_pFilter			= pf;
                _notationsInk       = notationsInk;

				//initialize the report class
				_report = new ChartReport();
				
                // The printer comes from the CHART app setting, then the default printer, then the
                // first installed printer. It stays empty only when none of these yields a name.
                string printerName = RegFuncs.GetAppSettingsString("CHART", "Printer", "");

                if (printerName == "")
                {
                    PrintDocument printDoc = new PrintDocument();
                    printerName = printDoc.PrinterSettings.PrinterName;

                    if (printerName == "" && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                    {
                        printerName = System.Drawing.Printing.PrinterSettings.InstalledPrinters[0];
                    }
                }
				((ReportClass) _report).PrintOptions.PrinterName = printerName;
                
                // The dataset is filled before the layout changes. MoveColumns only adjusts report
                // objects and does not depend on the data.
                FillChartReportDataset();
                CRFontChanger.Launch(_report);
                MoveColumns(_report);
				
				//tell the report where its source of information is coming from
				_printDlg = new crPrint.PrintPreviewDlg(_chartReportDataset, _report);
				
				// The handler is attached only while the dialog is in use and detached after it
				// returns, so a later rebuild cannot reach this run's fields.
				_printDlg.OnRebuildReport += new crPrint.RebuildReport(_printDlg_OnRebuildReport);


				// Preview shows the dialog modally; otherwise the report is sent straight to the
				// printer without showing it.
				if(_patientChartDlg.PrintPreview)
				{
					_printStatus = RallatoCommon.Reports.EPrintStatus.Displayed;
					_printDlg.ShowDialog();
				}
				else
				{
					_printStatus = RallatoCommon.Reports.EPrintStatus.Printed;
					_printDlg.PrintToPrinter(0,0,0);
				}
				
				_printDlg.OnRebuildReport -= new crPrint.RebuildReport(_printDlg_OnRebuildReport);

			}
			catch(System.Exception ex)
			{
				string strMessage	= ex.ToString();
				string strCaption	= "error";
				MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				// _report may by now be the instance the rebuild handler created, so this closes
				// whichever report was last bound to the dialog.
				if(_report != null)
				{
					_report.Close();
					_report = null;
				}
			}

			return _printStatus;
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// This function will fill the report tables:
		///		1) ReportData
		///		2) PatientData
		///		3) ProcedureData
		///		4) DisplayColumnData
		///		5) ColorLegend
		/// </summary>
		private void FillChartReportDataset()
		{
			try
			{
				// A new dataset is created on every call, so rows from an earlier run never carry
				// over.
				_chartReportDataset = new ChartReportDataset();

                

				// Make reference from class variables to DataTable variables. (for readability)
				_reportDataTable = _chartReportDataset.Tables["ReportData"];


				// Fill the ReportData Table in the Dataset
				DataRow reportDataRow = _reportDataTable.NewRow();
				reportDataRow["Date"]	  = Utilities.GetDateString(DateTime.Today);
				reportDataRow["Provider"]	  = _pat.PrimaryProvider.Name_FML;
				reportDataRow["Phone"]	  = _pat.PrimaryProvider.Phone;
				reportDataRow["Address1"]	  = _pat.PrimaryProvider.Street;
				reportDataRow["Address2"]	  = _pat.PrimaryProvider.Street2;
				// The comma is written only when a city and at least a state or zip exist.
				// "Springfield", "IL", "62701" gives "Springfield, IL 62701", while "Springfield"
				// with empty state and zip gives "Springfield" followed by two spaces.
				if(_pat.PrimaryProvider.City.Length < 1 || (_pat.PrimaryProvider.State.Length < 1 && _pat.PrimaryProvider.Zip.Length < 1))
				{
					reportDataRow["CityStateZip"]  = string.Format("{0} {1} {2}",_pat.PrimaryProvider.City, _pat.PrimaryProvider.State, _pat.PrimaryProvider.Zip);
				}
				else
				{
					reportDataRow["CityStateZip"]  = string.Format("{0}, {1} {2}",_pat.PrimaryProvider.City, _pat.PrimaryProvider.State, _pat.PrimaryProvider.Zip);
				}
				// The chart image is produced only when the graphic chart option is set; otherwise
				// the Image column is left unset.
				if(_patientChartDlg.IncludeGraphicChart)
				{
					GetChartImage();
					// This array serves only for its type in the ImageConverter call, or is
					// replaced by the ink overlay bytes. ImageConverter returns the bitmap in an
					// encoded image format, not raw pixels.
					_bitmapData = new byte[_chartBitmap.Width*_chartBitmap.Height];
                    
					//callout RallatoInk class to handle the bitmaps					
                    if (_notationsInk != null)
                    {
                        RallatoInk inkobj = new RallatoInk(_notationsInk, _chartBitmap);
                        _bitmapData = inkobj.GetOverlayImageBytes(true);    
                    }
                    else
                    {
                        System.Drawing.ImageConverter que=new System.Drawing.ImageConverter();
                        _bitmapData=(byte[])que.ConvertTo( _chartBitmap, _bitmapData.GetType());
                   }
					reportDataRow["Image"]		= _bitmapData;
				}
				reportDataRow["TopMarginSize"] = 0;
				// The row is added now and its Show and Hide columns are filled later through the
				// same reference, once the procedure count is known.
				_reportDataTable.Rows.Add(reportDataRow);

				/// Now fill the Patient Table in the dataSet
				_patientDataTable = _chartReportDataset.Tables["PatientData"];
				DataRow patDataRow = _patientDataTable.NewRow();
				patDataRow["PatName"]		= _pat.Name_FML;
				patDataRow["Birthdate"]	= Utilities.GetDateString(_pat.BirthDate);
				patDataRow["ChartNum"]		= _pat.ChartNumber;
				patDataRow["SSNumber"]		= _pat.SSN;
				_patientDataTable.Rows.Add(patDataRow);

				// One estimator is built for the patient and queried per procedure inside the loop
				// below.
				insuranceEstimatior = new InsEstimator.EstimateHelper(_pat.PatientId, 0, InsEstimator.GuesEnums.GuestimateOptions.Default);

				/// Now fill in the Procedure Table in the Dataset
				_procedureDataTable = _chartReportDataset.Tables["ProcedureData"];

				// Only ProcedureContainer items from the caller's filter are listed; other
				// progress items are ignored.
				foreach(IProgressItemContainer current in _pFilter.FilteredData)
				{
					//check to see if this container is a procedure
					if(current is ProcedureContainer)
					{
						
						ProcedureContainer pContainer	= (ProcedureContainer)current;
						DateTime dtProcDate				= pContainer.Date;
                        // Completed work is included only when it is dated today and today's work
                        // was requested. Treatment plan items are included whenever the treatment
                        // plan was requested, whatever their date.
                        bool isWorkedToday = VerifyDateTime.IsSameDate(dtProcDate, DateTime.Today);
						//if this procedure was completed today, or in the past and is in the treatment plan, add it to the table
						if((pContainer.ChartStatus == EChartStatus.Completed && _patientChartDlg.PrintTodaysWork && isWorkedToday) || (pContainer.ChartStatus == EChartStatus.TreatmentPlanA && _patientChartDlg.PrintTreatmentPlan))
						{
							InsEstimator.ProcedureEstData procedureEstimateData = insuranceEstimatior.GetProcedureEstData(pContainer.ProcedureId);


							decimal pri_and_sec = procedureEstimateData.GetInsuranceEstimate( EInsurancePosition.Primary ) + procedureEstimateData.GetInsuranceEstimate( EInsurancePosition.Secondary );

							DataRow procDataRow							= _procedureDataTable.NewRow();
							procDataRow["Tooth"]		= pContainer.ToothString;
							procDataRow["Description"]	= pContainer.GetProcedureCode().Description;
							procDataRow["Amount"]		= pContainer.Amount;

							decimal patAmount = 0.0M;
							// The patient portion uses the estimate only when the patient has
							// primary insurance; without it the full fee is charged to the
							// patient.
							if(this.insuranceEstimatior.HasPrimaryInsurance())
								patAmount = procedureEstimateData.PatPortion;
							else
								patAmount = pContainer.Amount;

                            // A negative estimate is clamped to zero, so an amount of 100 with an
                            // estimated portion of -20 shows 0.
                            if( patAmount < 0.0M)
                                patAmount = 0.0M;


							procDataRow["PatAmount"]	= patAmount;
							procDataRow["InsAmount"]	= procedureEstimateData.GetInsuranceEstimate(EInsurancePosition.Primary);
							procDataRow["SecInsAmount"]= procedureEstimateData.GetInsuranceEstimate(EInsurancePosition.Secondary);
							

							// The type text groups rows in the report; only TreatmentPlanA and
							// Completed items reach here.
							if (pContainer.ChartStatus == EChartStatus.TreatmentPlanA)
							{
								procDataRow["ProcType"]= "Treatment Plan Estimate";
							}
							else
							{
								procDataRow["ProcType"] = "Today's Completed Work";
							}
							procDataRow["Surface"]		= pContainer.Surface;
							procDataRow["Code"]		= pContainer.AdaCode;
							procDataRow["Provider"]	= pContainer.ProviderId;
							procDataRow["Date"]		= Utilities.GetDateString(pContainer.Date);

							//if this isn't a tooth, leave the position blank
							string showPosition = String.Empty;
							// The whole-mouth position gets two spaces, and real teeth get a
							// two-digit number so text sorting keeps 3 ("03") before 14.
							ERallatoToothNumber position =  MouthEnumExtensionHelper.GetPostionFromToothString(pContainer.ToothString);
							if(position != ERallatoToothNumber.Mouth)
							{
								showPosition = string.Format("{0:00}",(int)position);
							}
							else
							{
								showPosition = "  ";
							}
							// The key sorts by date (yyyyMMdd), then tooth position, then code.
							// Because a space sorts before digits, whole-mouth procedures lead
							// within a date.
							procDataRow["SortString"] = string.Format("{0} {1} {2}", pContainer.Date.ToString("yyyyMMdd"),showPosition, pContainer.AdaCode);
							
							_procedureDataTable.Rows.Add(procDataRow);
						}
					}
				}

				reportDataRow["ShowImage"]		= _patientChartDlg.IncludeGraphicChart;
				reportDataRow["ShowLegend"]	= _patientChartDlg.IncludeLegend;
				reportDataRow["ShowTotals"]	= !_patientChartDlg.ExcludeEstimate;
				// The procedure section is shown only when at least one procedure matched the
				// filter above.
				reportDataRow["ShowProcedures"]= _procedureDataTable.Rows.Count > 0;
				reportDataRow["HideSSN"]		= _patientChartDlg.HidePatSSN;
				reportDataRow["HideChartNum"]	= _patientChartDlg.HidePatChartNum;
				reportDataRow["HideBirthdate"]	= _patientChartDlg.HidePatBirthdate;
				// The label for the tax or social security number field comes from region-specific
				// text.
				reportDataRow["SSNtext"]		= Rallato.Common.RegionSpecificStringGetter.GetTINString(true);

				_displayColumnDataTable = _chartReportDataset.Tables["DisplayColumnData"];
				DataRow displayDataRow = _displayColumnDataTable.NewRow();

				// Description and procedure type are always shown; the other columns follow the
				// dialog's check boxes.
				displayDataRow["ShowTooth"]		= _patientChartDlg.showTooth;
				displayDataRow["ShowDescription"]	= true;
				displayDataRow["ShowAmount"]		= _patientChartDlg.showAmount;
				displayDataRow["ShowPatAmount"]	= _patientChartDlg.showPatPortion;
				displayDataRow["ShowInsAmount"]	= _patientChartDlg.showPrimaryIns;
				displayDataRow["ShowSurface"]		= _patientChartDlg.showSurface;
				displayDataRow["ShowCode"]			= _patientChartDlg.showProcCode;
				displayDataRow["ShowProvider"]		= _patientChartDlg.showProvider;
				displayDataRow["ShowSecInsAmount"]	= _patientChartDlg.showSecondaryIns;
				displayDataRow["ShowProcType"]		= true;

				_displayColumnDataTable.Rows.Add(displayDataRow);

				/// Fill in the ColorLegend Table in the Dataset
				ChangeLegendColor();
			}
			catch(System.Exception ex)
			{
				string strMessage	= ex.ToString();
				string strCaption	= "error";
				MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Sections are read through the _report field and the header height through the parameter.
		/// Both callers pass _report, so they are the same object. It must be applied to a fresh
		/// report each time, because widths and positions are added to, not set.
		/// </summary>
		private void MoveColumns(ChartReport report)
		{
			ReportObjects objectsOnHeader		= _report.ReportDefinition.Sections["Section3"].ReportObjects;
			ReportObjects objectsOnContent		= _report.ReportDefinition.Sections["Section6"].ReportObjects;
			ReportObjects objectsOnContentField	= _report.ReportDefinition.Sections["Section8"].ReportObjects;
			ReportObjects objectsOnFooter		= _report.ReportDefinition.Sections["Section9"].ReportObjects;

			//We have to draw a line between "Proc" and "Amt" columns and also "PAT" and "INS" columns.
			//Else, the next column(e.g. PAT, INS, P, Q)'s start position will move rightward 
			//for the width of a single space. This causes ChartReport to have undesirable look.
			int GAP = (int)objectsOnContentField[12].Width;

			// Each hidden money column's width plus GAP is added to header object 4 and footer
			// object 0. Any visible money columns to its left move right by the same amount, so
			// the remaining columns stay flush right.
			if (!_patientChartDlg.showAmount)
			{
				objectsOnHeader[4].Width		+= (objectsOnHeader[9].Width		+ GAP);
				objectsOnFooter[0].Width		+= (objectsOnHeader[9].Width		+ GAP);
			}
			if (!_patientChartDlg.showPatPortion)
			{
				// Example: a pat column header 1000 wide with GAP 20 widens objects 4 and 0 by
				// 1020 and shifts a visible amount column's header, footer and field right by
				// 1020.
				int columnMoving = (int)(objectsOnHeader[7].Width	+ GAP);
				objectsOnHeader[4].Width += columnMoving;
				objectsOnFooter[0].Width += columnMoving;
				if (_patientChartDlg.showAmount)
				{
					objectsOnHeader[6].Left += columnMoving;
					objectsOnFooter[1].Left += columnMoving;
					objectsOnContentField[6].Left += columnMoving;
				}	
			}
			if (!_patientChartDlg.showPrimaryIns)
			{
				int columnMoving = (int)(objectsOnHeader[8].Width	+ GAP);
				objectsOnHeader[4].Width += columnMoving;
				objectsOnFooter[0].Width += columnMoving;
				if (_patientChartDlg.showAmount)
				{
					objectsOnHeader[6].Left += columnMoving;
					objectsOnFooter[1].Left += columnMoving;
					objectsOnContentField[6].Left += columnMoving;
				}
				if (_patientChartDlg.showPatPortion)
				{
					objectsOnHeader[7].Left += columnMoving;
					objectsOnFooter[2].Left += columnMoving;
					objectsOnContentField[7].Left += columnMoving;
				}
			}
			// The secondary column is the last one, so hiding it can shift all three columns
			// before it.
			if (!_patientChartDlg.showSecondaryIns)
			{
				int columnMoving = (int)(objectsOnHeader[9].Width	+ GAP);
				objectsOnHeader[4].Width += columnMoving;
				objectsOnFooter[0].Width += columnMoving;
				if (_patientChartDlg.showAmount)
				{
					objectsOnHeader[6].Left += columnMoving;
					objectsOnFooter[1].Left += columnMoving;
					objectsOnContentField[6].Left += columnMoving;
				}	
				if (_patientChartDlg.showPatPortion)
				{
					objectsOnHeader[7].Left += columnMoving;
					objectsOnFooter[2].Left += columnMoving;
					objectsOnContentField[7].Left += columnMoving;
				}	
				if (_patientChartDlg.showPrimaryIns)
				{
					objectsOnHeader[8].Left += columnMoving;
					objectsOnFooter[3].Left += columnMoving;
					objectsOnContentField[8].Left += columnMoving;
				}
			}
						
			Utilities.CenterChartImage(objectsOnContent);
			CrystalDecisions.CrystalReports.Engine.Section reportHeader = report.Section1;//Header
			// TopMargin scales the header height, so 1.5 makes it half again as tall. This is safe
			// only because each call works on a newly created report.
			reportHeader.Height = (int) (reportHeader.Height * _patientChartDlg.TopMargin);
		}
		#endregion

		#region event handler
		/// <summary>
		/// Rebinds the existing dataset without refilling it. The new report gets the same font
		/// change and column moves as the first one, plus the printer chosen in the dialog.
		/// </summary>
		private void _printDlg_OnRebuildReport(string printerName)
		{
			// The guard skips the rebuild before RunReport has set these fields.
			if (_printDlg != null && _patientChartDlg != null && _pat != null)
			{
				//in the print dialog, the user can select a new printer, we need
				// create a new report doc and rebuild the data  
				if(_report != null)
				{
					_report.Close();
				}
				_report = new ChartReport();
                
				// set the new printer
				_report.PrintOptions.PrinterName = printerName;
				CRFontChanger.Launch(_report);
                MoveColumns(_report);
         				
				// fill the data
				_report.SetDataSource(_chartReportDataset);

				//reset the report doc for the dialog
				_printDlg.InternalReport = _report;
				// A rebuild marks the run as Printed, and RunReport returns that value after the
				// dialog closes.
				_printStatus = RallatoCommon.Reports.EPrintStatus.Printed;
			}
		}
		#endregion

        /// <summary>
        /// Paints the teeth chart into _chartBitmap at a fixed 2496 by 1648 pixels. Failures are
        /// shown in a message box and not rethrown, so the caller goes on with whatever bitmap
        /// exists.
        /// </summary>
        public void GetChartImage()
        {
            try
            {
                //use a graphic chart instead of a windows controls chart
                global::Rallato.Chart.Engine2D.Rallato2DTeethControl chart = new global::Rallato.Chart.Engine2D.Rallato2DTeethControl();


                int bitmapWidth = 2496;
                int bitmapHeigth = 1648;


                _chartBitmap = new System.Drawing.Bitmap(bitmapWidth,bitmapHeigth);

                // The image is built from all of the patient's progress items, not from the
                // caller's filter. Every view is enabled except the treatment plan, which follows
                // the dialog option.
                Rallato.POAssist.Progress.ProgressFilter showAllTooth = new Rallato.POAssist.Progress.ProgressFilter(_pat.Progress.Items);

                if (_patientChartDlg.PrintTreatmentPlan)
                    showAllTooth.ViewTreatementPlan = true;
                else
                    showAllTooth.ViewTreatementPlan = false;

                showAllTooth.ViewCompletedWork = true;
                showAllTooth.ViewProgressNotes = true;
                showAllTooth.ViewExistingWork = true;
                showAllTooth.ViewExams = true;
                showAllTooth.ViewConditions = true;
                showAllTooth.ViewClinicalNotes = true;
                showAllTooth.ViewCompletedWork = true;

                chart.Mouth = showAllTooth.MouthFilter;

                string teethToothSet = _patientChartDlg.TeethStyle;
                // The localized "Same as Displayed" choice keeps the chart's own image set. Any
                // other text is parsed as an EToothSets name, ignoring case; an unknown name
                // throws, and the bitmap is left unpainted.
                if (teethToothSet != StringManager.GetString("Same as Displayed"))
                {
                    Rallato.Shared.Settings.Chart.EToothSets paintImageSet =
                        (Rallato.Shared.Settings.Chart.EToothSets)Enum.Parse(typeof(Rallato.Shared.Settings.Chart.EToothSets), teethToothSet, true);
                    ((Rallato.Chart.Engine2D.Rallato2DTeethControl)chart).SetTeethImageSet(paintImageSet);
                }
                // Painting fills the bitmap in place; FillChartReportDataset reads it right after
                // this returns.
                chart.PaintToBitmap(_chartBitmap as System.Drawing.Bitmap); 


            }
            catch (System.Exception ex)
            {
                string strMessage   = ex.ToString();
                string strCaption   = "error";
                MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        /// <summary>
        /// Writes one ColorLegend row with the red, green and blue channels of five chart colors,
        /// dropping alpha. It does nothing when the graphic chart is excluded, leaving the legend
        /// table empty.
        /// </summary>
        private void ChangeLegendColor()
        {
            if (_patientChartDlg.IncludeGraphicChart)
            {
                _colorDataTable = _chartReportDataset.Tables["ColorLegend"];

                Color color;

                DataRow colorLegend = _colorDataTable.NewRow();
				color = RallatoSettingsEngineChart.ChartAppearance.TreatmentPlanColor;
                colorLegend["R_TxPlan"] = (int) color.R;
                colorLegend["G_TxPlan"] = (int) color.G;
                colorLegend["B_TxPlan"] = (int) color.B;
				color = RallatoSettingsEngineChart.ChartAppearance.CompletedWorkColor;
                colorLegend["R_Completed"] = (int) color.R;
                colorLegend["G_Completed"] = (int) color.G;
                colorLegend["B_Completed"] = (int) color.B;
				color = RallatoSettingsEngineChart.ChartAppearance.ConditionColor;
                colorLegend["R_Condition"] = (int) color.R;
                colorLegend["G_Condition"] = (int) color.G;
                colorLegend["B_Condition"] = (int) color.B;
				color = RallatoSettingsEngineChart.ChartAppearance.ExistingWorkColor;
                colorLegend["R_ExistThisProv"] = (int) color.R;
                colorLegend["G_ExistThisProv"] = (int) color.G;
                colorLegend["B_ExistThisProv"] = (int) color.B;
				color = RallatoSettingsEngineChart.ChartAppearance.ExistingOtherWorkColor;
                colorLegend["R_ExistOtherProv"] = (int) color.R;
                colorLegend["G_ExistOtherProv"] = (int) color.G;
                colorLegend["B_ExistOtherProv"] = (int) color.B;

                _colorDataTable.Rows.Add(colorLegend);
            }
        }
	}
}
