/*
 * Builds and prints a patient treatment-case report. RunReport picks the patient, or a placeholder
 * when none is given or its id is 0, and shows the options dialog. On OK it picks a printer, then
 * FillPatCaseReportDataset fills the typed dataset from the patient's cases, procedures, insurance
 * estimates, balances and dialog options. MoveColumns then shifts the Crystal Reports header,
 * case-header and detail objects to close gaps left by hidden columns, and the result goes to a
 * preview dialog or straight to the printer. Nearly every helper reads options from the dialog
 * field, so they work only between ShowDialog and ClearMemory. ClearMemory runs in the constructor
 * and at the end of every run, so no report data survives between runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using InsEstimator;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.Common.Reports;
using Rallato.Common.TxPresenter;
using Rallato.crPrint;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.TreatmentPlan;
using Rallato.POAssist.Finance;
using Rallato.Shared.Nondb;




namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>
	/// .NET report code for Patient Case Report
	/// </summary>
	public class PatientCaseReportBiz
	{
		#region Private Members

		/// <summary>
		/// Preview dialog built from the dataset and report; the rebuild handler checks it is still
		/// set before it swaps in a new report.
		/// </summary>
		private PrintPreviewDlg _printDlg = null;
		/// <summary>
		/// Typed dataset filled by FillPatCaseReportDataset; the rebuild handler binds a new report
		/// to this same dataset instead of refilling it.
		/// </summary>
		private PatTreatmentCaseDataset _patTxCaseDataset = null;
		/// <summary>
		/// The table fields point into _patTxCaseDataset; ClearMemory empties their rows before it
		/// drops the references.
		/// </summary>
		private DataTable _procedureDataTable = null;
		private DataTable _patientDataTable = null;
		private DataTable _reportDataTable = null;
		private DataTable _displayColumnDataTable = null;
		private DataTable _TotalsDataTable = null;
		private DataTable _CaseDataTable = null;
		private DataTable _PrimInsBenDataTable = null;
		private DataTable _SecInsBenDataTable = null;
		private DataTable _reportOptionsDataTable = null;
		/// <summary>
		/// Report object; MoveColumns works on this field, and the rebuild handler closes it and
		/// replaces it.
		/// </summary>
		private PatTxCaseRpt _report = null;
		Patient _pat;
		/// <summary>
		/// Created only when the PatientBalance option is set, and read in FillPatCaseReportDataset
		/// only under that same option.
		/// </summary>
		private PatientBalanceForward _patientBalanceForward;
		/// <summary>
		/// CaseId of the last default case seen in the loop; GetBlankProcedureDataRow uses it as
		/// its CaseId.
		/// </summary>
		private int _defaultCaseId = 0;
		/// <summary>
		/// Not reset by ClearMemory, so the value set during a run is still there when RunReport
		/// returns after its finally block.
		/// </summary>
		private EPrintStatus _printStatus = EPrintStatus.UnPrinted; 
		/// <summary>
		/// Running totals that add up over every included procedure of all cases in one run, then
		/// go into the TotalsData row.
		/// </summary>
		private decimal _totalFeeAmount = 0.0m;
		private decimal _totalPatPayAmt = 0.0m;
		private decimal _totalInsPayment = 0.0m;
		private decimal _totalDeductible = 0.0m;
		/// <summary>
		/// Options dialog; the filters, column flags and report options are all read from its
		/// properties.
		/// </summary>
		PatientCaseReport _patCaseReportDlg = null;
		/// <summary>
		/// Family aging record, created only when the FamilyBalance option is set.
		/// </summary>
		AgingRecord _agingRec = null;
		#endregion

		#region Constructor
		/// <summary>
		/// .ctr
		/// </summary>
		public PatientCaseReportBiz()
		{
			// Starts every field from the same empty state that each run ends with.
			ClearMemory();

		}
		#endregion // End of Constructor

		#region Private Methods
		/// <summary>
		/// Clears the report data and resets the state
		/// </summary>
		private  void ClearMemory()
		{
			// Resets every field except _printStatus. The options dialog gets its own ClearMemory
			// call before the reference is dropped.
			_printDlg = null;
			_patTxCaseDataset = null;
			if(null != _procedureDataTable)
			{
				_procedureDataTable.Clear();
			}
			_procedureDataTable = null;
			if(null != _patientDataTable)
			{
				_patientDataTable.Clear();
			}
			_patientDataTable = null;
			if(null != _reportDataTable)
			{
				_reportDataTable.Clear();
			}
			_reportDataTable = null;
			if(null != _displayColumnDataTable)
			{
				_displayColumnDataTable.Clear();
			}
			_displayColumnDataTable = null;
			if(null != _TotalsDataTable)
			{
				_TotalsDataTable.Clear();
			}
			_TotalsDataTable = null;
			if (null != _CaseDataTable)
			{
				_CaseDataTable.Clear();
			}
			_CaseDataTable = null;
			if (null != _PrimInsBenDataTable)
			{
				_PrimInsBenDataTable.Clear();
			}
			_PrimInsBenDataTable = null;
			if (null != _SecInsBenDataTable)
			{
				_SecInsBenDataTable.Clear();
			}
			_SecInsBenDataTable = null;
			if (null != _reportOptionsDataTable)
			{
				_reportOptionsDataTable.Clear();
			}
			_reportOptionsDataTable = null;
			_report = null;
			_pat = null;
			if (null != _patCaseReportDlg)
			{
				_patCaseReportDlg.ClearMemory();
			}
			_patCaseReportDlg = null;
			_patientBalanceForward = null;
			_agingRec = null;
			_defaultCaseId  = 0;
			_totalFeeAmount = 0.0m;
			_totalPatPayAmt = 0.0m;
			_totalInsPayment = 0.0m;
			_totalDeductible = 0.0m;
		}
		#endregion // End of Private Methods
        
		#region Public Methods
		/// <summary>
		/// Builts the Patient Case Report and show in a modal print preview
		/// </summary>
		/// <param name="patient"></param>
		/// <returns></returns>
		public EPrintStatus RunReport(Patient patient)
		{
			// ClearMemory leaves the status alone, so it is reset here; a cancelled dialog returns
			// UnPrinted.
			_printStatus = EPrintStatus.UnPrinted;

			try
			{
				// A null patient and a patient with id 0 both get a placeholder Patient built from
				// a PatientRecord constructed with 1, so the report can still be filled.
				if (null == patient)
				{
					//create a dummy patient (for a blank report):
					Rallato.PORep.FamilyFile.PatientRecord pRec;
					pRec = new Rallato.PORep.FamilyFile.PatientRecord(1);
					_pat = new Patient(pRec);
				}
				else if(patient.PatientId == 0)
				{
					//create a dummy patient (for a blank report):
					Rallato.PORep.FamilyFile.PatientRecord pRec;
					pRec = new Rallato.PORep.FamilyFile.PatientRecord(1);
					_pat = new Patient(pRec);
				}
				else
				{
					_pat = patient;
				}

				// The dialog is modal; its properties must stay readable until the dataset and
				// layout are built.
				_patCaseReportDlg = new PatientCaseReport();
				_patCaseReportDlg.ShowDialog();

				// Only OK builds the report; any other result goes straight to clearing and
				// disposing the dialog.
				if (_patCaseReportDlg.DialogResult == DialogResult.OK)
				{
					_report = new PatTxCaseRpt();

					// This must run before FillPatCaseReportDataset, which reads
					// _patientBalanceForward when the same option is set.
					if (_patCaseReportDlg.PatientBalance)
					{
						_patientBalanceForward = new PatientBalanceForward(_pat.PatientId, _pat.GuarantorId);
					}

					if (_patCaseReportDlg.FamilyBalance)
					{
						_agingRec = new AgingRecord(_pat.GuarantorId);
					}
                
					//grab the printer from the db before doing FillReportDataset and FillDataSet
					//this allows us to pass the printer to MoveColumns

					string strPrintSetting = RegFuncs.GetAppSettingsString("CHART", "Printer", "");
					// Printer choice falls through three sources: the CHART/Printer app setting,
					// then the default PrintDocument printer, then the first installed printer. It
					// stays empty if all three are empty.
					if (strPrintSetting == "")
					{
						PrintDocument pd = new PrintDocument();
						strPrintSetting = pd.PrinterSettings.PrinterName;
						if (strPrintSetting == "")
						{
							if (PrinterSettings.InstalledPrinters.Count > 0)
							{
								strPrintSetting = PrinterSettings.InstalledPrinters[0];
							}
						}
					}
					// The printer is set before the fonts and column layout are applied to the
					// report.
					_report.PrintOptions.PrinterName = strPrintSetting;
                                       
					// The dataset must be filled before GetPrintPreviewDlg, which receives it
					// together with the report.
					FillPatCaseReportDataset();
                                      
					//Let's change the Crystal Report fonts to the correct locale font, if there are special Chinese characters:
					CRFontChanger.Launch(_report);

					//move the columns accodring to the state of the columns in the dlg
					MoveColumns(_report);

					// While the dialog is shown, a printer change in it raises OnRebuildReport,
					// which rebuilds the report for that printer; the handler is removed after the
					// preview or print ends.
					_printDlg = CR_Runner.GetPrintPreviewDlg(_patTxCaseDataset, _report);
					_printDlg.OnRebuildReport += new RebuildReport(_printDlg_OnRebuildReport);
                    
					// Displayed is set before the modal preview, and the rebuild handler may then
					// change it to Printed.
					if (_patCaseReportDlg.PrintPreview)
					{
						_printStatus = EPrintStatus.Displayed;
						_printDlg.ShowDialog();
					}
					else 
					{
						_printDlg.PrintToPrinter(0, 0, 0);
						_printStatus = EPrintStatus.Printed;
					}
					_printDlg.OnRebuildReport -= new RebuildReport(_printDlg_OnRebuildReport);

				}

				// Runs on both the OK and the cancel path. If an exception skips it, the
				// ClearMemory in finally still calls the dialog's ClearMemory.
				_patCaseReportDlg.ClearMemory();
				_patCaseReportDlg.Dispose();
			}
			catch (Exception e)
			{
				// Any exception ends the run, and the status returned is whatever had been set
				// before the throw.
				string strMsg = e.Message;
			}
			finally
			{
				// Always drops the dataset, tables, report and dialog, whatever the outcome.
				ClearMemory();
			}
        
			// _printStatus survives ClearMemory, so the status from this run is returned.
			return _printStatus;
		}
		/// <summary>
		/// determines if the case passes business rules for reporting
		/// </summary>
		/// <param name="theTxCase"></param>
		/// <returns></returns>
		private bool IncludeCase(TxCase theTxCase)
		{
			// Only recommended cases count, and never Rejected or Completed ones, whatever their
			// recommendation.
			bool bInlcude = theTxCase.IsRecommended;


			//don't show cases that are byting the dust or sucuessfully reached their goals
			if (theTxCase.Status == ECaseStatus.Rejected || theTxCase.Status == ECaseStatus.Completed)
			{
				bInlcude = false;
			}
			return bInlcude;
		}
		#endregion // End of Public Methods

		#region Event Handlers 

		/// <summary>
		/// Fills the dataset tables in this order: ReportData, PatientData, CaseData with
		/// ProcedureData, DisplayColumnData, TotalsData, PrimInsBenefits, SecInsBenefits and
		/// ReportOptions. Every table except CaseData and ProcedureData gets exactly one row. It
		/// relies on _pat, _patCaseReportDlg and, for the balance options, the objects created in
		/// RunReport.
		/// </summary>
		private void FillPatCaseReportDataset()
		{
			// Create table objects
			DataRow dr;
			DataRow drProcedure;

			// The estimate mode follows the dialog's dental-plan-maximum option and is reused for
			// every per-case estimator below.
			GuesEnums.GuestimateOptions geo = GuesEnums.GuestimateOptions.Default;
            
			if (!_patCaseReportDlg.UseDentalPlanMaximums)
			{
				geo = GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums;
			}

			// This estimator uses case 0 and serves only the total deductible; each case in the
			// loop gets its own estimator.
			IInsuranceEstimator insEstimate = new EstimateHelper(_pat.PatientId, 0, geo);
            
			
			_patTxCaseDataset = new PatTreatmentCaseDataset();
			_totalDeductible = insEstimate.GetPatTotalTxProcEstDeductible(0, false, false);

			_reportDataTable = _patTxCaseDataset.Tables["ReportData"];
			// The blank-row helpers set string columns to empty strings, so columns left
			// unassigned are never DBNull.
			DataRow rptDr = GetBlankReportDataRow();
			rptDr["Date"] = Utilities.GetDateString(DateTime.Today);
			rptDr["Provider"] = _pat.PrimaryProvider.Name_FMLT;
			rptDr["Phone"] = _pat.PrimaryProvider.Phone;
			rptDr["Address1"] = _pat.PrimaryProvider.Street;
			rptDr["Address2"] = _pat.PrimaryProvider.Street2;
			// A comma follows the city only when the city is present and the state or zip is too.
			// An empty city gives the space-separated form, with a leading space.
			if ( (_pat.PrimaryProvider.City.Length < 1) || ((_pat.PrimaryProvider.State.Length < 1) && (_pat.PrimaryProvider.Zip.Length < 1)) )
			{
				rptDr["CityStateZip"] = string.Format("{0} {1} {2}", _pat.PrimaryProvider.City, _pat.PrimaryProvider.State, _pat.PrimaryProvider.Zip); 
			}
			else
			{
				rptDr["CityStateZip"] = string.Format("{0}, {1} {2}", _pat.PrimaryProvider.City, _pat.PrimaryProvider.State, _pat.PrimaryProvider.Zip); 
			}

			rptDr["FeeSchedName"] = _patCaseReportDlg.FeeScheduleName;
         
			_reportDataTable.Rows.Add(rptDr);

			_patientDataTable = _patTxCaseDataset.Tables["PatientData"];
			DataRow patDr = GetBlankPatientDataRow();
			patDr["PatName"] = _pat.Name_LFM;
			patDr["Birthday"] = Utilities.GetDateString(_pat.BirthDate);
			patDr["ChartNum"] = _pat.ChartNumber;
			patDr["SSNum"] = _pat.SSN;

			_patientDataTable.Rows.Add(patDr);
			// The case list is refreshed before iteration so that cases added since it was loaded
			// are included.
			TreatmentCases tcs = _pat.Progress.TreatmentCases;

			//Refresh to handle possible new Default case added, etc
			tcs.Refresh();

			_CaseDataTable = _patTxCaseDataset.Tables["CaseData"];
			_procedureDataTable = _patTxCaseDataset.Tables["ProcedureData"];

			// Appointments are loaded only when column 7 (ShowApptDate) is shown; otherwise the
			// list stays null and GetApptDate returns DateTime.MinValue for every procedure.
			EntityCollection<ApptRecord> appointments = null;
			if (GetColumnShowState(7))
			{
				appointments = ApptRecord.GetAppointmentsForPatient(_pat.PatientId);
			}
			// Sequence number linking CaseData and ProcedureData rows. It goes up for every case,
			// filtered or not, so with three cases and the second filtered out the ids used are 1
			// and 3.
			int iCaseId = 0;

			foreach (TxCase txCase in tcs.AllCases)
			{
				iCaseId += 1;

				if (FilterCase(txCase))
				{
					// Each kept case gets an estimator for its own CaseId, so procedure estimates
					// are per case.
					insEstimate = new EstimateHelper(_pat.PatientId, txCase.CaseId, geo);
					
					bool bHasAnyProcs = false;
					// When more than one case is the default, the last one seen wins.
					if (txCase.IsDefaultCase)
					{
						_defaultCaseId = txCase.CaseId;
					}
                    
					string caseComment = txCase.Description;
					TxCaseStatusRecord[] statusHistory = txCase.StatusHistory.AsEnumerable().Reverse().ToArray(); // newest first

					// An empty status history gives Status "None" and blank LastUpdated and
					// Comment; otherwise entry 0 supplies all three.
					dr = GetBlankCaseDataRow();

					string str = txCase.Description;

					// Recommended cases in an alternate case set get a "* " prefix on their name.
					if ((null != txCase.AlternateCaseSet) && txCase.IsRecommended)
					{
						str = "* " + txCase.Description;
					}
                     
					dr["CaseName"] = str;

					if (statusHistory.Length == 0)
					{
						dr["Status"] = "None";
						dr["LastUpdated"] = string.Empty;
						caseComment = string.Empty;
					}
					else
					{
						dr["Status"] = statusHistory[0].Status.ToString();
						dr["LastUpdated"] = Utilities.GetDateString(statusHistory[0].ModifiedDate);
						caseComment = statusHistory[0].Comment;
					}
					
					dr["Priority"] = txCase.Priority.ToString();
					TxFinanceDescriptionRecord financeDescription = null;
					// A finance description is loaded only for a non-zero id; otherwise the
					// FinanceStatus column shows "None".
					if (txCase.FinanceDescId != 0)
					{
						financeDescription = new TxFinanceDescriptionRecord(txCase.FinanceDescId);
					}
					if (null != financeDescription)
					{
						dr["FinanceStatus"] = financeDescription.Description;
					}
					else
					{
						dr["FinanceStatus"] = "None";  
					}
					dr["AdjType"] = "?adjustment type";
					dr["AdjAmount"] = -200;
					dr["Comment"] = caseComment;

					// A null note is stored as an empty string.
					if (null == txCase.Note)
					{
						dr["CaseNote"] = string.Empty;
					}
					else
					{
						dr["CaseNote"] = txCase.Note;
					}
					dr["LinkedNames"] = tcs.GetAlternateCaseString(txCase, true);
                    
					dr["CaseId"] = iCaseId;
					// Sentinel date, year 9999. It becomes FirstProcDate when no procedure in the
					// case passes the filter.
					DateTime earliestDateThusFar = new DateTime(9999,1,1);

					foreach (IProgressItemContainer itemCont in txCase.FilteredProcedures)
					{
						// Null entries are skipped. The direct cast means every non-null item must
						// be a ProcedureContainer.
						ProcedureContainer procedure = (ProcedureContainer)itemCont;

						if (null != procedure)
						{
							if ( FilterProcedure(procedure) )
							{
								bHasAnyProcs = true;

								drProcedure = _procedureDataTable.NewRow();

								drProcedure["Date"] =  Utilities.GetDateString(procedure.CreateDate, true);
								drProcedure["ProcDate"] = Utilities.GetDateString(procedure.Date, true);
                              
								string visitString = string.Empty;

								// Numbers below 10 get a leading space, so 7 becomes " 7" and 12
								// stays "12", and text ordering matches numeric order up to 99.
								if (procedure.TxCaseVistNumber < 10)
									visitString = " ";
								visitString += procedure.TxCaseVistNumber.ToString();

								drProcedure["Visit"] = visitString;
								drProcedure["Tooth"] = procedure.ToothString;
								drProcedure["Surface"] = procedure.Surface;
								drProcedure["ProcCode"] = procedure.AdaCode;
								drProcedure["Provider"] = procedure.ProviderId;

								// The dialog option picks between the layman description and the
								// standard description of the procedure code.
								if (_patCaseReportDlg.AltDescriptions)
								{
									drProcedure["Description"] = procedure.GetProcedureCode().LaymanDescription;
								}
								else 
								{
									drProcedure["Description"] = procedure.GetProcedureCode().Description;
								}

								drProcedure["Fee"] = procedure.Amount;

								// only show procedures in the default case or estimated / recommended cases
								if ( IncludeCase(txCase) )
								{
									_totalFeeAmount = _totalFeeAmount + procedure.Amount;
								}

								// The estimator for this case supplies the primary and secondary
								// estimates and the patient portion.
								ProcedureEstData procEstData = insEstimate.GetProcedureEstData(procedure.ProcedureId);

								decimal primIns = procEstData.GetInsuranceEstimate(Common.Insurance.EInsurancePosition.Primary);
								decimal secIns = procEstData.GetInsuranceEstimate(Common.Insurance.EInsurancePosition.Secondary);

								//accomodate the case where the user doesn't want to 
								//see anything affected by the annual max
                           
								if (!_patCaseReportDlg.UseDentalPlanMaximums)
								{
									// With maximums ignored, both insurance estimates and
									// PatPortion come from the variants without the maximum.
									primIns = procEstData.GetInsuranceEstimateWOutMax(Common.Insurance.EInsurancePosition.Primary);
									secIns = procEstData.GetInsuranceEstimateWOutMax(Common.Insurance.EInsurancePosition.Secondary);
									drProcedure["PatPortion"] = procEstData.PatPortionWout;
								}
								else
								{
									drProcedure["PatPortion"] = procEstData.PatPortion;
								}

								// only show procedures in the default case or estimated / recommended cases
								if ( IncludeCase(txCase) )
								{
									//The pat porition equals the proc estimate without the annual max subtracted
									// otherwise it will double account
							
									_totalPatPayAmt = _totalPatPayAmt + (procedure.Amount - primIns - secIns);
									_totalInsPayment = _totalInsPayment + (primIns + secIns);
								}

								drProcedure["PrimIns"] = primIns;

								drProcedure["SecIns"] = secIns;

								//get fee schedule fee reporting enhancements
                    
								EntityCollection<FeeschedRecord> procCodesFeeSchedule = FeeschedRecord.LoadByCodeIdAndSchedId(procedure.ProcedureCodeId, _patCaseReportDlg.FeeScheduleNum);

								decimal amount;

								amount = 0;
								if ((null != procCodesFeeSchedule) && (procCodesFeeSchedule.Count > 0))
								{
									amount = procCodesFeeSchedule[0].Amount;
								}


								drProcedure["FeeAmt"] = amount;

								//grab the tx case number for any proc to play nice with the report
								drProcedure["CaseId"] = iCaseId;

								// DateTime.MinValue comes back when no appointment matches or
								// appointments were not loaded.
								DateTime prevApptDate = GetApptDate(procedure, appointments);
								drProcedure["ApptDate"] = Utilities.GetDateString(prevApptDate, true);

								_procedureDataTable.Rows.Add(drProcedure);

								//determine the earlies date for this case and store it
								//to be used for sorting
								if (earliestDateThusFar > procedure.Date)
									earliestDateThusFar = procedure.Date;
							}
						}
					}

					// A case with no procedure passing the filter still gets one blank procedure
					// row carrying its sequence id, so every case row has at least one matching
					// procedure row.
					if (bHasAnyProcs == false)
					{
						drProcedure = GetBlankProcedureDataRow();
						drProcedure["CaseId"] = iCaseId;
						_procedureDataTable.Rows.Add(drProcedure);
					}
					
					dr["FirstProcDate"] = earliestDateThusFar;

					_CaseDataTable.Rows.Add(dr);
				}
			}
            
			// Needed when every case was filtered out, leaving CaseData or ProcedureData empty.
			FillAnyNullTables();

			// Flags 0 to 11 follow the dialog's column metadata through GetColumnShowState; the
			// fee-schedule flag comes from a separate option.
			_displayColumnDataTable = _patTxCaseDataset.Tables["DisplayColumnData"];
			DataRow dcDr = _displayColumnDataTable.NewRow();
			dcDr["ShowDate"] = GetColumnShowState(0);
			dcDr["ShowVisit"] = GetColumnShowState(1);
			dcDr["ShowTooth"] = GetColumnShowState(2);
			dcDr["ShowSurface"] = GetColumnShowState(3);
			dcDr["ShowProcCode"] = GetColumnShowState(4);
			dcDr["ShowProvider"] = GetColumnShowState(5);
			dcDr["ShowDescription"] = GetColumnShowState(6);
			dcDr["ShowApptDate"] = GetColumnShowState(7);
			dcDr["ShowFee"] = GetColumnShowState(8);
			dcDr["ShowPatPortion"] = GetColumnShowState(9);
			dcDr["ShowPrimIns"] = GetColumnShowState(10);
			dcDr["ShowSecIns"] = GetColumnShowState(11);
            dcDr["ShowFeeSchedule"] = _patCaseReportDlg.FeeSchedule;
			_displayColumnDataTable.Rows.Add(dcDr);

			_TotalsDataTable = _patTxCaseDataset.Tables["TotalsData"];
			DataRow dataDr = _TotalsDataTable.NewRow();
			dataDr["TreatmentPlan"] = _totalFeeAmount;
			dataDr["EstPatPay"] = _totalPatPayAmt;
			dataDr["Deductible"] = _totalDeductible;
			dataDr["EstInsPay"] = _totalInsPayment;
			dataDr["Adjustments"] = -123;

			// _patientBalanceForward exists only when this same option was set in RunReport.
			if (_patCaseReportDlg.PatientBalance)
			{
				dataDr["PatBalance"] = _patientBalanceForward.GetPatBalanceForwardByDate(DateTime.Today);
			}
			else
			{
				dataDr["PatBalance"] = 0;
			}
            
			// Family balance is the sum of the four aging buckets; for example 10, 20, 0 and 5
			// give 35. A guarantor id of 0 gives 0.
			if (_patCaseReportDlg.FamilyBalance && null != _agingRec && _agingRec.GuarantorId != 0)
			{
				dataDr["FamBalance"] = _agingRec.Aging0to30 + _agingRec.Aging31to60 + _agingRec.Aging61to90 + _agingRec.Aging91plus;
			}
			else
			{
				dataDr["FamBalance"] = 0;
			}
			
			
			_TotalsDataTable.Rows.Add(dataDr);
            
			// Benefits come from a separate case-0 estimator with the Default options, independent of
			// the estimate mode chosen above.
			insEstimate = new EstimateHelper(_pat.PatientId, 0, GuesEnums.GuestimateOptions.Default);
			IInsuranceBenefits primInsB = insEstimate.GetInsuranceBenefits(_pat.PatientId, Common.Insurance.EInsurancePosition.Primary, false);
			IInsuranceBenefits secInsB = insEstimate.GetInsuranceBenefits(_pat.PatientId, Common.Insurance.EInsurancePosition.Secondary, false);
                
			_PrimInsBenDataTable = _patTxCaseDataset.Tables["PrimInsBenefits"];
			DataRow priDr = _PrimInsBenDataTable.NewRow();
			priDr["AnnualPlanBenefits"] = primInsB.AnnualPlanBenefitsRequirement;
			priDr["PaidBenefitsYTD"] = primInsB.EstPaidBenefitsYTD;
			priDr["PendingInsEstYTD"] = primInsB.PendingInsEstYTD;
			priDr["EstBenefitsRemaining"] = primInsB.EstBenefitsRemainingYTD;
                
			// A RenewMonth of 0 shows "NA" for the benefit expiry date.
			if(primInsB.RenewMonth != 0)
			{
				priDr["BenefitsExpire"] = Utilities.GetDateString(primInsB.BenefitsExpire);
			}
			else 
			{
				priDr["BenefitsExpire"] = "NA";
			}
			priDr["OwedYTD_Standard"] = primInsB.GetDeductibleOwedYTD(Common.Claims.EDeductibleType.Standard);
			priDr["OwedYTD_Preventive"] = primInsB.GetDeductibleOwedYTD(Common.Claims.EDeductibleType.Preventive);
			priDr["OwedYTD_Other"] = primInsB.GetDeductibleOwedYTD(Common.Claims.EDeductibleType.Other);

			// The company name is empty when the patient has no primary dental insurance.
			string insCompanyName = string.Empty;
			if (null != _pat.PrimaryDentalInsurance)
			{
				insCompanyName = _pat.PrimaryDentalInsurance.CompanyName;
			}
			priDr["PrimaryIns"] = insCompanyName;

			_PrimInsBenDataTable.Rows.Add(priDr);

			_SecInsBenDataTable = _patTxCaseDataset.Tables["SecInsBenefits"];
			DataRow secDr = _SecInsBenDataTable.NewRow();
			secDr["SAnnualPlanBenefits"] = secInsB.AnnualPlanBenefitsRequirement;
			secDr["SPaidBenefitsYTD"] = secInsB.EstPaidBenefitsYTD;
			secDr["SPendingInsEstYTD"] = secInsB.PendingInsEstYTD;
			secDr["SEstBenefitsRemaining"] = secInsB.EstBenefitsRemainingYTD;
                
			if(secInsB.RenewMonth != 0)
			{
				secDr["SBenefitsExpire"] = Utilities.GetDateString(secInsB.BenefitsExpire);
			}
			else 
			{
				secDr["SBenefitsExpire"] = "NA";
			}

			secDr["SOwedYTD_Standard"] = secInsB.GetDeductibleOwedYTD(Common.Claims.EDeductibleType.Standard);
			secDr["SOwedYTD_Preventive"] = secInsB.GetDeductibleOwedYTD(Common.Claims.EDeductibleType.Preventive);
			secDr["SOwedYTD_Other"] = secInsB.GetDeductibleOwedYTD(Common.Claims.EDeductibleType.Other);

			insCompanyName = string.Empty;
			if (null != _pat.SecondaryDentalInsurance)
			{
				insCompanyName = _pat.SecondaryDentalInsurance.CompanyName;
			}
			secDr["SecondaryIns"] = insCompanyName;

			_SecInsBenDataTable.Rows.Add(secDr);

			//ReportOptions table
			_reportOptionsDataTable = _patTxCaseDataset.Tables["ReportOptions"];
			DataRow repOptDr = _reportOptionsDataTable.NewRow();

			repOptDr["SubtotalsByVisit"] = _patCaseReportDlg.Subtotals;
			repOptDr["FinanceStatus"] = _patCaseReportDlg.FinanceStatus;
			repOptDr["PatBalance"] = _patCaseReportDlg.PatientBalance;
			repOptDr["FamilyBalance"] = _patCaseReportDlg.FamilyBalance;
            repOptDr["FeeSched"] = _patCaseReportDlg.FeeSchedule;
			// These three flags are the negation of the dialog's PatientSSN, PatChartNumber and
			// PatientBirthday properties.
			repOptDr["ShowSSN"] = !_patCaseReportDlg.PatientSSN;
			repOptDr["ShowChartNum"] = !_patCaseReportDlg.PatChartNumber;
			repOptDr["ShowBirthday"] = !_patCaseReportDlg.PatientBirthday;


			// The label text for the SSN field comes from a region-specific lookup.
			repOptDr["SSNtext"] = RegionSpecificStringGetter.GetTINStringForReports(true);
			

			_reportOptionsDataTable.Rows.Add(repOptDr);
		}		

		/// <summary>
		/// Determines the appointment date of the procedure from the appointments
		/// </summary>
		/// <param name="procedure"></param>
		/// <param name="appointments"></param>
		/// <returns></returns>
		private DateTime GetApptDate(ProcedureContainer procedure, EntityCollection<ApptRecord> appointments)
		{
			// Scans every appointment that lists the procedure's id. For a completed procedure the
			// result is the procedure's own date. Otherwise it is the earliest future appointment
			// found by GetNextFutureApptDate. The result stays DateTime.MinValue when no
			// appointment matches or the status is neither completed nor treatment plan A, B or C.
			DateTime apptDate = DateTime.MinValue;
			DateTime nextFuturApptDate = DateTime.MaxValue;
			ApptRecord apptRecord = null;

			if(null != appointments)
			{
				for(int i = 0; i < appointments.Count; i++)
				{
					apptRecord = appointments[i];
					if(GetProcedureIds(apptRecord).Contains(procedure.ProcedureId))
					{
						if(procedure.ChartStatus == EChartStatus.Completed)
						{
							apptDate = procedure.Date;
						}
						else
						{
							// nextFuturApptDate is passed by ref and survives the loop, so the
							// scan inside runs only for the first matching appointment.
							GetNextFutureApptDate(ref nextFuturApptDate, appointments, procedure);
							if(nextFuturApptDate != DateTime.MaxValue)
							{
								apptDate = nextFuturApptDate;
							}
						}
					}
				}
			}
			
			return apptDate;
		}

		/// <summary>
		/// Finds the earliest future appointment date of the procedure
		/// </summary>
		/// <param name="nextFuturApptDate"></param>
		/// <param name="appointments"></param>
		/// <param name="procedure"></param>
		private void GetNextFutureApptDate(ref DateTime nextFuturApptDate, EntityCollection<ApptRecord> appointments, ProcedureContainer procedure)
		{
			// A date found on an earlier call is kept, and the scan is skipped.
			if(nextFuturApptDate != DateTime.MaxValue)
			{
				return;
			}

			ApptRecord appointment = null;
			int i;
			DateTime apptTime = DateTime.MinValue;

			// Only appointments listing the procedure count; a single scan considers all of them.
			for (i = 0; i < appointments.Count; i++)
			{
				appointment = appointments[i];
				
				if(GetProcedureIds(appointment).Contains(procedure.ProcedureId))
				{
					// Only treatment-plan statuses A, B and C are looked up; any other status
					// leaves the date at MaxValue.
					if (procedure.ChartStatus == EChartStatus.TreatmentPlanA ||
						procedure.ChartStatus == EChartStatus.TreatmentPlanB ||
						procedure.ChartStatus == EChartStatus.TreatmentPlanC)
					{
						// Combines the appointment's date with its time of day so the comparison
						// with DateTime.Now is exact.
						apptTime = new DateTime(appointment.Date.Year, appointment.Date.Month, appointment.Date.Day, appointment.Time.Hours,
							appointment.Time.Minutes, appointment.Time.Seconds);
                               
						// Keeps the earliest appointment time that is strictly later than now.
						if( apptTime > DateTime.Now && apptTime < nextFuturApptDate)
						{
							nextFuturApptDate = apptTime;
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Determines what procedures are on what appts
		/// </summary>
		/// <param name="_record"></param>
		/// <returns></returns>
		public List<int> GetProcedureIds(ApptRecord _record)
		{
			// Collects the non-zero CodeId1 to CodeId20 fields in order; duplicates are kept. The
			// result is matched against procedure ids.
			List<int> _ids = new List<int>();
			if (_record.CodeId1 != 0) { _ids.Add(_record.CodeId1); }
			if (_record.CodeId2 != 0) { _ids.Add(_record.CodeId2); }
			if (_record.CodeId3 != 0) { _ids.Add(_record.CodeId3); }
			if (_record.CodeId4 != 0) { _ids.Add(_record.CodeId4); }
			if (_record.CodeId5 != 0) { _ids.Add(_record.CodeId5); }
			if (_record.CodeId6 != 0) { _ids.Add(_record.CodeId6); }
			if (_record.CodeId7 != 0) { _ids.Add(_record.CodeId7); }
			if (_record.CodeId8 != 0) { _ids.Add(_record.CodeId8); }
			if (_record.CodeId9 != 0) { _ids.Add(_record.CodeId9); }
			if (_record.CodeId10 != 0) { _ids.Add(_record.CodeId10); }
			if (_record.CodeId11 != 0) { _ids.Add(_record.CodeId11); }
			if (_record.CodeId12 != 0) { _ids.Add(_record.CodeId12); }
			if (_record.CodeId13 != 0) { _ids.Add(_record.CodeId13); }
			if (_record.CodeId14 != 0) { _ids.Add(_record.CodeId14); }
			if (_record.CodeId15 != 0) { _ids.Add(_record.CodeId15); }
			if (_record.CodeId16 != 0) { _ids.Add(_record.CodeId16); }
			if (_record.CodeId17 != 0) { _ids.Add(_record.CodeId17); }
			if (_record.CodeId18 != 0) { _ids.Add(_record.CodeId18); }
			if (_record.CodeId19 != 0) { _ids.Add(_record.CodeId19); }
			if (_record.CodeId20 != 0) { _ids.Add(_record.CodeId20); }
			return _ids;
		}

		/// <summary>
		/// Gets the column state by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private bool GetColumnShowState(int index)
		{
			// A column counts as shown only when its state is Undefined; any other state hides it.
			// The index must be within the dialog's column metadata.
			DUGMetaDataElement dge = (DUGMetaDataElement)_patCaseReportDlg.ColumnMetaData[index];
			bool showState = false;
			
			if(dge.ColumnState == EDefaultColumnState.Undefined)
			{
				showState = true;
			}

			return showState;
		}

		/// <summary>
		/// Determines what cases can stay and what cases can go (i.e. returns the cases that can be displayed)
		/// </summary>
		/// <param name="caseRecord"></param>
		/// <returns></returns>
		private bool FilterCase(TxCase caseRecord)
		{
			// A case passes when its finance expiration date is within ExpDateFrom to ExpDateTo,
			// both ends included. Its priority and status must also be selected unless the
			// matching "All" option is set. Each later check runs only while the case is still
			// passing.
			bool toReturn = true;

			if (caseRecord.FinanceExpirationDate < _patCaseReportDlg.ExpDateFrom)
			{
				toReturn = false;
			}

			if (toReturn)
			{
				if (caseRecord.FinanceExpirationDate > _patCaseReportDlg.ExpDateTo)
				{
					toReturn = false;
				}
			}

			if (toReturn)
			{
				if (!_patCaseReportDlg.CasePriorityAll)
				{
					toReturn = _patCaseReportDlg.CasePriorityItemSelected(caseRecord.Priority);
				}
			}

			if (toReturn)
			{
				if (!_patCaseReportDlg.CaseStatusAll)
				{
					toReturn = _patCaseReportDlg.IsCaseStatusSelected(caseRecord.Status);
				}
			}
			return toReturn;
		}

		/// <summary>
		/// Determines what procedures can stay and what procedures can go (i.e. returns the procedures that can be displayed)
		/// </summary>
		/// <param name="procedure"></param>
		/// <returns></returns>
		private bool FilterProcedure(ProcedureContainer procedure)
		{
			// The date tested is the entry date or the procedure date, as the dialog chooses. Both
			// range checks include their end dates.
			bool toReturn = true;
			DateTime entryOrProc;

			if (_patCaseReportDlg.EntryDate)
			{
				entryOrProc = procedure.CreateDate;
			}
			else
			{
				entryOrProc = procedure.Date;
			}

			if (entryOrProc < _patCaseReportDlg.ProcDateFrom)
			{
				toReturn = false;
			}

			if (entryOrProc > _patCaseReportDlg.ProcDateTo)
			{
				toReturn = false;
			}

			// Provider bounds are skipped when they equal the localized "AllString". Otherwise
			// comparison ignores case, so ProviderFrom "B" excludes provider "a" because
			// Compare("B", "a", true) is above zero.
			if (_patCaseReportDlg.ProviderFrom != StringManager.GetString("AllString"))
			{
				if (string.Compare(_patCaseReportDlg.ProviderFrom, procedure.ProviderId, true) > 0)
				{
					toReturn = false;
				}
			}

			if (_patCaseReportDlg.ProviderTo != StringManager.GetString("AllString"))
			{
				if (string.Compare(_patCaseReportDlg.ProviderTo, procedure.ProviderId, true) < 0)
				{
					toReturn = false;
				}
			}


			// Filter Completed Procedures
			if (toReturn && procedure.ChartStatus == EChartStatus.Completed && _patCaseReportDlg.ExcludeCompleted)
			{
				toReturn = false;
			}
			
			return toReturn;
		}

	    /// <summary>
	    /// Rebuilds the report for a printer chosen in the preview. It closes the old report and
	    /// builds a new one with the fonts and column layout, binds it to the dataset already
	    /// filled, and hands it to the dialog. It does nothing once either dialog has been cleared.
	    /// </summary>
	    private void _printDlg_OnRebuildReport(string printerName)
		{
			if ( (null != _printDlg) && (null != _patCaseReportDlg) )
			{
                if (null != _report)
                {
                    _report.Close();
                }

				_report = new PatTxCaseRpt();
				_report.PrintOptions.PrinterName = printerName;

				//Let's change the Crystal Report fonts to the correct locale font, if there are special Chinese characters:
				CRFontChanger.Launch(_report);


                //move the columns accodring to the state of the columns in the dlg
				MoveColumns(_report);
				_report.SetDataSource(_patTxCaseDataset);
				_printDlg.InternalReport = _report;
				_printStatus = EPrintStatus.Printed;
			}
		}

		/// <summary>
		/// Move the columns of the PatCaseHistory report sections if any column is turned off.
		/// </summary>
		/// <param name="report"></param>
		private void MoveColumns(PatTxCaseRpt report)
		{
			#region Header Columns
			// The two arrays hold the same 14 header columns in the same order, the "h" objects
			// from Section8 and the "r" objects from Section3. Entry k in one matches entry k in
			// the other.
			ReportObjects nhCols = _report.Section8.ReportObjects;
			ReportObject[] newHeaderColumns = { nhCols["hProcDate"], nhCols["hEntryDate"], nhCols["hVisit"], nhCols["hTooth"],
											 nhCols["hSurface"], nhCols["hCode"],nhCols["hProv"], nhCols["hDescription"],
											 nhCols["hApptDate"],nhCols["hFee"],nhCols["hPat"],nhCols["hPrimIns"],
											 nhCols["hSecIns"], nhCols["hFeeName"]};

			ReportObjects headerColumns = _report.Section3.ReportObjects;
			ReportObject[] oldHearderColumns = { headerColumns["rProcDate"], headerColumns["rEntryDate"], headerColumns["rVisit"], headerColumns["rTooth"],
											 headerColumns["rSurface"], headerColumns["rCode"], headerColumns["rProv"], headerColumns["rDescription"],
											 headerColumns["rApptDate"], headerColumns["rFee"], headerColumns["rPat"], headerColumns["rPrimIns"],
											 headerColumns["rSecIns"], headerColumns["rFeeName"]};
			#endregion // Header Columns

			#region Case Headers
           
			ReportObjects caseHeaderColumns = _report.Section10.ReportObjects;
			#endregion

			#region Detail Columns
			ReportObjects detailColumns = _report.Section7.ReportObjects;
			#endregion

			// Layout starts at one and a half spacer widths; a 100-wide spacer gives a start of
			// 150.
			int spacing = headerColumns["Spacer"].Width;
			int newLeft = spacing + spacing/2; //Adding extra space for left locked column.
			int FeeScheduleIndex = 12;
			int FeeScheduleSpacingIndex = 30;

			//dges (column state and names) from the dlg needed to determine which columns are off/on
			DUGMetaData dges = _patCaseReportDlg.ColumnMetaData.DeepClone();

			EDefaultColumnState ecs = EDefaultColumnState.Undefined;
			if (!_patCaseReportDlg.FeeSchedule)
			{
				ecs = EDefaultColumnState.Hide;
			}
			
			// The added element is hidden unless the fee-schedule option is set.
			dges.Add(new DUGMetaDataElement("FeeSchedule", "Fee Schedule", ecs, FeeScheduleIndex, FeeScheduleSpacingIndex));
			
			
			// Metadata element i drives report column i + 1, so the clone with its added element
			// may hold at most 13 entries for the 14-entry arrays.
			int[] oldColumnIndexes = new int[dges.Count];
			int[] originXs = new int[dges.Count];
			int i = 0;
			int defaultRptHeaderCol = 7;
			int defaultRptCaseHeaderCol = 7;
			int defaultRptDetailCol = 8;
			int defaultRptTotalCol = 0;

			// Width difference between the first case-header object and header entry 7; it offsets
			// that object from entry 7's left edge.
			int labelxOffset = caseHeaderColumns[0].Width - oldHearderColumns[defaultRptCaseHeaderCol].Width;
			int oldIndexIncr = 0;

			// First pass: each hidden element's column width goes to header entry 7 in both
			// arrays. From entry 7 onward the width also goes to the first case-header and detail
			// objects. Hiding element 0 also adds entry 0's width to all four.
			for (i = 0; i < dges.Count; i++)
			{
				DUGMetaDataElement dge = (DUGMetaDataElement)dges[i];
				oldIndexIncr = i + 1;
				bool showState = false;

				if (dge.ColumnState == EDefaultColumnState.Undefined)
				{
					showState = true;
				}

				if (!showState)
				{
					newHeaderColumns[defaultRptHeaderCol].Width = newHeaderColumns[defaultRptHeaderCol].Width + newHeaderColumns[oldIndexIncr].Width;
					oldHearderColumns[defaultRptCaseHeaderCol].Width = oldHearderColumns[defaultRptCaseHeaderCol].Width + oldHearderColumns[oldIndexIncr].Width;
					if (oldIndexIncr >= defaultRptCaseHeaderCol)
					{
						caseHeaderColumns[defaultRptTotalCol].Width = caseHeaderColumns[defaultRptTotalCol].Width + oldHearderColumns[oldIndexIncr].Width;
						detailColumns[defaultRptTotalCol].Width = detailColumns[defaultRptTotalCol].Width + oldHearderColumns[oldIndexIncr].Width;
					}
					if (i == 0)
					{
						newHeaderColumns[defaultRptHeaderCol].Width = newHeaderColumns[defaultRptHeaderCol].Width +
							newHeaderColumns[defaultRptTotalCol].Width;
						oldHearderColumns[defaultRptCaseHeaderCol].Width = oldHearderColumns[defaultRptCaseHeaderCol].Width + oldHearderColumns[defaultRptTotalCol].Width;
						caseHeaderColumns[defaultRptTotalCol].Width = caseHeaderColumns[defaultRptTotalCol].Width + oldHearderColumns[defaultRptTotalCol].Width;
						detailColumns[defaultRptTotalCol].Width = detailColumns[defaultRptTotalCol].Width + oldHearderColumns[defaultRptTotalCol].Width;
					}
				}

				// OriginX is kept per element for the reordering pass below.
				originXs[i] = dge.OriginX;

				oldColumnIndexes[i] = i;
			}

			// Inverts OriginX into display order: oldColumnIndexes[i] becomes the element whose
			// OriginX is i. OriginX values 1, 0, 2 give 1, 0, 2, and a position no element claims
			// keeps its own index.
			int n = 0;
			for (i = 0; i < dges.Count; i++)
			{
				for (n = 0; n < dges.Count; n++)
				{
					if (originXs[n] == i)//Orginx's are starting from the left most column back to the right most which is equal to an index starting from the
												//the left most column back to the right most.
					{
						oldColumnIndexes[i] = n;
					}
				}
			}

			int caseSectionColumnsIndex = 0;
			int caseSectionDetailColIndex = 0;
           
			// Third pass lays out the shown columns left to right in display order. Each gets
			// newLeft, which then moves on by its width plus one spacer.
			for (i = 0; i < dges.Count; i++)
			{
				oldIndexIncr = oldColumnIndexes[i] + 1;
				DUGMetaDataElement dge = (DUGMetaDataElement)dges[oldColumnIndexes[i]];

				//the order of the metadata elements in the dlg are in an order that represents the actuall column order.
				//For example, the first mdge and the first index of the dges represents the left most column.
				bool showState = false;

				if (dge.ColumnState == EDefaultColumnState.Undefined)
				{
					showState = true;
				}

				if (showState)
				{
					// When element 0 is shown, report column 0 is placed first. An extra spacer
					// follows it only when entry date is off.
					if (oldColumnIndexes[i] == 0)
					{
						newHeaderColumns[0].Left = newLeft;
						oldHearderColumns[0].Left = newLeft;
						newLeft = newLeft + newHeaderColumns[0].Width;
						if (!_patCaseReportDlg.EntryDate)
						{
							newLeft = newLeft + spacing;
						}
					}

					newHeaderColumns[oldIndexIncr].Left = newLeft;
					//the old indexes are computed with a +1 incr becuase the first column in the dges is always the New Lcok
					//which is not represented in the report.

					oldHearderColumns[oldIndexIncr].Left = newLeft;
					//the old indexes are computed with a +1 incr becuase the first column in the dges is always the New Lcok
					//which is not represented in the report.
					caseSectionColumnsIndex = oldIndexIncr - defaultRptDetailCol;
					caseSectionDetailColIndex = oldIndexIncr - defaultRptDetailCol;

					if (caseSectionColumnsIndex >= 1 && caseSectionColumnsIndex < caseHeaderColumns.Count)
					{
						caseHeaderColumns[caseSectionColumnsIndex].Left = newLeft;
					}
					if (caseSectionColumnsIndex == -1)
					{
						labelxOffset = caseHeaderColumns[0].Width - oldHearderColumns[defaultRptCaseHeaderCol].Width;

						caseHeaderColumns[defaultRptTotalCol].Left = oldHearderColumns[defaultRptCaseHeaderCol].Left;
						caseHeaderColumns[defaultRptTotalCol].Left -= labelxOffset;
					}

					if (caseSectionDetailColIndex >= 1 && caseSectionDetailColIndex < detailColumns.Count)
					{
						detailColumns[caseSectionDetailColIndex].Left = newLeft;
					}
					if (caseSectionDetailColIndex == -1)
					{
						labelxOffset = caseHeaderColumns[0].Width - oldHearderColumns[defaultRptCaseHeaderCol].Width;

						detailColumns[defaultRptTotalCol].Left = oldHearderColumns[defaultRptCaseHeaderCol].Left;
						detailColumns[defaultRptTotalCol].Left -= labelxOffset;
					}

					newLeft = newLeft + newHeaderColumns[oldIndexIncr].Width;

					newLeft = newLeft + spacing;

				}
			}

			//right align fee amounts
			FieldObject previousForU = (FieldObject) oldHearderColumns[9];
			previousForU.Left = oldHearderColumns[9].Left;
			previousForU.Left = previousForU.Left + 55;

			// With entry date chosen, entries 0 and 1 swap their left positions in both arrays;
			// the Section3 entry 0 gets one extra spacer.
			if (_patCaseReportDlg.EntryDate)
			{
				int tmp = newHeaderColumns[0].Left;
				newHeaderColumns[0].Left = newHeaderColumns[1].Left;
				newHeaderColumns[1].Left = tmp;

				tmp = oldHearderColumns[0].Left;
				oldHearderColumns[0].Left = oldHearderColumns[1].Left + spacing;
				oldHearderColumns[1].Left = tmp;
			}
		}
		

		/// <summary>
		/// Generates a blank report data row
		/// </summary>
		/// <returns></returns>
		private DataRow GetBlankReportDataRow()
		{
			// Every string column starts as an empty string.
			DataRow blankRow = _reportDataTable.NewRow();

			blankRow["Date"] = string.Empty;
			blankRow["Provider"] = string.Empty;
			blankRow["Phone"] = string.Empty;
			blankRow["Address1"] = string.Empty;
			blankRow["Address2"] = string.Empty;
			blankRow["CityStateZip"] = string.Empty;
			blankRow["FeeSchedName"] = string.Empty;

			return blankRow;
		}

		/// <summary>
		/// Generates a blank patient data row
		/// </summary>
		/// <returns></returns>
		private DataRow GetBlankPatientDataRow()
		{
			DataRow blankRow = _patientDataTable.NewRow();

			blankRow["PatName"] = string.Empty;
			blankRow["Birthday"] = string.Empty;
			blankRow["ChartNum"] = string.Empty;
			blankRow["SSNum"] = string.Empty;

			return blankRow;
		}

		/// <summary>
		/// Generates a blank case data row
		/// </summary>
		/// <returns></returns>
		private DataRow GetBlankCaseDataRow()
		{
			// FirstProcDate starts at DateTime.MaxValue and CaseId at 0; the case loop overwrites
			// both.
			DataRow blankRow = _CaseDataTable.NewRow();

			blankRow["CaseName"] = string.Empty;
			blankRow["Status"] = string.Empty;
			blankRow["LastUpdated"] = string.Empty;
			blankRow["Priority"] = string.Empty;
			blankRow["FinanceStatus"] = string.Empty;
			blankRow["AdjType"] = string.Empty;
			blankRow["AdjAmount"] = 0;
			blankRow["Comment"] = string.Empty;
			blankRow["CaseNote"] = string.Empty;
			blankRow["LinkedNames"] = string.Empty;
			blankRow["CaseId"] = 0;
			blankRow["FirstProcDate"] = DateTime.MaxValue;

			return blankRow;
		}

		/// <summary>
		/// Generates a blank procedure data row
		/// </summary>
		/// <returns></returns>
		private DataRow GetBlankProcedureDataRow()
		{
			// CaseId starts at _defaultCaseId; the case loop overwrites it with the case sequence
			// number, while FillAnyNullTables keeps it.
			DataRow blankRow = _procedureDataTable.NewRow();
			blankRow["Date"] = string.Empty;
			blankRow["ProcDate"] = string.Empty;
			blankRow["Visit"] = string.Empty;
			blankRow["Tooth"] = string.Empty;
			blankRow["Surface"] = string.Empty;
			blankRow["ProcCode"] = string.Empty;
			blankRow["Provider"] = string.Empty;
			blankRow["Description"] = string.Empty;
			blankRow["Fee"] = 0;
			blankRow["PatPortion"] = 0;
			blankRow["PrimIns"] = 0;
			blankRow["SecIns"] = 0;
			blankRow["FeeAmt"] = 0;
			blankRow["CaseId"] = _defaultCaseId;
			blankRow["ApptDate"] = string.Empty;
		
			return blankRow;
		}

		/// <summary>
		/// Fills empty tables so we don't have any display errors when the tables are empty.
		/// </summary>
		private void FillAnyNullTables()
		{
			// Makes sure both tables have at least one row; when every case is filtered out, each
			// gets a single blank row.
			if (_procedureDataTable.Rows.Count == 0)
				_procedureDataTable.Rows.Add(GetBlankProcedureDataRow());

			if (_CaseDataTable.Rows.Count == 0)
				_CaseDataTable.Rows.Add(GetBlankCaseDataRow());
		}
		#endregion // End of Event Handlers 
	}
}
