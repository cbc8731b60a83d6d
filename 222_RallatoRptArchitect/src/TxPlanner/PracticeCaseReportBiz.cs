/*
 * Builds and prints or previews a practice-wide treatment case report. RunReport shows the options
 * dialog, then FillPracticeCaseDataset loads the treatment cases through a filter and walks
 * patients, cases and procedures. Along the way it fills the typed dataset's patient, case,
 * procedure and case history tables, gets insurance estimates per procedure and keeps running
 * counters. The title, option and statistics rows are added only after that loop finishes. The
 * options dialog, dataset and Crystal report object are held in fields, so the print preview's
 * rebuild handler can bind a new report to the same dataset when the printer changes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;

using Rallato.RptArchitect.Treatment;
using Rallato.Common.Reports;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist.Progress.Items;
using InsEstimator;
using Rallato.PORep.TreatmentPlan;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.PORep.Misc;
using Rallato.PORep.Finance;
using Rallato.PORep.Progress;
using Rallato.Common.Insurance;
using Rallato.Common.TxPresenter;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.Common;
using Rallato.crPrint;
using Rallato.RptArchitect.crRpts;
using Rallato.Shared.Nondb;

namespace Rallato.RptArchitect.TxPlanner
{
  public partial class PracticeCaseReportBiz
  {
    /// <summary>
    /// Running statistics for one dataset fill. FillPracticeCaseDataset resets them all, and
    /// FillPracticeStats turns them into the stats row, so they only hold meaningful values between
    /// those two calls.
    /// </summary>
    private decimal _totalTxPlannedAmount;  
    private int _totalTxPlannedCases;       
    private int _totalPatientsWithCases;    
    private int _totalPatientsWithScheduledCases;
    private int _referredCases;
    private int _completedCases;
    private int _preAuthorizedCases;
    private int _acceptedCases;

    private PrintPreviewDlg _printDlg;                       /// Custom print preview dialog, used to rebuild the report if user changes printer.
    private PracticeCaseDataset _practiceCaseDataset;        /// Types dataset containing all the report parameters.
    private DataTable _caseHistoryDataTable;                 /// Types dataset table for case history section.
    private DataTable _procedureDataTable;                   /// Types dataset table for procedures section.
    private DataTable _caseDataTable;                        /// Types dataset table for case section.
    private DataTable _patientDataTable;                     /// Types dataset table for patient section.
    private DataTable _titleDataTable;                       /// Types dataset table for report title.
    private DataTable _reportDataTable;                      /// Types dataset table for report options.
    private DataTable _practiceStatsDataTable;               /// Types dataset table for practice stats section.
    private PracticeCaseRpt	_practiceCaseReport;             /// Treatment Plan Crystal Report object.
    /// <summary>
    /// A fresh empty table is created at the start of each RunReport call.
    /// </summary>
    private Hashtable _patIdHashTable;
    /// <summary>
    /// Appointments for _currentPatientId, loaded by GetSecheduledData and searched by
    /// IsProcScheduled.
    /// </summary>
    private EntityCollection<ProcAppointment> _apptCollection; /// the retrieved collection of appointments.
    /// <summary>
    /// Cache key for _apptCollection. It starts at 0 and is not reset between runs, so a later run
    /// for the same patient reuses the loaded appointments.
    /// </summary>
    private int   _currentPatientId;                         /// patient whose appointments are currently loaded.

    private EPrintStatus _printStatus;  /// Signifies if the user cancelled or completed the print job
    private AbortDialog _abortDialog;   /// Dialog to warn user of long-running process.
    /// <summary>
    /// Options dialog for the current run. Nearly every filter and formatting method reads its
    /// choices, so it must be set by RunReport before any of them run.
    /// </summary>
    private PracticeCaseReport _pracCaseReportDlg;

    /// <summary>
    /// Creates the abort dialog once; each run reuses that single instance.
    /// </summary>
    public PracticeCaseReportBiz()
    {
      _pracCaseReportDlg = null;
      _practiceCaseDataset = null;
      _practiceCaseReport  = null;
      _practiceStatsDataTable = null;
      _totalTxPlannedAmount  = 0.0m;
      _totalTxPlannedCases   = 0;
      _apptCollection = null;
      _currentPatientId = 0;
      _printStatus = EPrintStatus.UnPrinted;
      _abortDialog = new AbortDialog();
    }

    /// <summary>
    /// Main section of the report.
    /// </summary>
    /// <returns>The status of the print job.</returns>
    public EPrintStatus RunReport()
    {
      // Any exception is caught below and logged to the console instead of reaching the caller.
      try
      {
        // The status is reset on every run, so a cancelled dialog reports UnPrinted rather
        // than the result of an earlier run.
        _printStatus = EPrintStatus.UnPrinted;
        // The options dialog is created anew on each run, so choices made in an earlier run do not
        // carry over.
        _patIdHashTable = new Hashtable();
        _pracCaseReportDlg = new PracticeCaseReport();
        _pracCaseReportDlg.ShowDialog();
        if (_pracCaseReportDlg.DialogResult == DialogResult.OK)  // cancel if not OK
        {
          _practiceCaseReport = new PracticeCaseRpt();

          // False means the user aborted loading or processing; no report is shown and the finally
          // block still closes the report object.
          if (!FillPracticeCaseDataset())  
          {
            return EPrintStatus.UnPrinted;
          }

          // Printer choice falls back in order: the stored CHART printer setting, then the system
          // default from a new PrintDocument, then the first installed printer. If all three are
          // empty, the report is given an empty printer name.
          string defaultPrinterName = RegFuncs.GetAppSettingsString("CHART", "Printer", "");
          if(defaultPrinterName == "")
          {
            PrintDocument pd = new PrintDocument();
            defaultPrinterName = pd.PrinterSettings.PrinterName;
            if(defaultPrinterName == "" && PrinterSettings.InstalledPrinters.Count>0)
            {
              defaultPrinterName = PrinterSettings.InstalledPrinters[0];
            }
          }

          _practiceCaseReport.PrintOptions.PrinterName = defaultPrinterName;
          // Fonts and the column layout are adjusted before the dialog gets the report, because
          // the rebuild handler repeats the same two steps on a new report object.
          CRFontChanger.Launch(_practiceCaseReport);
          MoveColumns(_practiceCaseReport);

          _printDlg = new PrintPreviewDlg(_practiceCaseDataset, _practiceCaseReport);
          // The handler is attached only while the preview or print call runs and is removed
          // afterwards. Removing with a new delegate works because delegates compare equal when
          // their target and method match.
          _printDlg.OnRebuildReport += new RebuildReport(_printDlg_OnRebuildReport);
          if (_pracCaseReportDlg.PrintPreview)
          {
            // The status is set before the preview is shown, so a rebuild during preview can still
            // change it to Printed.
            _printStatus = EPrintStatus.Displayed;
            _printDlg.PreviewReport();
          }
          else
          {
            _printDlg.PrintToPrinter(0, 0, 0);
            _printStatus = EPrintStatus.Printed;
          }
          _printDlg.OnRebuildReport -= new RebuildReport(_printDlg_OnRebuildReport);
          _practiceCaseReport.Dispose();
        }
      }
      catch(Exception exc)
      {
        // On failure the abort dialog is closed and the last status set is returned. This is
        // UnPrinted unless preview or printing had already started.
        Console.WriteLine("Error in PracticeCaseReportBiz:"+exc.Message);
        _abortDialog.CloseDialog();
      }
      finally
      {
        if(_practiceCaseReport != null)
        {
          _practiceCaseReport.Close();		// this will cause report processor to abort
          _practiceCaseReport = null;				// just in case
        }
      }
      return _printStatus;
    }

    /// <summary>
    /// Sums the cases of every loaded treatment, including patients that are later skipped by
    /// status. Example: three patients with 2, 0 and 4 cases give 6.
    /// </summary>
    private int CalcTotalCases(TreatmentCases[] allTreatments)
    {
      int retNum = 0;
      foreach(TreatmentCases treatment in allTreatments)
      {
        retNum += treatment.AllCases.Count;
      }
      return retNum;
    }

    /// <summary>
    /// When the dialog asks for all statuses, only Inactive, NonPatient and Patient pass, and any
    /// other status is still excluded. Otherwise the dialog's own status selection decides.
    /// </summary>
    private bool ShouldPatientBeIncluded(EPatientStatus patStatus)
    {
      if (_pracCaseReportDlg.PatientStatusAll)
      {
        if((patStatus == EPatientStatus.Inactive) || (patStatus == EPatientStatus.NonPatient) || (patStatus == EPatientStatus.Patient))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        if(_pracCaseReportDlg.IsPatientStatusSelected(patStatus))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Returns false only when the user aborts. Row order matters: the procedure rows and estimate
    /// totals for a case are built before its case row, because AddCaseToDataSet reads the finished
    /// GroupInsEstTotals.
    /// </summary>
    private bool FillPracticeCaseDataset()
    {
      // initialize stats fields
      _totalTxPlannedAmount = decimal.Zero;
      _totalTxPlannedCases = 0;
      _totalPatientsWithCases = 0;
      _totalPatientsWithScheduledCases = 0;
      _referredCases = 0;
      _completedCases = 0;
      _preAuthorizedCases = 0;
      _acceptedCases = 0;
      // A new dataset is created on every fill, so rows from an earlier run never mix with this
      // one. The table fields below point into this dataset.
      _practiceCaseDataset = new PracticeCaseDataset();
      _caseHistoryDataTable = _practiceCaseDataset.Tables["CaseHistory"];
      _procedureDataTable = _practiceCaseDataset.Tables["ProcedureData"];
      _caseDataTable = _practiceCaseDataset.Tables["RxCasesData"];
      _titleDataTable = _practiceCaseDataset.Tables["TitleData"]; 
      _reportDataTable = _practiceCaseDataset.Tables["ReportOptions"];
      _patientDataTable = _practiceCaseDataset.Tables["PatientData"];
      _practiceStatsDataTable = _practiceCaseDataset.Tables["PracticeStats"];

      _abortDialog.RunAbortDialog(2, "");
      // The filter built from the dialog is applied during loading, and the abort dialog is passed
      // in so the user can cancel while cases load.
      TreatmentCases[] validTreatments = TxTreatmentPraticeLoader.LoadPraticeCasesByFilter(GetTxTreatmentPraticeFilter(), _abortDialog);
      if(_abortDialog.UserAborted())
      {
          // dont show tx user canceled they knew that
          return false;
      }

      int numProcessedCases = 0;
      int numTotalCases = CalcTotalCases(validTreatments);
      // The progress dialog is reset to count patients, while the status text below counts cases.
      _abortDialog.ResetAbortDlg(validTreatments.Length, StringManager.GetString("Practice Treatment Case Report"));
      string statusString = string.Empty;

      foreach(TreatmentCases treatment in validTreatments)
      {
        // Iterate through valid patient records.
        if(ShouldPatientBeIncluded(treatment.Progress.Patient.Status))
        {
          if(_abortDialog.UserAborted())
          {
              break;
          }

          bool isScheduled = false;
          // The guarantor's billing type, or -1 when there is no patient or no guarantor.
          short patBillingType = GetPatBillingType(treatment.Progress.Patient);
          if (FilterBillingType(patBillingType))
          {
            // The same option that controls the estimate is checked again in
            // AddProcedureRecToDataSet to pick matching insurance columns, so the two stay
            // consistent.
            GuesEnums.GuestimateOptions guesOption = GuesEnums.GuestimateOptions.Default;
            if (!_pracCaseReportDlg.UseDentalPlanMaximums)
              guesOption = GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums;

            ProcedureEstData procEstData = null;   // this is filled at procedure level, we dont want to filter our tx case data!

            // Loads this patient's appointments once, before the case loop, so IsProcScheduled can
            // search them for every procedure of every case.
            GetSecheduledData(treatment.Progress.Patient.PatientId);
            // Iterate through TxCases for current patient.
            foreach(TxCase txCase in treatment.AllCases)
            {
              GroupInsEstTotals groupEstTotals = new GroupInsEstTotals();   /// this groups the totals for the tx Case
              // A separate estimator is built for each case, from the patient id, the case id and
              // the plan maximum option.
              IInsuranceEstimator insEstimator = new EstimateHelper(treatment.Progress.Patient.PatientId, txCase.CaseId, guesOption);
              numProcessedCases++;
              statusString = string.Format("Processing case {0} of {1}", numProcessedCases, numTotalCases);
              _abortDialog.UpdateStatus(statusString); 

              // Iterate through TxCase procedures.
              foreach(ProcedureContainer procRecord in txCase.FilteredProcedures)
              {
                // Completed procedures are skipped only when the dialog excludes them. Skipped
                // procedures add nothing to the rows, the estimate totals or the planned amount.
                if (!_pracCaseReportDlg.ExcludeCompleted || procRecord.ChartStatus != EChartStatus.Completed)
                {
                  procEstData = insEstimator.GetProcedureEstData(procRecord.ProcedureId);
                  AddProcedureRecToDataSet(procRecord, procEstData);
                  groupEstTotals.AddProcId(procRecord.ProcedureId, procEstData);
                  _totalTxPlannedAmount += procRecord.Amount;
                  // Once one procedure is found on an appointment, the appointment search is
                  // skipped for the patient's remaining procedures.
                  if (!isScheduled)
                    isScheduled = IsProcScheduled(procRecord);
                }
              }//foreach proc

              // The check uses all filtered procedures, not the ones kept above. A case whose
              // every procedure was excluded as completed therefore gets no blank row.
              if (txCase.FilteredProcedures.Length == 0)
              {
                // Gives the case one procedure row with zero amounts, so it still appears in the
                // procedure table.
                AddBlankProcedureRecToDataSet(txCase);  
              }

              // The history is reversed so index 0 holds the newest record. That record is what
              // AddCaseToDataSet shows as the most recent status.
              TxCaseStatusRecord[] caseHistory = txCase.StatusHistory.AsEnumerable().Reverse().ToArray(); // newest first
              if(caseHistory.Length > 0)
              {
                // With full history, one row is added per status record, newest first. Otherwise
                // only a single most recent row is written.
                if(_pracCaseReportDlg.IncludeStatusHistory)
                {
                  foreach(TxCaseStatusRecord statusRecord in caseHistory)
                  {
                    DataRow aRow = _caseHistoryDataTable.NewRow();
                    aRow["CaseId"] = txCase.CaseId;
                    aRow["Status"] = statusRecord.Status;
                    aRow["Date"] = Utilities.GetDateString(statusRecord.ModifiedDate);
                    aRow["Comment"] = statusRecord.Comment;
                    _caseHistoryDataTable.Rows.Add(aRow);
                  }
                  AddCaseToDataSet(txCase, treatment, caseHistory[0], groupEstTotals);
                }
                else
                {
                  TxCaseStatusRecord statusRecord = txCase.MostRecentStatusHistoryRecord;
                  DataRow aRow = _caseHistoryDataTable.NewRow();
                  aRow["CaseId"] = txCase.CaseId;
                  aRow["Status"] = statusRecord.Status;
                  aRow["Date"] = Utilities.GetDateString(statusRecord.ModifiedDate);
                  aRow["Comment"] = statusRecord.Comment;
                  _caseHistoryDataTable.Rows.Add(aRow);
                  AddCaseToDataSet(txCase, treatment, caseHistory[0], groupEstTotals);
                }
              }
              else
              {
                // A case with no history still gets one history row with empty fields, and its
                // case row gets empty most recent columns.
                DataRow aRow = _caseHistoryDataTable.NewRow();
                aRow["CaseId"] = txCase.CaseId;
                aRow["Status"] = string.Empty;
                aRow["Date"] = string.Empty;
                aRow["Comment"] = string.Empty;
                _caseHistoryDataTable.Rows.Add(aRow);
                AddCaseToDataSet(txCase, treatment, null, groupEstTotals);
              }

              UpdatePracticeStats(txCase);
              // Counts every case processed for an included patient whose billing type passes,
              // whether or not it had procedures.
              _totalTxPlannedCases++;
            }//foreach case
          }// if billing type in the range
          else
          {
            // Removes this patient's cases from the progress total, so the "case X of Y" text
            // counts only cases that will be processed. Example: 10 cases in total, and a skipped
            // patient has 3, so later messages read "of 7".
            numTotalCases -= treatment.AllCases.Count;
          }
          AddPatientToDataSet(treatment.Progress.Patient, patBillingType, isScheduled);
        }//if included
      }//foreach treatment plan
      // The dialog is closed before the abort check, so it is also closed when the loop ended
      // through the break.
      _abortDialog.CloseDialog(); 

      if(_abortDialog.UserAborted())
      {
          return false;
      }

      // Title, options and statistics are filled after the loop, because the statistics depend on
      // counters the loop builds up.
      FillTitleData();
      FillReportData();
      FillPracticeStats();
      return true;
    }

    /// <summary>
    /// The finance expiration bounds are inclusive. Example: a range of 1 Jan to 31 Mar keeps a
    /// case that expires on 31 Mar. Status and priority are checked only when the dialog does not
    /// select all, and each check runs only if the earlier ones passed.
    /// </summary>
    private bool FilterTxCase(TxCaseRecord caseRecord)
    {
      bool returnValue = true;

      /// The financial expiration date must be between the from and to dates, including the dates.
      if(caseRecord.FinanceExpDate < _pracCaseReportDlg.ExpirationFromDate)
      {
        returnValue = false;
      }
      if(caseRecord.FinanceExpDate > _pracCaseReportDlg.ExpirationToDate)
      {
        returnValue = false;
      }
      
      /// Check to see if the caseStatus matches a caseStatus selected from the form.
      if(returnValue && !_pracCaseReportDlg.CaseStatusAll)
      {
        returnValue = _pracCaseReportDlg.IsCaseStatusSelected(caseRecord.Status);
      }

      /// Check to see if the case severity is included in the report.
      if(returnValue && !_pracCaseReportDlg.CasePriorityAll)
      {
        returnValue = _pracCaseReportDlg.IsCaseSeveritySelected(caseRecord.Priority);
      }
      return returnValue;
    }

    /// <summary>
    /// Returns null when the patient's last-first-middle name falls outside the dialog's name
    /// range. The comparison ignores case, and a bound equal to the localized "AllString" value is
    /// left open. Example: with From "M", the name "Lee, Ann" compares lower and is rejected.
    /// </summary>
    private SelectPatientRecord GetPatRecord(TxCaseRecord caseRecord)
    {
      SelectPatientRecord selectPatientRec = new SelectPatientRecord(caseRecord.PatientId);
      if (selectPatientRec == null) return null;

      /// Make sure the name is in the specified range.
      if(string.Compare(_pracCaseReportDlg.PatientNameFrom, StringManager.GetString("AllString"), true) != 0 && 
        string.Compare(SelectPatientRecord.Name_LFM(selectPatientRec), _pracCaseReportDlg.PatientNameFrom, true) < 0)
      {
        return null;
      }
      if(string.Compare(_pracCaseReportDlg.PatientNameTo, StringManager.GetString("AllString"), true) != 0 && 
        (string.Compare(SelectPatientRecord.Name_LFM(selectPatientRec), _pracCaseReportDlg.PatientNameTo, true) > 0))
      {
        return null;
      }
      return selectPatientRec;
    }

    /// <summary>
    /// A guarantor id of 0 is read as no guarantor, and the method then returns -1.
    /// </summary>
    private short GetPatBillingType(Patient patRecord)
    {
      short billingType = -1;
      if(patRecord != null)
      {
        AgingRecord guarantor = new AgingRecord(patRecord.GuarantorId);
        if(guarantor.GuarantorId != 0)
        {
          billingType = guarantor.BillingType;
        }
      }
      return billingType;
    }

    /// <summary>
    /// A bound of 0 leaves that side open. Example: From 0 and To 5 accept -1 through 5, while From
    /// 2 rejects -1, the value used for patients without a guarantor.
    /// </summary>
    private bool FilterBillingType(short billingType)
    {
      bool returnValue = false;
      if(_pracCaseReportDlg.BillingTypeFrom == 0 || billingType >= _pracCaseReportDlg.BillingTypeFrom)
      {
        if(_pracCaseReportDlg.BillingTypeTo == 0 || billingType <= _pracCaseReportDlg.BillingTypeTo)
        {
          returnValue = true;
        }
      }
      return returnValue;
    }

    /// <summary>
    /// A procedure must pass the date range and then the provider range. When completed procedures
    /// are excluded, a completed one fails even if both ranges match.
    /// </summary>
    private bool FilterProcedureRec(ProcedureRecord procRec)
    {
      bool retVal = false;
      if (IsProcedureInDateRange(procRec))
      {
        retVal = IsProcedureInProviderRange(procRec);  // Filter the procedures provider Id.
      }
      if (retVal && _pracCaseReportDlg.ExcludeCompleted && (procRec.ChartStatus == EChartStatus.Completed))
        retVal = false;

      return retVal;
    }

    /// <summary>
    /// Provider ids are compared as strings, so ordering follows text rather than numbers. Example:
    /// with From "2", provider "10" sorts lower and fails. A bound equal to "AllString" leaves that
    /// side open.
    /// </summary>
    private bool IsProcedureInProviderRange(ProcedureRecord procRec)
    {
      bool retVal = false;
      if(string.Compare(_pracCaseReportDlg.ProviderFrom, StringManager.GetString("AllString")) != 0)
      {
        if(string.Compare(procRec.ProviderId, _pracCaseReportDlg.ProviderFrom) >= 0)
        {
          retVal = true;
        }
      }
      else
      {
        retVal = true;
      }
      if(retVal && (string.Compare(_pracCaseReportDlg.ProviderTo, StringManager.GetString("AllString")) != 0) &&
        string.Compare(procRec.ProviderId, _pracCaseReportDlg.ProviderTo) > 0)
      {
        retVal = false;
      }
      return retVal;
    }

    /// <summary>
    /// The dialog's UseEntryDate choice decides whether the creation date or the procedure date is
    /// tested. Both bounds are inclusive.
    /// </summary>
    private bool IsProcedureInDateRange(ProcedureRecord procRec)
    {
      bool retVal = false;
      bool isFromOk = false; /// Sets the checks.Value to true if the treatment date is greater than the from date.

      if(_pracCaseReportDlg.UseEntryDate)
      {
        if(procRec.CreateDate >= _pracCaseReportDlg.ProcDateFrom)
        {
          isFromOk = true;
        }
      }
      else
      {
        if(procRec.Date >= _pracCaseReportDlg.ProcDateFrom)
        {
          isFromOk = true;
        }
      }
      if(isFromOk)
      {
        if(_pracCaseReportDlg.UseEntryDate)
        {
          if(procRec.CreateDate <= _pracCaseReportDlg.ProcDateTo)
          {
            retVal = true;
          }
        }
        else
        {
          if(procRec.Date <= _pracCaseReportDlg.ProcDateTo)
          {
            retVal = true;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Writes one case row with its finance description, most recent status, estimate totals,
    /// expiration date and linked case text. The totals come from groupEstTotals, so every
    /// procedure of the case must already be added to it.
    /// </summary>
    private void AddCaseToDataSet(TxCase caseRecord, TreatmentCases treatments, TxCaseStatusRecord statusHistory, GroupInsEstTotals groupEstTotals)
    {
      if(_caseDataTable == null)
        return;

      DataRow aRow = _caseDataTable.NewRow();
      aRow["CaseId"] = caseRecord.CaseId;
      aRow["CaseName"] = caseRecord.Description;
      aRow["Priority"] = caseRecord.Priority.ToString();
      aRow["PosAdjustment"] = true;
      aRow["Adjustment"] = 101.5;
      
      TxFinanceDescriptionRecord finDescRec = null;
      // A finance description id of 0 means none, and the column then shows the localized "[NONE]"
      // text.
      if(caseRecord.FinanceDescId != 0)
      {
        finDescRec = new TxFinanceDescriptionRecord(caseRecord.FinanceDescId);
      }
      if(finDescRec != null)
      {
        aRow["FinanceStatus"] = finDescRec.Description;
      }
      else
      {
        aRow["FinanceStatus"] = StringManager.GetString("[NONE]");
      }

      if(statusHistory != null)
      {
        aRow["Most_R_Status"] = statusHistory.Status;
        aRow["Most_R_Date"] = Utilities.GetDateString(statusHistory.ModifiedDate);
        aRow["Most_R_Comment"] = statusHistory.Comment;
      }
      else
      {
        aRow["Most_R_Status"] = string.Empty;
        aRow["Most_R_Date"] = string.Empty;
        aRow["Most_R_Comment"] = string.Empty;
      }
      aRow["PatId"] = caseRecord.PatientId;      
      aRow["TotalFee"] = groupEstTotals.TotalProcedureAmount;
      aRow["TotalPatPortion"] = groupEstTotals.PatientPortion;
      aRow["TotalPrimIns"] = groupEstTotals.TotalPrimInsAmount;
      aRow["TotalSecIns"] = groupEstTotals.TotalSecInsAmount;
      aRow["TotalExpDate"] = Utilities.GetDateString(caseRecord.FinanceExpirationDate);
      // The bold flag is the negation of VerifyDateTime.IsDateRangeValid called with the case's
      // expiration date and today.
      aRow["BoldExpDate"] = !VerifyDateTime.IsDateRangeValid(caseRecord.FinanceExpirationDate, DateTime.Today);
      // Linked case text comes from the patient's treatment set, which knows the cases that are
      // alternatives to this one.
      aRow["LinkedCases"] = treatments.GetAlternateCaseString(caseRecord, true);

      _caseDataTable.Rows.Add(aRow);
    }

    /// <summary>
    /// Adds one patient row and updates the patient counters used in the statistics row.
    /// </summary>
    private void AddPatientToDataSet(Patient patRecord, short patBillingType, bool patientHasScheduledProcs)
    {
      if(_patientDataTable == null)
        return;

      DataRow aRow = _patientDataTable.NewRow();
      aRow["PatId"] = patRecord.PatientId;
      aRow["Name_LFM"] = patRecord.Name_LFM;
      aRow["ProvId"] = patRecord.PrimaryProvider.ProviderId;
      aRow["ChartNum"] = patRecord.ChartNumber;
      aRow["SSNum"] = patRecord.SSN;  
      aRow["Birthdate"] = Utilities.GetDateString(patRecord.BirthDate);
      // The billing type is stored as text, so a patient without a guarantor shows "-1".
      string billingTypeStr = patBillingType.ToString();  
      aRow["BillingType"] = billingTypeStr;
      _patientDataTable.Rows.Add(aRow);
      _totalPatientsWithCases++;
      if (patientHasScheduledProcs)
        _totalPatientsWithScheduledCases++;
    }

    /// <summary>
    /// procEstData must not be null: every insurance and patient portion column is read from it.
    /// </summary>
    private void AddProcedureRecToDataSet(ProcedureContainer procRec, ProcedureEstData procEstData)
    {
      if(_procedureDataTable == null)
        return;

      DataRow aRow = _procedureDataTable.NewRow();
      // Entry date is written only when the dialog uses entry dates. This matches MoveColumns,
      // which closes the entry date column's space otherwise.
      if(_pracCaseReportDlg.UseEntryDate)
      {
        aRow["EntryDate"] = Utilities.GetDateString(procRec.CreateDate, true);
      }
      else
      {
        aRow["EntryDate"] = string.Empty;
      }
      aRow["ProcDate"] = Utilities.GetDateString(procRec.Date, true);
      aRow["Visit"] = procRec.TxCaseVistNumber.ToString();
      aRow["Tooth"] = procRec.ToothString;    
      aRow["Surface"] = procRec.Surface;       
      aRow["ProcCode"] = procRec.AdaCode;
      aRow["Provider"] = procRec.ProviderId;
      // The alternate descriptions option picks the procedure code's layman description over its
      // standard one.
      if (_pracCaseReportDlg.AltDescriptions)
        aRow["Description"] = procRec.GetProcedureCode().LaymanDescription;
      else
        aRow["Description"] = procRec.GetProcedureCode().Description;
      aRow["Fee"] = procRec.Amount;
      // Estimates without plan maximums are used when maximums are off, matching the estimator
      // option chosen per patient in FillPracticeCaseDataset.
      if (!_pracCaseReportDlg.UseDentalPlanMaximums)
      {
        aRow["PrimIns"] = procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Primary);
        aRow["SecIns"] = procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary);
        aRow["PatPortion"] = procEstData.PatPortionWout;
      }
      else
      {
        aRow["PrimIns"] = procEstData.GetInsuranceEstimate(EInsurancePosition.Primary);
        aRow["SecIns"] = procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary);
        aRow["PatPortion"] = procEstData.PatPortion;
      }
      aRow["PatId"] = procRec.PatientId;
      aRow["CaseId"] = procRec.TxCaseId;
      _procedureDataTable.Rows.Add(aRow);
    }

    /// <summary>
    /// All text fields are empty and all amounts are 0, so the row adds nothing to any fee or
    /// insurance total.
    /// </summary>
    private void AddBlankProcedureRecToDataSet(TxCase txCase)
    {
      if (_procedureDataTable == null)
        return;

      DataRow aRow = _procedureDataTable.NewRow();
      aRow["EntryDate"] = string.Empty;
      aRow["ProcDate"] = string.Empty;
      aRow["Visit"] = string.Empty;
      aRow["Tooth"] = string.Empty;
      aRow["Surface"] = string.Empty;
      aRow["ProcCode"] = string.Empty;
      aRow["Provider"] = string.Empty;
      aRow["Description"] = string.Empty;
      aRow["Fee"] = 0;
      aRow["PrimIns"] = 0;
      aRow["SecIns"] = 0;
      aRow["PatPortion"] = 0;
      aRow["PatId"] = txCase.PatientId;
      aRow["CaseId"] = txCase.CaseId;
      _procedureDataTable.Rows.Add(aRow);
    }

    /// <summary>
    /// Builds the single title row that describes the filters in use. Open bounds show as the
    /// localized "AllString" text; providers and patients show their "All" text only when both
    /// bounds are open.
    /// </summary>
    private void FillTitleData()
    {
      if(_titleDataTable == null)
        return;

      string all = StringManager.GetString("AllString");
      string strText;
      DataRow aRow = _titleDataTable.NewRow();

      if(string.Compare(_pracCaseReportDlg.ProviderFrom, all) == 0 &&
        string.Compare(_pracCaseReportDlg.ProviderTo, all) == 0)
      {
        strText = StringManager.GetString("All Providers");
      }
      else
      {
        strText = string.Format("Providers {0} - {1}", 
          _pracCaseReportDlg.ProviderFrom,
          _pracCaseReportDlg.ProviderTo);
      }
      aRow["Providers"] = strText;

      if(string.Compare(_pracCaseReportDlg.PatientNameFrom, all) == 0 &&
        string.Compare(_pracCaseReportDlg.PatientNameTo, all) == 0)
      {
        strText = "All Patients";
      }
      else
      {
        strText = string.Format("Patients {0} - {1}", 
          _pracCaseReportDlg.PatientNameFrom,
          _pracCaseReportDlg.PatientNameTo);
      }
      aRow["Patients"] = strText;

      // A billing type of 0 means no bound. Example: From 0 and To 4 show "Billing Types" followed
      // by the All text, "- 4".
      if(_pracCaseReportDlg.BillingTypeFrom == 0 && _pracCaseReportDlg.BillingTypeTo == 0)
      {
        strText = "All Billing Types";
      }
      else
      {
        string strBillingTypeFrom;
        if(_pracCaseReportDlg.BillingTypeFrom == 0)
        {
          strBillingTypeFrom = all;
        }
        else
        {
          strBillingTypeFrom = string.Format("{0}", _pracCaseReportDlg.BillingTypeFrom.ToString());  
        }
        string strBillingTypeTo;
        if(_pracCaseReportDlg.BillingTypeTo == 0)
        {
          strBillingTypeTo = all;
        }
        else
        {
          strBillingTypeTo = string.Format("{0}", _pracCaseReportDlg.BillingTypeTo.ToString());   
        }
        strText = string.Format("Billing Types {0} - {1}", strBillingTypeFrom, strBillingTypeTo);

      }
      aRow["BillingTypes"] = strText;

      /// Setup the date ranges in the comment section.
      string strDateFrom;
      string strDateTo;
      // DateTime.MinValue and MaxValue mark open date bounds and print as the All text instead of
      // a date.
      if(_pracCaseReportDlg.ProcDateFrom == DateTime.MinValue)
      {
        strDateFrom = StringManager.GetString("AllString");
      }
      else
      {
        strDateFrom = Utilities.GetDateString(_pracCaseReportDlg.ProcDateFrom);
      }
      if(_pracCaseReportDlg.ProcDateTo == DateTime.MaxValue)
      {
        strDateTo = StringManager.GetString("AllString");
      }
      else
      {
        strDateTo = Utilities.GetDateString(_pracCaseReportDlg.ProcDateTo);
      }
      strText = string.Format("{0} - {1}", strDateFrom, strDateTo);
      aRow["ProcDateRange"] = strText;

      if(_pracCaseReportDlg.ExpirationFromDate == DateTime.MinValue)
      {
        strDateFrom = StringManager.GetString("AllString");
      }
      else
      {
        strDateFrom = Utilities.GetDateString(_pracCaseReportDlg.ExpirationFromDate);
      }
      if(_pracCaseReportDlg.ExpirationToDate == DateTime.MaxValue)
      {
        strDateTo = StringManager.GetString("AllString");
      }
      else
      {
        strDateTo = Utilities.GetDateString(_pracCaseReportDlg.ExpirationToDate);
      }
      strText = string.Format("{0} - {1}", strDateFrom, strDateTo);
      aRow["ExpirationRange"] = strText;

      aRow["ReportOptions"] = _pracCaseReportDlg.GetReportOptionsText(); 
      _titleDataTable.Rows.Add(aRow);
    }

    /// <summary>
    /// Writes the single options row that carries the dialog's display flags, such as hiding SSN,
    /// chart number or birthdate, and the region-specific tax id label.
    /// </summary>
    private void FillReportData()
    {
      if(_reportDataTable == null)
        return;

      DataRow aRow = _reportDataTable.NewRow();
      aRow["HideSSN"] = _pracCaseReportDlg.HidePatientSSN;
      aRow["HideChartNum"] = _pracCaseReportDlg.HidePatChartNumber;
      aRow["HideBirthdate"] = _pracCaseReportDlg.HidePatientBirthday;
      aRow["CondensedRpt"] = _pracCaseReportDlg.CondensedReport;
      aRow["SubtotalsByVisit"] = _pracCaseReportDlg.SubtotalsByVisit;
      aRow["ShowFinanceStatus"] = _pracCaseReportDlg.FinanceStatus;
      aRow["ShowProcedures"] = _pracCaseReportDlg.IncludeProcsForTxCase;
      aRow["SSNtext"] = RegionSpecificStringGetter.GetTINStringForReports(true);
      _reportDataTable.Rows.Add(aRow);
    }



    /// <summary>
    /// Statuses without a case here add to no counter, though the case is still counted in
    /// _totalTxPlannedCases.
    /// </summary>
    private void UpdatePracticeStats(TxCase caseRecord)
    {
      switch(caseRecord.Status)
      {
        case ECaseStatus.PreAuthPrim:
          _preAuthorizedCases++;
          break;
        case ECaseStatus.Proposed:
          _preAuthorizedCases++;
          break;
        case ECaseStatus.Referred:
          _referredCases++;
          break;
        case ECaseStatus.Accepted:
          _acceptedCases++;
          break;
        case ECaseStatus.Completed:
          _completedCases++;
          break;
      }
    }

    /// <summary>
    /// Loads appointments only when the patient id differs from the cached one, so consecutive
    /// calls for the same patient hit the database once.
    /// </summary>
    private void GetSecheduledData(int patId)
    {
      if (_currentPatientId != patId)
      {
        _currentPatientId = patId;
        _apptCollection = ProcAppointment.LoadByPatId(patId);
      }
    }

    /// <summary>
    /// An appointment matches when any of its twenty code slots holds this procedure id with the
    /// procedure code type. Slots of other types with the same number do not match. Relies on
    /// GetSecheduledData having loaded _apptCollection.
    /// </summary>
    private bool IsProcScheduled(ProcedureContainer procRec)
    {
      bool retVal = false;
      foreach (ProcAppointment apptRec in _apptCollection)
      {
        if ((apptRec.CodeId1 == procRec.ProcedureId && apptRec.CodeType1 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId2 == procRec.ProcedureId && apptRec.CodeType2 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId3 == procRec.ProcedureId && apptRec.CodeType3 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId4 == procRec.ProcedureId && apptRec.CodeType4 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId5 == procRec.ProcedureId && apptRec.CodeType5 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId6 == procRec.ProcedureId && apptRec.CodeType6 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId7 == procRec.ProcedureId && apptRec.CodeType7 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId8 == procRec.ProcedureId && apptRec.CodeType8 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId9 == procRec.ProcedureId && apptRec.CodeType9 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId10 == procRec.ProcedureId && apptRec.CodeType10 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId11 == procRec.ProcedureId && apptRec.CodeType11 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId12 == procRec.ProcedureId && apptRec.CodeType12 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId13 == procRec.ProcedureId && apptRec.CodeType13 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId14 == procRec.ProcedureId && apptRec.CodeType14 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId15 == procRec.ProcedureId && apptRec.CodeType15 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId16 == procRec.ProcedureId && apptRec.CodeType16 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId17 == procRec.ProcedureId && apptRec.CodeType17 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId18 == procRec.ProcedureId && apptRec.CodeType18 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId19 == procRec.ProcedureId && apptRec.CodeType19 == EApptCodeIdType.IsProcedure) ||
            (apptRec.CodeId20 == procRec.ProcedureId && apptRec.CodeType20 == EApptCodeIdType.IsProcedure))
        {
          retVal = true;
        }

      }

      return retVal;
    }

    /// <summary>
    /// Percentages are computed against the number of planned cases. Converting the count to
    /// decimal first avoids integer division: with 8 cases and 2 accepted, 2/8 in integers is 0,
    /// but in decimal it gives 0.25 × 100 = 25.
    /// </summary>
    private void FillPracticeStats()
    {
      if(_practiceStatsDataTable == null)
        return;

      DataRow aRow = _practiceStatsDataTable.NewRow();
      // With no cases every percentage is 0, which avoids dividing by zero.
      if (_totalTxPlannedCases > 0)
      {
        decimal overall = _totalTxPlannedCases;
        aRow["Accepted"] = (_acceptedCases/overall)*100;
        aRow["PreAuth"] = (_preAuthorizedCases/overall)*100;
        aRow["Scheduled"] = (_totalPatientsWithScheduledCases/ overall) * 100;
        aRow["Completed"] = (_completedCases / overall) * 100;
        aRow["Referred"] = (_referredCases / overall )* 100;
      }else
      {
        aRow["Accepted"] = decimal.Zero;
        aRow["PreAuth"] = decimal.Zero;
        aRow["Scheduled"] = decimal.Zero;
        aRow["Completed"] = decimal.Zero;
        aRow["Referred"] = decimal.Zero;
      }
      aRow["ApptSched"] = _totalPatientsWithScheduledCases;
      aRow["ApptUnsched"] = _totalTxPlannedCases  - _totalPatientsWithScheduledCases;      
      aRow["ApptTotal"] = _totalTxPlannedCases ; 
      aRow["TotalTxAmount"] = _totalTxPlannedAmount;
      _practiceStatsDataTable.Rows.Add(aRow);
    }

    /// <summary>
    /// Called by the preview dialog when the printer changes. It replaces the report with a new one
    /// built the same way as in RunReport, binds it to the dataset already filled, and passes it to
    /// the dialog.
    /// </summary>
    private void _printDlg_OnRebuildReport(string printerName)
    {
      if((_printDlg != null) && (_pracCaseReportDlg != null))
      {
        // The old report is closed before it is replaced, so only one report object stays open.
        if(_practiceCaseReport != null)
        {
          _practiceCaseReport.Close();
          _practiceCaseReport = null;
        }

        _practiceCaseReport = new PracticeCaseRpt();
        CRFontChanger.Launch(_practiceCaseReport);
        MoveColumns(_practiceCaseReport);
        _practiceCaseReport.PrintOptions.PrinterName = printerName;
        _practiceCaseReport.SetDataSource(_practiceCaseDataset);
        _printDlg.InternalReport = _practiceCaseReport;
        // The status becomes Printed even when the rebuild started from a preview.
        _printStatus = EPrintStatus.Printed;
      }
    }

    /// <summary>
    /// Runs only when entry dates are hidden. It relies on the object order in the ProcedureHeader
    /// and ProcedureDetails sections: index 0 is the entry date, 1 is the procedure date, 2 through
    /// 6 are further columns and 7 is the description.
    /// </summary>
    private void MoveColumns(PracticeCaseRpt report)
    {
      if (!_pracCaseReportDlg.UseEntryDate)
      {
        CrystalDecisions.CrystalReports.Engine.ReportObjects secHeaders = report.ReportDefinition.Sections["ProcedureHeader"].ReportObjects;
        CrystalDecisions.CrystalReports.Engine.ReportObjects secDetails = report.ReportDefinition.Sections["ProcedureDetails"].ReportObjects;

        //number of pixels to move
        int moveIt = secDetails[0].Width;  //entry date width


        // move the proc date to the left
        secDetails[1].Left = secDetails[0].Left; 
        secHeaders[1].Left -= moveIt;
        secHeaders[1].Width += moveIt;

        secDetails[7].Left -= moveIt;//desc
        secDetails[7].Width += moveIt;


        // move the remaining columns and their headers
        for (int i = 2; i <= 6; i++)
        {
          secDetails[i].Left -= moveIt;
          secHeaders[i].Left -= moveIt;

        }
      }

            
    }

  }
}
