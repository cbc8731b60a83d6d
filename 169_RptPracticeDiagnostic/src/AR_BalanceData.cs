/*
 * Builds accounts receivable and pending insurance claim totals for two reference dates: a chosen
 * as-of day and the last day of the month before it. Each total is split into current, 31-60,
 * 61-90 and over-90 day buckets. The constructor does all the work. It derives both dates and,
 * when the Collections filter is set, loads every record set once and walks every aging record.
 * For each guarantor whose billing type passes the filter, it builds per-family FamilyAR_Data and
 * FamilyInsClaim_Data objects and adds them into the shared public totals. Percentages are filled
 * in only after all families are summed, and progress and cancellation go through the
 * ReportStatusForm passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Rallato.Common;
using Rallato.ReportBase;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;
using Rallato.TcDiagnostics;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.App;
using Rallato.PORep.Finance;
using Rallato.PORep.Production;
using Rallato.PORep.Production.Notes;
using Rallato.Common.Claims;
using AdjustmentRecord = Rallato.PORep.Production.AdjustmentRecord;
using InsPaymentRecord = Rallato.PORep.Production.InsPaymentRecord;
using SpecialAdjRecord = Rallato.PORep.Production.SpecialAdjRecord;

namespace RptPracticeDiagnostic
{
  /// <summary>
  /// The totals only grow while loading runs; after construction the public properties are
  /// read-only results. The Actual and PendingClaim groups hold as-of day values, and the prev and
  /// PrevPendingClaim groups hold values for the previous month's last day.
  /// </summary>
  public class AR_BalanceData
  {
    /// <summary>
    /// Read by CalculateDates, by the Collections check in the constructor and by
    /// GuarHasSelectedBillingType; ClearMemory sets it to null.
    /// </summary>
    public KPIOption m_filterOptions;
    /// <summary>
    /// The as-of day at midnight, set by CalculateDates; records dated on or before it count toward
    /// the as-of totals.
    /// </summary>
    public DateTime m_asOfDate;
    /// <summary>
    /// Chooses how claims are selected. True uses claims currently in Sent status; false selects
    /// claims by their sent dates relative to the as-of day.
    /// </summary>
    public bool m_asOfDateIsToday;
    /// <summary>
    /// Always earlier than m_asOfDate because it is the day before the first of the as-of month.
    /// Every filter compares with &lt;=, so any record counted for the previous month is also
    /// counted for the as-of day.
    /// </summary>
    public DateTime m_lastDayOfPreviousMonth;
    /// <summary>
    /// Sums over all selected families for the as-of day; Current also includes each family's
    /// TotalCredit.
    /// </summary>
    public decimal MTD_ActualAR_Balance { get; private set; }
    public decimal MTD_ActualAR_Over90 { get; private set; }
    public decimal MTD_ActualAR_6190 { get; private set; }
    public decimal MTD_ActualAR_3160 { get; private set; }
    public decimal MTD_ActualAR_Current { get; private set; }
    public decimal MTD_prevARBalancePercent { get; private set; }
    public decimal MTD_ActualAR_Over90Percent { get; private set; }
    public decimal MTD_ActualAR_6190Percent { get; private set; }
    public decimal MTD_ActualAR_3160Percent { get; private set; }
    public decimal MTD_ActualAR_CurrentPercent { get; private set; }

    /// <summary>
    /// The same sums for the previous month's last day; only the over-90 share of these gets a
    /// percentage.
    /// </summary>
    public decimal MTD_prevAR_Balance { get; private set; }
    public decimal MTD_prevAR_Over90 { get; private set; }
    public decimal MTD_prevAR_6190 { get; private set; }
    public decimal MTD_prevAR_3160 { get; private set; }
    public decimal MTD_prevAR_Current { get; private set; }
    public decimal MTD_prevAR_Over90Percent { get; private set; }

    /// <summary>
    /// Pending claim sums for the as-of day. Their percentages are shares of the matching actual
    /// A/R bucket, not of the claim balance.
    /// </summary>
    public decimal MTD_PendingClaim_Balance { get; private set; }
    public decimal MTD_PendingClaim_Over90 { get; private set; }
    public decimal MTD_PendingClaim_6190 { get; private set; }
    public decimal MTD_PendingClaim_3160 { get; private set; }
    public decimal MTD_PendingClaim_Current { get; private set; }

    /// <summary>
    /// Summed from claims sent on or before the previous month's last day; no percentages are
    /// computed from these.
    /// </summary>
    public decimal MTD_PrevPendingClaim_Balance { get; private set; }
    public decimal MTD_PrevPendingClaim_Over90 { get; private set; }
    public decimal MTD_PrevPendingClaim_6190 { get; private set; }
    public decimal MTD_PrevPendingClaim_3160 { get; private set; }
    public decimal MTD_PrevPendingClaim_Current { get; private set; }
    public decimal MTD_PendingClaim_BalancePercent { get; private set; }
    public decimal MTD_PendingClaim_Over90Percent { get; private set; }
    public decimal MTD_PendingClaim_6190Percent { get; private set; }
    public decimal MTD_PendingClaim_3160Percent { get; private set; }
    public decimal MTD_PendingClaim_CurrentPercent { get; private set; }

    /// <summary>
    /// Every total starts at zero and the previous balance percent starts at 100. If loading is
    /// cancelled or fails, the exception is passed on to the caller.
    /// </summary>
    public AR_BalanceData(KPIOption filterOptions, ReportStatusForm repStatusForm)
    {
      // Assigned first because CalculateDates and CalculateData both read the filter.
      m_filterOptions = filterOptions;
      MTD_ActualAR_Balance = 0;
      MTD_ActualAR_Over90 = 0;
      MTD_ActualAR_6190 = 0;
      MTD_ActualAR_3160 = 0;
      MTD_ActualAR_Current = 0;
      // UpdateBalanceTotalsPercents resets this to the same 100; it is never computed from data.
      MTD_prevARBalancePercent = 100;
      MTD_ActualAR_Over90Percent = 0;
      MTD_ActualAR_6190Percent = 0;
      MTD_ActualAR_3160Percent = 0;
      MTD_ActualAR_CurrentPercent = 0;
      MTD_prevAR_Balance = 0;
      MTD_prevAR_Over90 = 0;
      MTD_prevAR_6190 = 0;
      MTD_prevAR_3160 = 0;
      MTD_prevAR_Current = 0;
      MTD_prevAR_Over90Percent = 0;

      MTD_PendingClaim_Balance = 0;
      MTD_PendingClaim_Over90 = 0;
      MTD_PendingClaim_6190 = 0;
      MTD_PendingClaim_3160 = 0;
      MTD_PendingClaim_Current = 0;
      MTD_PrevPendingClaim_Balance = 0;
      MTD_PrevPendingClaim_Over90 = 0;
      MTD_PrevPendingClaim_6190 = 0;
      MTD_PrevPendingClaim_3160 = 0;
      MTD_PrevPendingClaim_Current = 0;
      MTD_PendingClaim_BalancePercent = 0;
      MTD_PendingClaim_Over90Percent = 0;
      MTD_PendingClaim_6190Percent = 0;
      MTD_PendingClaim_3160Percent = 0;
      MTD_PendingClaim_CurrentPercent = 0;

      // Only a default; CalculateDates overwrites it before anything reads it.
      m_asOfDateIsToday = true;
      // A false return from the status form means the user cancelled, which is passed on to
      // the caller.
      if (!repStatusForm.ShowProgress("Calculate Dates - " + DateTime.Now.ToString()))
        throw new Exception("Operation Cancelled");

      // Must run before CalculateData, which filters every record against the two dates set here.
      CalculateDates();

      repStatusForm.MarkProcessProgressComplete();

      // With Collections off, the dates are still set, but every total and percent keeps its
      // starting value.
      if (m_filterOptions.Collections)
      {
        // CalculateData catches all its own exceptions and returns false. Cancellation and any
        // load or calculation error therefore both arrive here and are rethrown with the same
        // cancellation message.
        if (!CalculateData(repStatusForm))
          throw new Exception("Operation Cancelled");
      }
    }

    /// <summary>
    /// The finalizer only drops the filter reference.
    /// </summary>
    ~AR_BalanceData()
    {
      ClearMemory();
    }

    /// <summary>
    /// After this call, GuarHasSelectedBillingType would dereference a null filter, but the totals
    /// stay readable.
    /// </summary>
    public void ClearMemory()
    {
      m_filterOptions = null;
    }

    /// <summary>
    /// The time of day on SpecificDay is dropped so comparisons with record dates work on whole
    /// days.
    /// </summary>
    private void CalculateDates()
    {
      //This is the current date scoped to 0 hours 0 minutes 0 seconds 
      m_asOfDate = new DateTime(m_filterOptions.SpecificDay.Year, m_filterOptions.SpecificDay.Month, m_filterOptions.SpecificDay.Day, 0, 0, 0);

      //See if the as of day is before today
      DateTime todaysDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
      // The flag ends up true only when the as-of day is today or tomorrow. With today as the
      // 10th, the 9th is before today and gives false. The 10th and 11th are not before today and
      // not after the 11th, so they give true; the 12th is after the 11th and gives false.
      if (m_asOfDate < todaysDate)
        m_asOfDateIsToday = false;
      else
        m_asOfDateIsToday = true;

      todaysDate = todaysDate.AddDays(1);
      if (m_asOfDate > todaysDate)
        m_asOfDateIsToday = false;

      //Last day of the previous month
      m_lastDayOfPreviousMonth = new DateTime(m_asOfDate.Year, m_asOfDate.Month, 1);
      // Stepping back one day from the first of the month handles month lengths and year
      // boundaries. Any as-of day in March gives the last day of February, and any day in January
      // gives December 31 of the prior year.
      m_lastDayOfPreviousMonth = m_lastDayOfPreviousMonth.AddDays(-1);
    }

    /// <summary>
    /// Returns true when every family was processed and the percents were filled in, and false on
    /// any exception, cancellation included. A false from the form's progress calls means the user
    /// stopped; that is raised as an exception and caught below.
    /// </summary>
    private bool CalculateData(ReportStatusForm repStatusForm)
    {
      bool error = true;
      int recordCount = 0;
      try
      {
        if (!repStatusForm.ShowProgress("Loading A/R Balance Data - " + DateTime.Now.ToString()))
          throw new Exception("Operation Cancelled");

        if (!repStatusForm.UpdateProgress(10))
          throw new Exception("Operation canceled");

        EntityCollection<ClaimRecord> allPendingClaims = null;
        EntityCollection<ClaimRecord> allSentClaims = null;
        // When the as-of day counts as today, claims are taken by their current Sent status and
        // allSentClaims stays null. It is read only in the branch of CalculateInsClaimTotals that
        // runs when the flag is false.
        if (m_asOfDateIsToday)
        {
          allPendingClaims = ClaimRecord.SelectByStatus(Rallato.Common.Claims.EClaimStatus.Sent);
        }
        else
        {
          // Serves as an open lower bound so that pending claims from any earlier date are
          // included.
          var startDate = new DateTime(1800, 1, 1); //minDate
          allPendingClaims = ClaimRecord.SelectBySentPending(m_asOfDate, startDate);
          // Claims sent on the as-of day itself; CalculateInsClaimTotals adds these to each
          // family's pending list.
          allSentClaims = ClaimRecord.SelectBySentDate(m_asOfDate, m_asOfDate);

          allSentClaims.Sort();
        }
         allPendingClaims.Sort();

        if (!repStatusForm.UpdateProgress(20))
          throw new Exception("Operation canceled");

        EntityCollection<CompletedProcedureRecord> allCompletedProcedures = null;
        // Each record type is loaded once for the whole practice and sorted. The sets are then
        // passed with the connection to the per-guarantor selectors, so the loop below does not
        // load any set again per family.
        allCompletedProcedures = EntityCollection<CompletedProcedureRecord>.LoadAll();

        if (!repStatusForm.UpdateProgress(40))
          throw new Exception("Operation canceled");

        allCompletedProcedures.Sort();

        EntityCollection<AdjustmentRecord> allAdjustmentRecords;
        allAdjustmentRecords = EntityCollection<AdjustmentRecord>.LoadAll();
        if (!repStatusForm.UpdateProgress(50))
          throw new Exception("Operation canceled");

        allAdjustmentRecords.Sort();

        EntityCollection<FinAndLateChargeRecord> allFinAndLateChargeRecords;
        allFinAndLateChargeRecords = EntityCollection<FinAndLateChargeRecord>.LoadAll();
        if (!repStatusForm.UpdateProgress(60))
          throw new Exception("Operation canceled");

        allFinAndLateChargeRecords.Sort();

        EntityCollection<BalInitRecord> allBalInitRecords;
        allBalInitRecords = EntityCollection<BalInitRecord>.LoadAll();

        if (!repStatusForm.UpdateProgress(65))
          throw new Exception("Operation canceled");

        allBalInitRecords.Sort();

        EntityCollection<PatPaymentRecord> allPatPaymentRecords;
        allPatPaymentRecords = EntityCollection<PatPaymentRecord>.LoadAll();
        if (!repStatusForm.UpdateProgress(70))
          throw new Exception("Operation canceled");

        allPatPaymentRecords.Sort();

        EntityCollection<InsPaymentRecord> allInsPaymentRecords;
        allInsPaymentRecords = EntityCollection<InsPaymentRecord>.LoadAll();
        if (!repStatusForm.UpdateProgress(75))
          throw new Exception("Operation canceled");

        allInsPaymentRecords.Sort();

        EntityCollection<SpecialAdjRecord> allSpecialAdjRecords;
        allSpecialAdjRecords = EntityCollection<SpecialAdjRecord>.LoadAll();
        if (!repStatusForm.UpdateProgress(80))
          throw new Exception("Operation canceled");

        allSpecialAdjRecords.Sort();

        if (!repStatusForm.UpdateProgress(90))
          throw new Exception("Operation canceled");

        repStatusForm.MarkProcessProgressComplete();

        //Get all the Aging records (mini-families)
        List<AgingRecord> allAgingRecords = EntityCollection<AgingRecord>.LoadAll();
        if (!repStatusForm.ShowProgress("A/R Balance Data - " + DateTime.Now.ToString()))
          throw new Exception("Operation canceled");

        // With no aging records the loop body never runs, so the divisions by this count never
        // divide by zero.
        int aging_recordCount = allAgingRecords.Count;
        repStatusForm.UpdateListBox("Total Aging Records - " + aging_recordCount.ToString());

        int percentDone = 1;
        // One connection is opened for the whole loop and shared by every per-guarantor lookup. It
        // is disposed when the loop ends or an exception leaves it.
        using (Connection con = new Manager().CreateConnection())
        foreach (AgingRecord crtRecord in allAgingRecords)
        {
          recordCount++;
          // Integer math reports progress at most once per whole percent. With 200 records, record
          // 1 gives 0 and is skipped, record 2 gives 1 and reports 1, the target then becomes 2,
          // and record 4 reports 2.
          if (((recordCount * 100) / aging_recordCount) >= percentDone)
          {
            percentDone = ((recordCount * 100) / aging_recordCount);
            if (!repStatusForm.UpdateProgress(percentDone))
              throw new Exception("Operation canceled");

            percentDone++;
          }

          //Check to see if this guarantor should be looked at
          //If they are billed to collections then they are in the search
          //Need to check each mini-family (a guarantor with its dependents)
          bool bBillToCollections = GuarHasSelectedBillingType(crtRecord.BillingType);
          // Guarantors whose billing type is not selected add nothing to any total.
          if (bBillToCollections)
          {
            //Get all the pertinent records (by guarantor id) - this 
            //Will be the entire mini-family that the current guarantor is a part of
            CalulateFamilyARTotals(con, crtRecord.GuarantorId, allCompletedProcedures, allAdjustmentRecords, allFinAndLateChargeRecords,
              allBalInitRecords, allPatPaymentRecords, allInsPaymentRecords, allSpecialAdjRecords);

            // The claim totals are built from claims alone and do not read the A/R totals, so
            // running this before or after the family A/R step gives the same results.
            CalculateInsClaimTotals(con, crtRecord.GuarantorId, allPendingClaims, allSentClaims);
          }
        }

        allCompletedProcedures = null;
        allPatPaymentRecords = null;
        allInsPaymentRecords = null;

        // Percentages divide the summed totals, so they can only be computed after every family
        // has been added.
        UpdateBalanceTotalsPercents();
        UpdatePendingClaimPercents();

      }
      catch (Exception e)
      {
        // The error log is created and disposed here, and the message and the number of aging
        // records reached are written to the console.
        GenericErrorLog errorLog = new GenericErrorLog("calc aging", false);
        Console.WriteLine(e.Message + " recordCount = " + recordCount);
        errorLog?.Dispose();
        error = false;
      }
      return error;
    }

    /// <summary>
    /// Builds the pending insurance claim amounts for one guarantor, ages them against both
    /// reference dates and adds them to the shared claim totals.
    /// </summary>
    private void CalculateInsClaimTotals(Connection con, int GuarId, EntityCollection<ClaimRecord> allPendingClaims, EntityCollection<ClaimRecord> allSentClaims)
    {
      FamilyInsClaim_Data familyInsClaim_AsOf = new FamilyInsClaim_Data(m_asOfDate);
      FamilyInsClaim_Data familyInsClaim_previous = new FamilyInsClaim_Data(m_lastDayOfPreviousMonth);

      EntityCollection<ClaimRecord> pendingClaims;
      DateTime startDate = new DateTime(1800, 1, 1); //minDate
      if (m_asOfDateIsToday)
      {
        // Selection uses the claims preloaded in CalculateData together with the connection.
        pendingClaims = ClaimRecord.SelectByGuarIdAndStatus(con, GuarId, Rallato.Common.Claims.EClaimStatus.Sent, allPendingClaims);
      }
      else
      {
        EntityCollection<ClaimRecord> sentClaims = ClaimRecord.SelectByGuarIdAndSentDate(con, GuarId, m_asOfDate, m_asOfDate, allSentClaims);
        pendingClaims = ClaimRecord.SelectByGuarIdAndSentPending(con, GuarId, m_asOfDate, startDate, allPendingClaims);
        // Claims sent on the as-of day are added to the pending list, so they are aged and counted
        // alongside the claims pending at that day.
        foreach(var sentClaim in sentClaims)
        {
          pendingClaims.Add(sentClaim);
        }
      }

      decimal total = 0;
      foreach (ClaimRecord record in pendingClaims)
      {
        // Preauthorization claims add nothing to either reference date.
        if (record.Type != Rallato.Common.Claims.EClaimType.Preauthorize)
        {
          // Reset for each claim so that an attached secondary claim adds zero rather than the
          // previous claim's amount.
          total = 0;
          // Primary and untyped claims count their full billed amount.
          if (record.InsType == Rallato.Common.Claims.EClaimInsType.PrimaryDentalClaim || record.InsType == Rallato.Common.Claims.EClaimInsType.None)
          {
            total = record.TotalBilled;
          }
          else
          {
            // A non-primary claim whose primary is in this same list contributes zero, because the
            // primary is already counted at its full billed amount. Only a claim whose primary is
            // absent counts what remains after the primary's receipts.
            if (!RecordAttachedToAnotherClaim(record, pendingClaims))
            {
              total = GetRemainingBilled(record);
            }
          }

          // Age comes from the sent date. A claim that passes the previous-month test also passes
          // this one.
          if (record.DateSent <= m_asOfDate)
          {
            familyInsClaim_AsOf.AddPendingClaim(total, record.DateSent);
          }

          if (record.DateSent <= m_lastDayOfPreviousMonth)
          {
            familyInsClaim_previous.AddPendingClaim(total, record.DateSent);
          }
        }
      }

      UpdateClaimTotals(familyInsClaim_AsOf, familyInsClaim_previous);
    }

    /// <summary>
    /// A linear scan that returns true as soon as any claim in the list has the ClaimId this claim
    /// points to through PrimClaimId. It runs once per non-primary claim, so the cost grows with
    /// the square of the family's claim count.
    /// </summary>
    private bool RecordAttachedToAnotherClaim(ClaimRecord secondaryRecord, EntityCollection<ClaimRecord> pendingClaims)
    {
      bool attached = false;
      for (int i = 0; i < pendingClaims.Count && !attached; i++)
      {
        ClaimRecord otherRecord = pendingClaims[i];
        if (secondaryRecord.PrimClaimId == otherRecord.ClaimId)
        {
          attached = true;
        }
      }

      return attached;
    }

    /// <summary>
    /// Each ratio is set only when its denominator is non-zero; otherwise it keeps the 0 set by the
    /// constructor. For example, pending over-90 of 250 against actual over-90 of 1000 gives 0.25,
    /// stored as 25.00.
    /// </summary>
    private void UpdatePendingClaimPercents()
    {
      if (MTD_prevAR_Balance != 0)
      {
        // This one uses the whole-number overload, so a ratio of 0.3333 becomes 33.
        MTD_prevAR_Over90Percent = GetPercent(MTD_prevAR_Over90 / MTD_prevAR_Balance);
      }

      if (MTD_ActualAR_Balance != 0)
      {
        MTD_PendingClaim_BalancePercent = GetPercent(MTD_PendingClaim_Balance / MTD_ActualAR_Balance, 2);
      }

      if (MTD_ActualAR_Over90 != 0)
      {
        MTD_PendingClaim_Over90Percent = GetPercent(MTD_PendingClaim_Over90 / MTD_ActualAR_Over90, 2);
      }

      if (MTD_ActualAR_6190 != 0)
      {
        MTD_PendingClaim_6190Percent = GetPercent(MTD_PendingClaim_6190 / MTD_ActualAR_6190, 2);
      }

      if (MTD_ActualAR_3160 != 0)
      {
        MTD_PendingClaim_3160Percent = GetPercent(MTD_PendingClaim_3160 / MTD_ActualAR_3160, 2);
      }

      if (MTD_ActualAR_Current != 0)
      {
        MTD_PendingClaim_CurrentPercent = GetPercent(MTD_PendingClaim_Current / MTD_ActualAR_Current, 2);
      }
    }

    /// <summary>
    /// Returns this claim's billed amount less what was received on the claim named by PrimClaimId,
    /// and never goes below zero. Billed 300 with 120 received gives 180; billed 300 with 350
    /// received gives -50, stored as 0. When no claim matches, the result is 0.
    /// </summary>
    private decimal GetRemainingBilled(ClaimRecord record)
    {
      decimal total = 0;
      total = 0;

      // This lookup does not take the shared connection, and it runs once for each non-primary
      // claim that is not attached.
      EntityCollection<ClaimRecord> assocRecords = ClaimRecord.SelectByClaimId(record.PrimClaimId);
      if (assocRecords.Count > 0)
      {
        // Only the first match is used.
        ClaimRecord assocRecord = assocRecords[0];
        total = record.TotalBilled - assocRecord.TotalReceived;
      }

      if (total < 0)
      {
        total = 0;
      }

      return total;
    }

    /// <summary>
    /// With all billing types selected, the type is not examined.
    /// </summary>
    public bool GuarHasSelectedBillingType(Int16 BillingType)
    {
      bool bBillToCollections = false;
      if (m_filterOptions.AllBillingTypes)
      {
        bBillToCollections = true;
      }
      else
      {
        bBillToCollections = m_filterOptions.IsBillingTypeSelected(BillingType);
      }

      return bBillToCollections;
    }

    /// <summary>
    /// Builds one family's A/R for both reference dates from the preloaded collections, then adds
    /// the results into the shared totals.
    /// </summary>
    private void CalulateFamilyARTotals(Connection con, int GuarId, EntityCollection<CompletedProcedureRecord> allCompletedProcedures, EntityCollection<AdjustmentRecord> allAdjustmentRecords,
                                  EntityCollection<FinAndLateChargeRecord> allFinAndLateChargeRecords,
                                  EntityCollection<BalInitRecord> allBalInitRecords,
                                  EntityCollection<PatPaymentRecord> allPatPaymentRecords,
                                  EntityCollection<InsPaymentRecord> allInsPaymentRecords,
                                  EntityCollection<SpecialAdjRecord> allSpecialAdjRecords)
    {
      FamilyAR_Data familyAR_AsOf = new FamilyAR_Data(m_asOfDate);
      FamilyAR_Data familyAR_previous = new FamilyAR_Data(m_lastDayOfPreviousMonth);

      //Completed Procedures
      EntityCollection<CompletedProcedureRecord> completedProcedures = CompletedProcedureRecord.ByGuarID_Ex(con, allCompletedProcedures, GuarId);

      //Adjustments
      EntityCollection<AdjustmentRecord> adjustments = AdjustmentRecord.ByGuarIDCon(con, GuarId, allAdjustmentRecords);

      //Finance and Late Charges
      EntityCollection<FinAndLateChargeRecord> financeAndLateCharges = FinAndLateChargeRecord.ByGuaratorIdCon(con, GuarId, allFinAndLateChargeRecords);

      //Initial Balance
      EntityCollection<BalInitRecord> initialBalance = BalInitRecord.ByGuarIdCon(con, GuarId, allBalInitRecords);

      //Patient Payments
      EntityCollection<PatPaymentRecord> patientPayments = PatPaymentRecord.ByGuarIDCon(con, GuarId, allPatPaymentRecords);

      //Insurance Payments
      EntityCollection<InsPaymentRecord> insurancePayments = InsPaymentRecord.ByGuarIDCon(con, GuarId, allInsPaymentRecords);

      //Special Adjustments
      EntityCollection<SpecialAdjRecord> specialAdjustments = SpecialAdjRecord.ByGuarIDCon(con, GuarId, allSpecialAdjRecords);

      //calculate the prod procs totals
      CalcProdProcedures(ref familyAR_AsOf, ref familyAR_previous, completedProcedures);

      //calculate the adjustments totals
      CalcAdjustments(ref familyAR_AsOf, ref familyAR_previous, adjustments);

      //calculate the financer and late charges totals
      CalcFinanceAndLateCharges(ref familyAR_AsOf, ref familyAR_previous, financeAndLateCharges);

      //calculate the initial balance totals
      CalcInitialBalance(ref familyAR_AsOf, ref familyAR_previous, initialBalance);

      //calculate the pat payments totals
      CalcPatientPayments(ref familyAR_AsOf, ref familyAR_previous, patientPayments);

      //calculate the ins payments totals
      CalcInsurancePayments(ref familyAR_AsOf, ref familyAR_previous, insurancePayments);

      //calculate the special adjustments totals
      CalcSpecialAdjustments(ref familyAR_AsOf, ref familyAR_previous, specialAdjustments);

      // Totals are computed only after every category has been added to both objects. The
      // offsetting adjustments are applied inside CalcAdjustments, after procedures and
      // adjustments are in but before finance charges, initial balances, payments and special
      // adjustments are added. Reordering the Calc calls changes what is present at that step.
      familyAR_AsOf.CalculateTotalBalance();
      familyAR_previous.CalculateTotalBalance();

      UpdateBalanceTotals(familyAR_AsOf, familyAR_previous);
    }

    /// <summary>
    /// Resets the previous-balance percent to 100. When the as-of balance is non-zero, each as-of
    /// bucket is stored as a share of it; for example, a balance of 2000 with 500 over 90 gives
    /// 25.00.
    /// </summary>
    private void UpdateBalanceTotalsPercents()
    {
      MTD_prevARBalancePercent = 100;

      if (MTD_ActualAR_Balance != 0)
      {
        MTD_ActualAR_Over90Percent = GetPercent(MTD_ActualAR_Over90 / MTD_ActualAR_Balance, 2);
        MTD_ActualAR_6190Percent = GetPercent(MTD_ActualAR_6190 / MTD_ActualAR_Balance, 2);
        MTD_ActualAR_3160Percent = GetPercent(MTD_ActualAR_3160 / MTD_ActualAR_Balance, 2);
        MTD_ActualAR_CurrentPercent = GetPercent(MTD_ActualAR_Current / MTD_ActualAR_Balance, 2);
      }
    }

    /// <summary>
    /// Scales a ratio to a percent and rounds halves away from zero, so 0.12345 becomes 12.35 at
    /// two places rather than 12.34.
    /// </summary>
    private decimal GetPercent(decimal decimalValue, int decimals)
    {
      return decimal.Round(decimalValue * 100, decimals, MidpointRounding.AwayFromZero);
    }
    /// <summary>
    /// The whole-number variant: 0.125 becomes 12.5, which rounds to 13.
    /// </summary>
    private decimal GetPercent(decimal decimalValue)
    {
      return decimal.Round(decimalValue * 100, 0, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Adds one family's values to the running totals. The family's TotalCredit is folded into the
    /// Current bucket for both dates rather than kept separately.
    /// </summary>
    private void UpdateBalanceTotals(FamilyAR_Data familyAR_AsOf, FamilyAR_Data familyAR_previous)
    {
      MTD_ActualAR_Balance += familyAR_AsOf.ActualTotalBalance;
      MTD_ActualAR_Over90 += familyAR_AsOf.ActualAROver90;
      MTD_ActualAR_6190 += familyAR_AsOf.ActualAR6190;
      MTD_ActualAR_3160 += familyAR_AsOf.ActualAR3160;
      MTD_ActualAR_Current += familyAR_AsOf.ActualARCurrent;
      MTD_ActualAR_Current += familyAR_AsOf.TotalCredit;
      
      MTD_prevAR_Balance += familyAR_previous.ActualTotalBalance;
      MTD_prevAR_Over90 += familyAR_previous.ActualAROver90;
      MTD_prevAR_6190 += familyAR_previous.ActualAR6190;
      MTD_prevAR_3160 += familyAR_previous.ActualAR3160;
      MTD_prevAR_Current += familyAR_previous.ActualARCurrent;
      MTD_prevAR_Current += familyAR_previous.TotalCredit;
    }

    /// <summary>
    /// Adds one family's pending claim sums for both dates to the running totals. Every call only
    /// adds, so the order of families does not matter.
    /// </summary>
    private void UpdateClaimTotals(FamilyInsClaim_Data familyPendingClaim_AsOf, FamilyInsClaim_Data familyPendingClaim_previous)
    {
      MTD_PendingClaim_Balance += familyPendingClaim_AsOf.PendingTotalBalance;
      MTD_PendingClaim_Over90 += familyPendingClaim_AsOf.PendingClaimOver90;
      MTD_PendingClaim_6190 += familyPendingClaim_AsOf.PendingClaim6190;
      MTD_PendingClaim_3160 += familyPendingClaim_AsOf.PendingClaim3160;
      MTD_PendingClaim_Current += familyPendingClaim_AsOf.PendingClaimCurrent;

      MTD_PrevPendingClaim_Balance += familyPendingClaim_previous.PendingTotalBalance;
      MTD_PrevPendingClaim_Over90 += familyPendingClaim_previous.PendingClaimOver90;
      MTD_PrevPendingClaim_6190 += familyPendingClaim_previous.PendingClaim6190;
      MTD_PrevPendingClaim_3160 += familyPendingClaim_previous.PendingClaim3160;
      MTD_PrevPendingClaim_Current += familyPendingClaim_previous.PendingClaimCurrent;
    }

    /// <summary>
    /// Each procedure counts for the as-of day if dated on or before it, and again for the previous
    /// month if dated on or before that month's end. Each amount is passed with its own date.
    /// </summary>
    private void CalcProdProcedures(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous,
      EntityCollection<CompletedProcedureRecord> completedProcedures)
    {
      foreach (CompletedProcedureRecord crt in completedProcedures)
      {
        if (crt.Date <= m_asOfDate)
        {
          familyAR_AsOf.AddProduction(crt.Amount, crt.Date);
        }

        if (crt.Date <= m_lastDayOfPreviousMonth)
        {
          familyAR_previous.AddProduction(crt.Amount, crt.Date);
        }
      }
    }
    /// <summary>
    /// Only the as-of pass separates out offsetting adjustments; for the previous month, every
    /// adjustment up to month end goes through AddProduction.
    /// </summary>
    private void CalcAdjustments(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous, EntityCollection<AdjustmentRecord> adjustments)
    {
      foreach (AdjustmentRecord adj in adjustments)
      {
        if (adj.Date <= m_asOfDate)
        {
          // Only negative amounts flagged as offsetting are held aside; a positive flagged amount
          // goes through AddProduction like any other adjustment.
          if (adj.Amount < 0 && adj.OffsettingAdjustment)
          {
            familyAR_AsOf.AddToOffsettingAdjustments(adj.Amount, adj.Date);
            //Offsetting adjustments are put in the total column and later applied to one bucket or another
            //Dependening on their age.  See FamilyAR_Data::ApplyOffsettingaToActual() for more
          }
          else
          {
            familyAR_AsOf.AddProduction(adj.Amount, adj.Date);
          }
        }

        if (adj.Date <= m_lastDayOfPreviousMonth)
        {
          familyAR_previous.AddProduction(adj.Amount, adj.Date);
        }
      }

      // Runs once, after all of this family's adjustments are in.
      familyAR_AsOf.ApplyOffsettingaToActual();
    }

    /// <summary>
    /// Uses the same two-date filtering as procedures, in one pass over the family's finance and
    /// late charges.
    /// </summary>
    private void CalcFinanceAndLateCharges(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous, EntityCollection<FinAndLateChargeRecord> financeAndLateCharges)
    {
      foreach (FinAndLateChargeRecord crt in financeAndLateCharges)
      {
        if (crt.Date <= m_asOfDate)
        {
          familyAR_AsOf.AddProduction(crt.Amount, crt.Date);
        }

        if (crt.Date <= m_lastDayOfPreviousMonth)
        {
          familyAR_previous.AddProduction(crt.Amount, crt.Date);
        }
      }
    }
    /// <summary>
    /// Initial balances carry their own aging, so their bucket balances are added directly rather
    /// than aged by date.
    /// </summary>
    private void CalcInitialBalance(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous, EntityCollection<BalInitRecord> initialBalance)
    {
      foreach (BalInitRecord crt in initialBalance)
      {
        if (crt.Date <= m_asOfDate)
        {
          // A negative total counts whole as credit and its buckets are ignored. Otherwise
          // TotalAmount itself is not added, only the four bucket balances.
          if (crt.TotalAmount < 0)
          {
            familyAR_AsOf.TotalCredit += crt.TotalAmount;
          }
          else
          {
            familyAR_AsOf.ActualARCurrent += crt.Balance0;
            familyAR_AsOf.ActualAR3160 += crt.Balance30;
            familyAR_AsOf.ActualAR6190 += crt.Balance60;
            familyAR_AsOf.ActualAROver90 += crt.Balance90;
          }
        }

        if (crt.Date <= m_lastDayOfPreviousMonth)
        {
          if (crt.TotalAmount < 0)
          {
            familyAR_previous.TotalCredit += crt.TotalAmount;
          }
          else
          {
            familyAR_previous.ActualARCurrent += crt.Balance0;
            familyAR_previous.ActualAR3160 += crt.Balance30;
            familyAR_previous.ActualAR6190 += crt.Balance60;
            familyAR_previous.ActualAROver90 += crt.Balance90;
          }
        }
      }
    }

    /// <summary>
    /// Uses the same two-date filtering; amounts are passed as stored, so any sign convention comes
    /// from the records.
    /// </summary>
    private void CalcPatientPayments(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous, EntityCollection<PatPaymentRecord> patientPayments)
    {
      foreach (PatPaymentRecord crt in patientPayments)
      {
        if (crt.Date <= m_asOfDate)
        {
          familyAR_AsOf.AddProduction(crt.Amount, crt.Date);
        }

        if (crt.Date <= m_lastDayOfPreviousMonth)
        {
          familyAR_previous.AddProduction(crt.Amount, crt.Date);
        }
      }
    }
    /// <summary>
    /// Handled the same way as patient payments.
    /// </summary>
    private void CalcInsurancePayments(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous, EntityCollection<InsPaymentRecord> insurancePayments)
    {
      foreach (InsPaymentRecord crt in insurancePayments)
      {
        if (crt.Date <= m_asOfDate)
        {
          familyAR_AsOf.AddProduction(crt.Amount, crt.Date);
        }

        if (crt.Date <= m_lastDayOfPreviousMonth)
        {
          familyAR_previous.AddProduction(crt.Amount, crt.Date);
        }
      }
    }

    /// <summary>
    /// Handled the same way; these are the last category added before the family totals are
    /// computed.
    /// </summary>
    private void CalcSpecialAdjustments(ref FamilyAR_Data familyAR_AsOf, ref FamilyAR_Data familyAR_previous,
      EntityCollection<SpecialAdjRecord> specialAdjustments)
    {
      foreach (SpecialAdjRecord crt in specialAdjustments)
      {
        if (crt.Date <= m_asOfDate)
        {
          familyAR_AsOf.AddProduction(crt.Amount, crt.Date);
        }

        if (crt.Date <= m_lastDayOfPreviousMonth)
        {
          familyAR_previous.AddProduction(crt.Amount, crt.Date);
        }
      }
    }
  }

  /// <summary>
  /// Ages pending claim amounts against one reference date; the caller makes one for the as-of day
  /// and one for the previous month's last day.
  /// </summary>
  class FamilyInsClaim_Data
  {
    public decimal PendingTotalBalance;
    public decimal PendingClaimCurrent;
    public decimal PendingClaimOver90;
    public decimal PendingClaim6190;
    public decimal PendingClaim3160;
    /// <summary>
    /// The reference date that claim dates are measured back from.
    /// </summary>
    DateTime m_currentDate;
    public FamilyInsClaim_Data(DateTime currentDate)
    {
      m_currentDate = currentDate;

      PendingTotalBalance = 0;
      PendingClaimCurrent = 0;
      PendingClaimOver90 = 0;
      PendingClaim6190 = 0;
      PendingClaim3160 = 0;
    }
    /// <summary>
    /// Every amount goes into the total and into exactly one bucket, so the four buckets always sum
    /// to PendingTotalBalance. For dates at midnight and a reference day D, a claim sent exactly 30
    /// days before D is current. A claim sent 31 to 60 days before falls in 31-60, 61 to 90 days
    /// before falls in 61-90, and anything older goes over 90.
    /// </summary>
    public void AddPendingClaim(decimal money, DateTime date)
    {
      PendingTotalBalance += money;

      if (date >= m_currentDate.AddDays(-30))
      {
        PendingClaimCurrent += money;
      }
      else if (date >= m_currentDate.AddDays(-60))
      {
        PendingClaim3160 += money;
      }
      else if (date >= m_currentDate.AddDays(-90))
      {
        PendingClaim6190 += money;
      }
      else
      {
        PendingClaimOver90 += money;
      }
    }
  }
}
