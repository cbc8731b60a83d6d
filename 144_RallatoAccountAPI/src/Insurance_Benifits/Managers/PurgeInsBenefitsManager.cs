using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Rallato.AccountAPI.Insurance_Benifits.Forms;
using Rallato.AccountAPI.Properties;
using Rallato.Common.PartnerComponents;
using Rallato.Common.Security;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.Insurance;
using Rallato.PORep.Claims;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep.RecurringTask;
using Rallato.Shared.Nondb;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;

namespace Rallato.AccountAPI.Insurance_Benifits.Managers
{
  /// <summary>
  /// PurgeInsBenefitsManager Class.  Provides certain insurance reset functionality
  /// </summary>
  [PartnerComponent]
  public class PurgeInsBenefitsManager : IRecurringTaskRegisterable, IRecurringTaskManager,
                                         IAbortableRecurringTaskManager, IMonthEndRTask
  {
    string _mLogText = String.Empty;
    string _successString = String.Empty;
    private bool _abortRequested = false;
    LifePulse _ohOhOhOhStayingAliveStayingAlive = null;
    StandardizedLogHandler _logger = null;
    private bool _wasRunFromOutsideTaskScheduler = false;
    private DetailLogger _detailLogger;
    private DateTime _startTime;
    private const string DESCRIPTION = "Reset Benefits for plans that renewed this Month.";

    #region Public Methods

    /// <summary>
    /// PurgeForSpecificMonth returns whether all carriers with a renew month of the given
    /// month had there benefits purge without error, clearing all benefits, deductibles,
    /// and maximums to pre-claim levels for the given month.
    /// Note: This will not be used unless customer support has an issue and they need to reset
    /// for a specific month.  This routine to be used only as a vendor utility.
    /// </summary>
    /// <param name="month">month for which plans with matching renew month to purge</param>
    /// <returns>bool flag indicating whether or not all plans being purged with the given 
    /// renew month completed with no error</returns>
    public Boolean PurgeForSpecificMonth(Int32 month)
    {
      Boolean successFlag = false;

      HandleLoggingForOutsideCallers();

      successFlag = PurgeMonth(GetPurgeDateForSpecificMonth(month));

      if (_wasRunFromOutsideTaskScheduler)
      {
        CommitOutsideLog("Reset Insurance Benefits for Month", successFlag);
      }

      return successFlag;
    }

    /// <summary>
    /// PurgeForSpecificPlan returns whether the plan with the given id
    /// had its benefits purge without error, reseting its benefits, deductibles,
    /// and maximums to pre-claim levels for the current month.  This will be used
    /// by the repurge plan dialog.
    /// </summary>
    /// <param name="planId"></param>
    /// <returns>bool flag indicating whether or not all plans being purged with the given 
    /// renew month completed with no error</returns>
    public Boolean PurgeForSpecificPlan(Int32 planId)
    {
      Boolean successFlag = false;

      HandleLoggingForOutsideCallers();

      using (Connection con = Manager.GetNewConnection())
      {
        con.Open();
        con.BeginTransaction();
        InsCarrierRecord rec = new InsCarrierRecord(planId, con);

        if (rec.IsValid)
        {
          if (PurgeInsuranceCarrier(con, rec))
          {
            // Claim totals are re-applied only for planId, using the current server month. An
            // invalid planId leaves success false and skips both commit and
            // rollback.
            DateTime purgeDate = GetPurgeDateForSpecificMonth(ServerTime.GetServerTime(con).Month);
            if (MakeAdjustmentsForClaimTotals(purgeDate, con, planId))
            {
              con.Commit();
              successFlag = true;
            }
            else
            {
              con.Rollback();
              successFlag = false;
            }
          }
          else
          {
            con.Rollback();
            successFlag = false;
          }
        }
      }


      if (_wasRunFromOutsideTaskScheduler)
      {
        CommitOutsideLog("Reset Insurance Benefits for Plan", successFlag);
      }

      return successFlag;
    }

    /// <summary>
    /// GetRunSettingsString is called when pelnero needs to get a description of what this
    /// recurring task will do
    /// Member of the IRecurringTaskRegisterable interface
    /// </summary>
    /// <param name="lastSettings">any previous settings</param>
    /// <param name="settingsData">current settings</param>
    /// <param name="lineDescription">description that appears on settings form</param>
    /// <returns>true if recurring task should be enabled for this system</returns>
    public bool GetRunSettingsString(byte[] lastSettings, out byte[] settingsData,
                                     out string lineDescription)
    {
      bool taskValid = false;

      settingsData = null;
      lineDescription = String.Empty;
      DialogResult result = PurgeBenefitsForm.Launch();
      if (result == DialogResult.OK)
      {
        taskValid = true;
        lineDescription = DESCRIPTION;
        // An empty array, rather than null, is still treated by ParseSettingsData as "use the
        // current month".
        settingsData = new byte[0];
      }

      return taskValid;
    }

    public bool GetMonthEndRunSettingsString(DateTime closeMonthDate, out byte[] settingsData,
                                             out string lineDescription)
    {
      lineDescription = "Reset Benefits for plans that renewed in " + closeMonthDate.ToString("MMMM");
      // The single byte stores just the month number; ParseSettingsData works out the year again
      // when the task runs.
      settingsData = new byte[] { (byte)closeMonthDate.Month };
      return true;
    }

    /// <summary>
    /// ParseSettingsData is called to turn the month the purge is being run for into a date on the
    /// last day of the month so we can do the purge
    /// </summary>
    /// <param name="settingsData"></param>
    /// <returns></returns>
    private DateTime ParseSettingsData(byte[] settingsData)
    {
      // Settings saved by GetRunSettingsString are an empty array, so scheduled runs always take
      // this branch and purge the current month. Only month-end settings carry exactly one month
      // byte.
      if (settingsData == null || settingsData.Length != 1)
      {
         return GetPurgeDateForRecurringTaskRun();
      }

      DateTime now = Connection.GetTheServerTime();
      int year = now.Year;
      int month = (int)settingsData[0];

      // A zero byte falls back to the end of the current month rather than building an invalid
      // date.
      if (month < 1)
      {
        return GetPurgeDateForRecurringTaskRun();
      }
      // A month later than the current server month is taken to mean last year's run. For example,
      // a month-end close for November run in January resets November 30 of the previous year.
      if (month > now.Month)
      {
        year--;
      }

      // The result is always the last day of the month, which IsValidPurgeDate compares against
      // the stored PURGEINS date. A settings byte above 12 makes the DateTime constructor throw.
      return new DateTime(year, month, DateTime.DaysInMonth(year, month));
    }

    /// <summary>
    /// ProcessTask is called by pelnero.  This is where the action occurs
    /// Member of the IRecurringTaskRegisterable interface
    /// </summary>
    /// <param name="settingsData">the settings data obtained from within the
    /// GetRunSettingsString method</param>
    /// <param name="addLogEntryCallback">method to call to add entry to
    /// recurring tasks error log</param>
    /// <param name="stillAliveCallback">method to call to indicate that
    /// the process has not hung</param>
    /// <returns>true if the task successfully completed</returns>
    public bool ProcessTask(Byte[] settingsData,
                            AddLogData addLogEntryCallback,
                            LifePulse stillAliveCallback)
    {
      // A scheduler run supplies its own log callback, so HandleLoggingForOutsideCallers leaves
      // _wasRunFromOutsideTaskScheduler false and no separate task log is written.
      _logger = new StandardizedLogHandler(addLogEntryCallback);
      _successString = _mLogText = DESCRIPTION;
      _ohOhOhOhStayingAliveStayingAlive = stillAliveCallback;
      _abortRequested = false;
      DateTime purgeDate = ParseSettingsData(settingsData);

      bool success = PurgeBenefitsByDate(purgeDate);

      // The pulse callback and logger are cleared so a later direct call on this instance sets up
      // its own logging.
      _ohOhOhOhStayingAliveStayingAlive = null;
      _logger = null;

      return success;
    }

    /// <summary>
    /// Check to see if the user has rights to run the recurring task.
    /// Member of the IRecurringTaskRegisterable interface
    /// </summary>
    /// <returns>return true if the user is allowed to run this process and false
    /// if they are not</returns>
    public bool CheckUserRights()
    {
      return Password.CheckRights(EPermission.InsClaimsEdit);
    }

    public void AbortHandler(object sender, EventArgs e)
    {
      // This flag is only checked between carriers and between claims. ProcessTask clears it, so
      // an abort stops only the scheduled run in progress.
      _abortRequested = true;
    }

    #endregion

    #region Private Methods

    private bool PurgeBenefitsByDate(DateTime purgeDate)
    {
      bool success = false;

      HandleLoggingForOutsideCallers();

      if (IsValidPurgeDate(purgeDate))
      {
        success = PurgeMonth(purgeDate);
      }

      // The options date advances only after a committed purge, so a failed month can be retried.
      if (success)
      {
        UpdateOptionsEntry(purgeDate);
      }

      if (_wasRunFromOutsideTaskScheduler)
      {
        CommitOutsideLog("Reset Insurance Benefits for Month", success);
      }
      
      return success;
    }

    private DateTime GetPurgeDateForSpecificMonth(int month)
    {
      DateTime theDate = Connection.GetTheServerTime();
      // The year is always the current server year, unlike ParseSettingsData, which can step back
      // a year. A month outside 1 to 12 throws.
      theDate = new DateTime(theDate.Year, month, DateTime.DaysInMonth(theDate.Year, month));

      return theDate;
    }

    private bool IsValidPurgeDate(DateTime purgeDate)
    {
      DateTime lastDate;
      //was the purge date already handled?
      bool goodLastDate = DateTime.TryParse(OptionsRecord.GetOptionsValue("PURGEINS", "DATE", ""),
                                              out lastDate);

      // Purge dates on or before the last recorded date are refused, so the same month is never
      // reset twice through this path. PurgeForSpecificMonth and PurgeForSpecificPlan do not check
      // this date.
      if (goodLastDate && purgeDate <= lastDate)
      {
        _logger.LogError("The insurance benefits for " + purgeDate.ToShortDateString() +
                         " have already been closed.");
        return false;
      }

      return true;
    }

    private bool UpdateOptionsEntry(DateTime purgeDate)
    {
      return OptionsRecord.SetOptionsValue("PURGEINS", "DATE", purgeDate.ToShortDateString());
    }

    private bool PurgeMonth(DateTime purgeDate)
    {
      bool success = false;

      try
      {
        using (Connection con = Manager.GetNewConnection())
        {
          con.Open();
          con.BeginTransaction();

          // The claim adjustments must run after the reset on the same connection and transaction.
          // That way current-year payments are applied to the freshly cleared totals, and a
          // failure in either step rolls back both.
          if (PurgeCarriersWithRenewMonth(purgeDate, con) &&
              MakeAdjustmentsForClaimTotals(purgeDate, con))
          {
            con.Commit();
            success = true;
          }
          else
          {
            con.Rollback();
            success = false;
          }

          con.Close();
        }
      }
      catch (Exception ex)
      {
        _logger.LogExceptionError("There was an unexpected error purging insurance benefits", ex);
          // The exception is rethrown after logging, so callers never receive false for an
          // unexpected error. When run from outside the scheduler, CommitOutsideLog is skipped in
          // that case.
          throw;
      }

      return success;
    }

    private DateTime GetPurgeDateForRecurringTaskRun()
    {
      DateTime theDate = Connection.GetTheServerTime();
      theDate = new DateTime(theDate.Year, theDate.Month,
                             DateTime.DaysInMonth(theDate.Year, theDate.Month));

      return theDate;
    }



    private bool PurgeCarriersWithRenewMonth(DateTime purgeDate, Connection con)
    {
      //load all carriers where month = purgemonth
      bool success = true;

      List<InsCarrierRecord> carriers = InsCarrierRecord.LoadInsByRenewMonth(purgeDate.Month, con);

      int purgedCount = 0;
      foreach (var theRecord in carriers)
      {
        if (_ohOhOhOhStayingAliveStayingAlive != null)
        {
          // The post-increment makes the first carrier send a pulse, then one pulse goes out every
          // 59 carriers. purgedCount counts carriers visited, including the one that aborts or
          // fails, but it is only reported on success.
          if (purgedCount++ % 59 == 0)
          {
            _ohOhOhOhStayingAliveStayingAlive();
          }
        }

        if (_abortRequested)
        {
          _logger.LogError("User aborted insurance purge.");
          success = false;
          break;
        }

        // This is an assignment, not a comparison, so a failure also sets success to false before
        // the loop breaks. The caller then rolls back every carrier purged so far in this
        // transaction.
        if (!(success = PurgeInsuranceCarrier(con, theRecord)))
        {
          break;
        }
      }
      if (success)
      {
        _successString += String.Format("\r\nPurged Benefits for {0} Insurance Carrier[s].",
                                        purgedCount);
      }

      return success;
    }

    private bool PurgeInsuranceCarrier(Connection con, InsCarrierRecord carrier)
    {
      bool success = true;

      List<InsuredRecord> insRecords = InsuredRecord.LoadInsByCarrierId(carrier.CarrierId, con);
      foreach (var insured in insRecords)
      {
        // Insured-level totals are reset only when something was used, but patient records are
        // always processed. That pass also deletes insured records whose guarantor patient no
        // longer exists.
        if (insured.UsedBenifitsOrDeductions)
        {
          insured.PurgeBenefits();

          if (!insured.Update(con) ||
              !InsPlanCustomDedMaxAmountsRecord.PurgeFamilyBenefits(carrier.CarrierId,
                                                                    insured.InsuredId, con))
          {
            _logger.LogError("Unable to purge benefits for insured record with id " +
                             insured.InsuredId);
            success = false;
            break;
          }
        }

        if (!PurgePatientRecords(con, insured))
        {
          _logger.LogError("Unable to purge benefits for guarantor with id " + insured.InsPartyId);
          success = false;
          break;
        }
      }

      return success;
    }

    private bool PurgePatientRecords(Connection con, InsuredRecord insured)
    {
      bool success = true;

      PatRecord patRecord = new PatRecord(insured.InsPartyId, con);
      // A PatId of 0 means the guarantor patient was not found.
      if (patRecord.PatId != 0)
      {
        List<PatRecord> pats = PatRecord.SelectByInsuredId(con, insured.InsuredId,
                                                           patRecord.FamilyId, null);

        foreach (PatRecord pat in pats)
        {
          pat.PurgeBenefits(insured.InsuredId);
          if (!pat.Update(con) ||
              !InsPlanCustomDedMaxAmountsRecord.PurgePatientBenefits(con, insured.CarrierId,
                                                                     pat.PatId))
          {
            success = false;
            break;
          }
        }
      }
      else
      {
        // if the patient record is not found, delete the insured record that references that id
        insured.Delete(con);
        _logger.AddLog(ELogLevel.InfoDetail, "Patient not found, insured record for guarantor with id " +
          insured.InsPartyId + " deleted");
      }

      return success;
    }

    #endregion

    #region IRecurringTaskRegisterable Members

    public string Title
    {
      get { return "Reset Insurance Benefits"; }
    }

    public string GUID
    {
      // The GUID identifies this task to the recurring task system and must stay constant across
      // builds.
      get { return "CF7D7CEC-3556-4F01-8D39-C9998F6A76A8"; }
    }

    public Bitmap IconImage
    {
      get { return Resources.ClearInsBenefit; }
    }


    public string Description
    {
      get { return "Reset Benefits for plans that renewed this month"; }
    }


    public string Category
    {
      get { return "Purge and Reset"; }
    }

    public decimal Version
    {
      get { return 1.0m; }
    }

    public short Priority
    {
      get { return 3; }
    }

    #endregion

    #region Claim Totals Per Plan Per Month Related Methods

    private bool AdjustInsuredRecordForClaim(bool applyToCurYrBenefit, bool applyToCurYrDeduct,
                                             ClaimInsuranceCarrierPurgeRecord rec, Connection con)
    {
      bool success = true;

      InsuredRecord insRec = new InsuredRecord();
      // A missing insured record is logged only as information and leaves success true, so one
      // stale claim does not roll back the whole purge.
      if (insRec.Load<InsuredRecord>(rec.InsuredId, con))
      {
        insRec.AdjustFamilyBenefits(applyToCurYrBenefit, rec.TotalReceived);
        insRec.AdjustFamilyDeductions(applyToCurYrDeduct, rec.StandardDeduct, rec.PreviousDeduct, rec.OtherDeduct);

        success = insRec.Update(con);
      }  
      else
      {
        SmallPatientRecord patient = new SmallPatientRecord(rec.PatientId, con);
        Rallato.PORep.InsCarrierRecord insurance = new Rallato.PORep.InsCarrierRecord(rec.InsCarrierId, con);
        FullClaimRecord claim = new FullClaimRecord(rec.ClaimId, con);
        _logger.LogInfo(String.Format("Unable to update family benefits/deductions.  The most common cause is the insurance for the patient has been changed or cleared.   " +
          "Claim [  Carrier Name: {0},  Date: {1}, ID:{2}]    " + "Patient [ Name: {3}, ID:{4}",insurance.CompanyName,claim.DateOfClaim, rec.ClaimId, patient.Name_FML,rec.PatientId));
      }

      return success;
    }

    private bool AdjustPatientRecordForClaim(bool applyToCurYrBenefit, bool applyToCurYrDeduct,
                                             ClaimInsuranceCarrierPurgeRecord rec, Connection con)
    {
      bool success = false;

      PatRecord patRecord = new PatRecord();
      if (patRecord.Load<PatRecord>(rec.PatientId, con))
      {
        //coordination of benefits means the insured could be primary or
        //secondary, so be sure we're adjusting for the correct insurance policy
        if (patRecord.PrInsuredId == rec.InsuredId)
        {
          patRecord.AdjustPrimaryPatientBenefits(applyToCurYrBenefit, rec.TotalReceived);
          patRecord.AdjustPrimaryFamilyDeductions(applyToCurYrDeduct, rec.StandardDeduct,
                                                  rec.PreviousDeduct, rec.OtherDeduct);
        }
        if (patRecord.ScInsuredId == rec.InsuredId)
        {
          patRecord.AdjustSecondaryPatientBenefits(applyToCurYrBenefit, rec.TotalReceived);
          patRecord.AdjustSecondaryFamilyDeductions(applyToCurYrDeduct, rec.StandardDeduct,
                                                    rec.PreviousDeduct, rec.OtherDeduct);
        }

        // When the patient record cannot be loaded, success stays false and the whole purge is
        // rolled back.
        success = patRecord.Update(con);
      }

      return success;
    }

    private bool MakeAdjustmentsForClaimTotals(DateTime purgeDate, Connection con, int carrierId = 0)
    {
      bool success = true; //init to true to make for clarity
      // Worked example: for a purge date of 31 March 2024, the previous-year date is 1 April 2023
      // and the current-year date is 1 March 2024. For a December purge date the month wraps to
      // January of the same year, so December 2024 gives 1 January 2024.
      DateTime previousYearDate = new DateTime(purgeDate.Month == 12 ? purgeDate.Year : purgeDate.Year - 1, purgeDate.Month == 12 ? 1 : purgeDate.Month + 1, 1);
      DateTime currentYearDate = new DateTime(purgeDate.Year, purgeDate.Month, 1);

      bool applyToCurYrBenefit = false;
      bool applyToCurYrDeduct = false;

      var claims = ClaimInsuranceCarrierPurgeRecord.LoadClaimsForInsPurge(con, previousYearDate, currentYearDate, purgeDate.Month);

      int count = 0;
      foreach (var rec in claims)
      {
        if (carrierId != 0 && rec.InsCarrierId != carrierId)
        {
          continue;
        }
        // Claims with procedures dated before the purge month are skipped entirely.
        if (!rec.HasProceduresPriorToPurgeMonth(con, currentYearDate))
        {
          if (_abortRequested)
          {
            _logger.LogError("User aborted insurance purge.");
            success = false;
            break;
          }

          if (_ohOhOhOhStayingAliveStayingAlive != null)
          {
            if (count++ % 59 == 0)
            {
              _ohOhOhOhStayingAliveStayingAlive();
            }
          }

          // A claim counts toward the current year if it was sent after the first of the purge
          // month or is flagged for the current year. Benefits and deductibles are decided
          // separately.
          applyToCurYrBenefit = (rec.DateSent > currentYearDate) ||
                              ((rec.BenDeductFlag &
                                  ClaimInsuranceCarrierPurgeRecord.BenefitFlags.BenefitInCurrentYear )
                               != 0);

          applyToCurYrDeduct = (rec.DateSent > currentYearDate) ||
                              ((rec.BenDeductFlag &
                                  ClaimInsuranceCarrierPurgeRecord.BenefitFlags.DeductInCurrentYear )
                               != 0);

          if (!AdjustInsuredRecordForClaim(applyToCurYrBenefit, applyToCurYrDeduct, rec, con))
          {
            _logger.LogError("Unable apply claim benefits/deductibles adjustments to insured " +
                             "record for the claim rec " + rec.ClaimId);
            success = false;
            break;
          }

          if (!AdjustPatientRecordForClaim(applyToCurYrBenefit, applyToCurYrDeduct, rec, con))
          {
            _logger.LogError("Unable apply claim benefits/deductibles adjustments to patient record " +
                             "for the claim rec " + rec.ClaimId);
            success = false;
            break;
          }
        }
      }

      return success;
    }

    #endregion

    #region Logging

    private void HandleLoggingForOutsideCallers()
    {
      // A null logger means ProcessTask did not set one up. In that case log entries are collected
      // in memory and written as one task log by CommitOutsideLog. Because ProcessTask clears
      // _logger afterwards, a later outside call takes this path again.
      if (_logger == null)
      {
        _wasRunFromOutsideTaskScheduler = true;
        // The log level is read from the RTASKS app setting, and Normal is the default when it is
        // missing.
        ELogLevel logLevel = (ELogLevel)RegFuncs.GetAppSettingsInt("RTASKS", "LogLevel", (UInt32)ELogLevel.InfoDetail);

        _detailLogger = new DetailLogger(logLevel);

        _logger = new StandardizedLogHandler(LogInfo);
        _startTime = Connection.GetTheServerTime();
      }
    }

    private void CommitOutsideLog(string header, bool success)
    {
      if (!RTaskErrorLog.CreateTaskLog(success, header, _startTime, Connection.GetTheServerTime(), _detailLogger.Serialize()))
      {
        Console.WriteLine("Unable to write log for task.");
      }
    }

    private void LogInfo(ELogLevel logLevel, string logData)
    {
      _detailLogger.AddLogEntry(logLevel, logData);
    }
    #endregion
  }
}
