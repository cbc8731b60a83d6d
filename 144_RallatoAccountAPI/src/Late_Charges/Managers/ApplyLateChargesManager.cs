/*
 * Registers "Apply Late Charges" as a recurring task and runs it. GetRunSettingsString checks the
 * late-charge permission, opens the settings dialog and returns its serialized bytes with a line
 * description. ProcessTask later turns those bytes back into settings and calls CreateLateCharge.
 * That method walks all payment agreements of one type on one connection, works out a monthly late
 * charge for each qualifying guarantor and inserts charge records. It then commits, or rolls back
 * if an insert fails or an abort arrives. The abort flag and the still-alive callback are fields
 * shared between ProcessTask, the loop and AbortHandler.
 */
#region Using Statements
using System;
using System.Drawing;
using Rallato.AccountAPI.Late_Charges.Forms;
using Rallato.AccountAPI.Properties;
using Rallato.Common.PartnerComponents;
using Rallato.Common.Progress;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Security;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Production;
using Rallato.Shared.Legacy;

#endregion

namespace Rallato.AccountAPI.Late_Charges.Managers
{
  public class ApplyLateChargesManager : IRecurringTaskRegisterable, IRecurringTaskManager, IAbortableRecurringTaskManager
  {
    public enum PercentTimeLength { yearly, monthly };
    private const Int32 ORDER_NOTHING = 0;
    /// <summary>
    /// Agreement type passed to GetPmtAgreeRecsbyType, so only agreements of this type are
    /// processed.
    /// </summary>
    private const Byte PA_TYPE_PATAGREEMNT = 1;

    private LifePulse _pulseDelegate = null;
    private StandardizedLogHandler _logger = null;
    /// <summary>
    /// Set by AbortHandler, reset at the start of each ProcessTask, and checked once per agreement
    /// in the CreateLateCharge loop.
    /// </summary>
    private Boolean _abortProcess = false;

    public Boolean UseDefaultData
    {
      get;
      set;
    }

    public String Title
    {
      get { return "Apply Late Charges"; }
    }
    public String GUID
    {
      get { return "923F45C2-F0CF-4AA0-BFF1-99800E9F0630"; }
    }
    public Bitmap IconImage
    {
      get { return Resources.Late_Charges_32; }
    }
    public String Description
    {
      get { return "Schedule a Late Charge"; }
    }
    public String Category
    {
      get { return "Ledger Tasks"; }
    }
    public Decimal Version
    {
      get { return 1.0M; }
    }
    public Int16 Priority
    {
      get { return 2; }
    }

    /// <summary>
    /// Returns true only when the user has the permission and the dialog returns data, meaning OK
    /// was pressed. Any exception is written to the console and gives false with null settings.
    /// </summary>
    public Boolean GetRunSettingsString(Byte[] lastSettings, out Byte[] settingsData, out String lineDescription)
    {
      Boolean result = false;
      settingsData = null;
      lineDescription = String.Empty;
      if (Password.CheckRights(EPermission.Finance_LateChargeAdd))
      {
        try
        {
          ApplyLateChargesData theData = new ApplyLateChargesData();
          theData = ApplyLateChargesData.Reconstitute(lastSettings);
          // lastSettings from an earlier run are reconstituted first so the dialog opens with the
          // previous choices.
          settingsData = ApplyLateCharges.Launch(theData, out lineDescription);
          if (settingsData != null)
          {
            result = true;
          }
        }
        catch (Exception ex)
        {
          Console.WriteLine("Error in GetRunSettingsString for Apply Late Charge: " + ex.Message);
        }
      }
      return result;
    }

    /// <summary>
    /// Returns false when settingsData is null or reconstitution throws. Otherwise it returns the
    /// result of CreateLateCharge.
    /// </summary>
    public Boolean ProcessTask(Byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
    {
      Boolean result = false;

      _logger = new StandardizedLogHandler(addLogEntryCallback);
      _pulseDelegate = stillAliveCallback;
      // Cleared here so that an abort from an earlier run does not stop this one at once.
      _abortProcess = false;
      try
      {
        // Set out settings field again
        if (settingsData != null)
        {
          ApplyLateChargesData theData = new ApplyLateChargesData();
          theData = ApplyLateChargesData.Reconstitute(settingsData);
          result = CreateLateCharge(theData);
        }
      }
      catch (Exception ex)
      {
        _logger.LogExceptionError("Error Reconstituting Applying Late Charges", ex);
      }
      // Dropped after the run so that no later code pulses a callback belonging to a finished run.
      _pulseDelegate = null;

      return result;
    }

    public Boolean CheckUserRights()
    {
      return Password.CheckRights(EPermission.Finance_LateChargeAdd);
    }

    /// <summary>
    /// Returns true when the query finds at least one existing record for the guarantor.
    /// CreateLateCharge then skips that guarantor, which prevents a second late charge.
    /// </summary>
    private Boolean PrevChargeForThisDate(Int32 guarId, Connection con)
    {
      Boolean result = false;
      EntityCollection<PaymentProcRec> payColl = PaymentProcRec.LateChgByChartStatusAndGuarId(guarId, con);
      if (payColl.Count > 0)
        result = true;

      return result;
    }

    /// <summary>
    /// Monthly charge from the stored rate: the agreement's LateCharge divided by 1000 is the
    /// annual rate, and a twelfth of it is applied to the past-due amount. For example, 500.00 past
    /// due at an annual rate of 0.18 gives 500 × 0.015 = 7.50. If MinLateCharge were 10.00, 10.00
    /// would be charged instead.
    /// </summary>
    private Decimal CalcChargeAmount(PmtAgreeRecord.PaymentInfo PaymentInfo, PmtAgreeRecord AgreeRec)
    {
      Decimal pastDueAmount = PaymentInfo.AmtPastDue;
      Decimal chargeAmount = 0;
      Decimal minCharge = AgreeRec.MinLateCharge;
      Decimal lateCharge = AgreeRec.LateCharge / 1000;

      // Finance Charge = Amount Past Due X (annuual percentage rate / 12 mo.)

      chargeAmount = (Decimal)Math.Round((Double)pastDueAmount * ((Double)lateCharge / 12), 2, MidpointRounding.AwayFromZero);

      // The agreement's minimum applies whenever the rounded charge is lower, including for very
      // small past-due amounts.
      if (chargeAmount < minCharge)
        chargeAmount = minCharge;

      return chargeAmount;
    }



    private static void BalanceAmountIfPayAgree(FinanceChargeData guarFinanceData, DateTime servertime,
                                                 ApplyLateChargesData data, ref Decimal ChargeAmount,
                                                 ref Decimal MinBal, ref Decimal MinFC, ref Decimal FinChrgPercent)
    {
      if (guarFinanceData.PaymentAgreementRecord != null)
      {
        // First payment date not yet
        if (servertime < guarFinanceData.PaymentAgreementRecord.FirstPmtDate)
        {
          ChargeAmount = 0.00m;
          return;
        }

        MinBal = 0.00m;
        FinChrgPercent = guarFinanceData.PaymentAgreementRecord.FinanceCharge / 12;
        MinFC = 0;

        // Need to calculate all outstanding balance if less than Payment Agreement Balance + 
        //  Remaining balance in customer guarantor record
        Decimal paleft = guarFinanceData.PaymentAgreementRecord.PABalance - guarFinanceData.PaymentsNCharges;
        if (ChargeAmount > paleft)
        {
          ChargeAmount = paleft;
        }
      }

    }

    private static Decimal GetBalanceForPastDueDays(FinanceChargeData guarFinanceData)
    {
      Decimal app = 0.00m;
      for (Int32 i = guarFinanceData.PastDueDays; i < 4; i++)
      {
        switch (i)
        {
          case 0:
            app += guarFinanceData.Balance.Balance0_30;
            break;
          case 1:
            app += guarFinanceData.Balance.Balance31_60;
            break;

          case 2:
            app += guarFinanceData.Balance.Balance61_90;
            break;

          case 3:
            app += guarFinanceData.Balance.Balance91Plus;
            break;
        }
      }
      return app;
    }


    /// <summary>
    /// Returns true on success, including when there are no agreements. Returns false after an
    /// abort or a failed insert. Every insert shares one connection, so they are committed or
    /// rolled back together.
    /// </summary>
    private Boolean CreateLateCharge(ApplyLateChargesData theData)
    {
      Boolean result = true;   // Success on return


      using (Connection lateChargeCnxn = Manager.GetNewConnection())
      {
        Boolean errorReturn = false;
        PmtAgreeRecord.PaymentInfo paymentInfo = new PmtAgreeRecord.PaymentInfo();

        // Opened with true, and Commit and Rollback are called on this connection at the end, so
        // the inserts below are applied together or not at all.
        lateChargeCnxn.Open(true);

        // Get Provider string for count
        // Get string of bill types to process

        String select = String.Empty;
        String whichProviders = String.Empty;
        DateTime whatIfDate;
        DateTime servertime = lateChargeCnxn.GetServerTime();
        // whatIfDate holds the server's date with the time removed, and it is the date given to
        // PaymentInfo and to each new charge.
        whatIfDate = servertime.Date;

        whichProviders = GetProviders(theData);
        select = GetBillingTypes(theData);

        // Get all active agreements - arranged by guarantorId
        EntityCollection<PmtAgreeRecord> theRecs = PmtAgreeRecord.GetPmtAgreeRecsbyType(ApplyLateChargesManager.PA_TYPE_PATAGREEMNT, lateChargeCnxn);
        if (theRecs.Count == 0)
        {
          _logger.LogInfo("There are no payment agreements to process.");
          // Leaves without calling Commit or Rollback. Nothing has been inserted at this point,
          // and the using block closes the connection.
          return result;
        }

        Int32 ctr = 0;
        foreach (PmtAgreeRecord p in theRecs)
        {
          // Check for abort
          if (this._abortProcess)
          {
            _logger.LogError("Applying Late Charges was aborted.");
            result = false;
            // Stops the loop. Because _abortProcess is still set, the check after the loop rolls
            // back every charge inserted so far.
            break;
          }

          // Get Guarantor Financial info needed:
          // PastDueDays, Patient Name, amount due, provider to bill
          AgingChargeRecord guarFinanceData = AgingChargeRecord.ExecuteSelectforAging(lateChargeCnxn, select, whichProviders, p.GuarId);

          // Facilitates cancel process function
          if (ctr++ % 101 == 0)
          {
            if (_pulseDelegate != null)
            {
              _pulseDelegate(); // Pulse back
            }
          }

          // A null result means no aging data matched this guarantor for the selected billing
          // types and providers, so the agreement is skipped.
          if (guarFinanceData != null)
          {
            whatIfDate.AddDays(-p.GracePeriod);
            whatIfDate.AddDays(-(p.GracePeriod + 30));
            paymentInfo = new PmtAgreeRecord.PaymentInfo(p, whatIfDate, lateChargeCnxn);
            // Is total amount for this period meet agreement minimum?
            if (paymentInfo.AmtPastDue >= p.MinBalanceToCharge && paymentInfo.AmtPastDue > 0)
            {
              // Calculation:  Annual percentage rate / 12 mo.; round
              Decimal chargeAmount = CalcChargeAmount(paymentInfo, p);

              // Add late charge
              if (chargeAmount > 0)
              {
                if (!PrevChargeForThisDate(p.GuarId, lateChargeCnxn))
                {
                  // The guarantor id is used as patient, charge and guarantor id. The provider
                  // comes from the aging record.
                  ChargesRecord newCharge = new ChargesRecord();
                  newCharge.Patid = p.GuarId;
                  newCharge.ChargeId = p.GuarId;
                  newCharge.GuarantorId = p.GuarId;
                  newCharge.ChargeDate = whatIfDate.Date;
                  newCharge.ChargeClass = EProcLogClass.LateCharge;
                  newCharge.Chart_Status = EChartStatus.Financial;
                  newCharge.History = false;
                  newCharge.Amount = chargeAmount;
                  newCharge.ProviderId = guarFinanceData.ProviderId;
                  newCharge.PatientId = p.GuarId;

                  // Must insert new charge as a group.
                  if (!newCharge.Insert(lateChargeCnxn))
                  {
                    _logger.LogError(String.Format("Unable to create new charge record for guarantor {0}", newCharge.GuarantorId));
                    errorReturn = true;
                    // Ends the loop at the first failed insert. errorReturn then forces a rollback
                    // of the whole batch.
                    break;
                  }
                  else
                  {
                    _logger.AddLog(ELogLevel.Trace3, String.Format("Charge Added : guarid = {0}, provid = {1}, amount  = {2}", newCharge.GuarantorId, newCharge.ProviderId, newCharge.Amount));
                  }
                }
              }
            }
          }
        }

        // Now commit
        if (!errorReturn && !_abortProcess)
        {
          lateChargeCnxn.Commit();
        }
        else
        {
          result = false;
          lateChargeCnxn.Rollback();
        }
      }

      return result;
    }

    /// <summary>
    /// Builds an SQL list from ProvidersString. An empty first entry, or the literal "&lt;ALL&gt;",
    /// returns "&lt;ALL&gt;". Otherwise the first four characters of each comma-separated entry are
    /// quoted, with single quotes doubled. For example, "ABCD x,EFGH y" becomes "'ABCD', 'EFGH'".
    /// </summary>
    private static String GetProviders(ApplyLateChargesData theData)
    {
      Char comma = ',';
      String select = String.Empty;
      String[] providersList = theData.ProvidersString.Split(comma);
      if (String.IsNullOrEmpty(providersList[0]))
      {
        providersList[0] = "<ALL>";
      }
      if (providersList[0] == "<ALL>")
        return providersList[0];

      foreach (String provstring in providersList)
      {
        // check providers list arg 1 , 2 etc.
        String provId = provstring.Substring(0, 4).Replace("'", "''");
        if (select == String.Empty)
          select = "'" + provId + "'";
        else
          select = select + ", " + "'" + provId + "'";
      }
      return select;
    }

    /// <summary>
    /// Joins the byte ids with commas and no spaces, so {1, 4, 7} gives "1,4,7". An empty list
    /// gives an empty string.
    /// </summary>
    private static String GetBillingTypes(ApplyLateChargesData theData)
    {
      String select = String.Empty;

      foreach (Byte type in theData.BillTypesList)
      {
        // check providers list arg 1 , 2 etc.
        if (select.Length == 0)
          select = type.ToString();
        else
          select = select + "," + type.ToString();
      }
      return select;
    }

    /// <summary>
    /// Not used for this process but may implement if interest payments
    /// not already included 
    /// </summary>
    /// <param name="data"></param>
    /// <param name="servertime"></param>
    /// <param name="theData"></param>
    /// <param name="fChargeAmount"></param>
    /// <returns></returns>
    private static Decimal CalcChargeAmountifReplacement(FinanceChargeData data, DateTime servertime,
                                        ApplyLateChargesData theData, Decimal fChargeAmount)
    {
      Decimal chargeAmount = 0.00m;

      // Get balances/payments/adjustments based on past due days
      Decimal amountPastDue = GetBalanceForPastDueDays(data);

      Decimal MinBalance = 0;
      Decimal minFinCharge = 0;
      Decimal FinChrgPercent = 0;
      // Round down if payment agreement would exceed total amount
      BalanceAmountIfPayAgree(data, servertime, theData,
                          ref amountPastDue, ref MinBalance, ref minFinCharge, ref FinChrgPercent);

      // Still Over Minimum ?
      if (amountPastDue >= MinBalance && amountPastDue > 0)
      {
        chargeAmount = (Decimal)Math.Round(((Double)amountPastDue - (Double)fChargeAmount) * (Double)FinChrgPercent, 2, MidpointRounding.AwayFromZero);
        // Too small??
        if (chargeAmount < minFinCharge)
        {
          chargeAmount = minFinCharge;
        }
      }
      return chargeAmount;
    }

    /// <summary>
    /// There is no Execute Select for the aging record thus need to implemenent one
    /// </summary>
    /// <param name="con"></param>
    /// <param name="statement"></param>
    /// <returns></returns>
    public EntityCollection<AgingRecord> ExecuteSelectforAging(Connection con, String statement)
    {
      EntityCollection<AgingRecord> agingRecords;
      if (con == null)
      {
        using (Connection cnxn = Manager.GetNewConnection())
        {
          agingRecords = EntityCollection<AgingRecord>.PopulatedCollection(cnxn.ExecuteSQLQuerySelect<AgingRecord>(statement));
        }
      }
      else
      {
        agingRecords = EntityCollection<AgingRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<AgingRecord>(statement));
      }
      return agingRecords;
    }

    /// <summary>
    /// Sums TotalBilled minus Est over the guarantor's claims whose status is not 2. IFNULL returns
    /// -1 when no rows match. No claims is then treated as minAmount + 1, so the method returns
    /// true. With minAmount 25, a sum of 30 returns true and a sum of 10 returns false.
    /// </summary>
    public bool SkipIfPendingClaimsQualify(Connection con, int guarId, decimal minAmount)
    {
      // return patient-only est -- patient will bill themselves. (same as Amount Ready to Bill report)
      Decimal totEst = (Decimal)con.ExecuteSQLScalarQuery("SELECT IFNULL( SUM( TotalBilled-Est), -1 ) FROM admin.Claim WHERE guarid = " + guarId.ToString() + " AND status != 2");
      if (totEst == -1)
        totEst = minAmount + 1; // no claims

      if (totEst >= minAmount)
        return true;

      return false;
    }

    /// <summary>
    /// Selects only Est for claims with status 1 or 3. It uses a temporary connection when con is
    /// null, as ExecuteSelectforAging does.
    /// </summary>
    public EntityCollection<ClaimRecord> ExecuteSelectforOutstandingClaims(Connection con, int guarid)
    {
      string statement = "SELECT Est FROM admin.Claim WHERE guarid = " + guarid.ToString() + " AND status IN (1,3)";

      EntityCollection<ClaimRecord> collection;
      if (con == null)
      {
        using (Connection cnxn = Manager.GetNewConnection())
        {
          collection = EntityCollection<ClaimRecord>.PopulatedCollection(cnxn.ExecuteSQLQuerySelect<ClaimRecord>(statement));
        }
      }
      else
      {
        collection = EntityCollection<ClaimRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<ClaimRecord>(statement));
      }
      return collection;
    }

    void IAbortableRecurringTaskManager.AbortHandler(object sender, EventArgs e)
    {
      // Only sets the flag. The running loop notices it at its next agreement and then rolls back.
      _abortProcess = true;  
    }
  }
}
