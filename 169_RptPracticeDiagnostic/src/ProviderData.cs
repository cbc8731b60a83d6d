/*
 * Builds per-provider figures for four periods: the previous calendar month, the current month up
 * to the as-of date, the next calendar month, and the year up to the as-of date. The constructor
 * zeroes every figure and creates a ProviderSchedule from the appointment data; available days,
 * available and scheduled time, and broken-appointment figures are read from that schedule through
 * pass-through properties. Callers feed dated amounts into AddProductionAmount, then call
 * CalculateProviderData for averages and unfilled hours, and CalculateProductionPercents for
 * shares of dentist or hygienist totals. Both calculations read the sums once, so all amounts must
 * be added first. ProviderDataCollection looks up instances by provider id.
 */
using System;
using System.Collections.ObjectModel;

using Rallato.PORep.Practice;
using Rallato.CanvasWrap;
using Persist;

namespace RptPracticeDiagnostic
{
  /// <summary>
  /// Properties with private setters are written only by this class; those with public setters are
  /// zeroed here and otherwise assigned by callers.
  /// </summary>
  public class ProviderData
  {
    /// <summary>
    /// Supplies id, name and class. It is null after ClearMemory, and ProviderId, ProviderName,
    /// IsProvider and ProviderIsPrimary then throw NullReferenceException.
    /// </summary>
    private ProviderRecord m_providerRecord;
    /// <summary>
    /// Production totals summed by AddProductionAmount. The prev figure matches month and year
    /// against the schedule's PreviousMonthDate, MTD covers the first of this month through the
    /// as-of date, Next matches the next month's month and year, and YTD covers the first of the
    /// year through the as-of date.
    /// </summary>
    public decimal MTD_prevProviderProduction { get; private set; }
    public decimal MTD_providerProduction { get; private set; }
    public decimal Next_providerProduction { get; private set; }
    public decimal YTD_providerProduction { get; private set; }

    /// <summary>
    /// Set by CalculateProviderData as production divided by available days, rounded to two places;
    /// there is no Next daily average.
    /// </summary>
    public decimal MTD_prevProviderAverageDailyProduction { get; private set; }
    public decimal MTD_providerAverageDailyProduction { get; private set; }
    public decimal YTD_providerAverageDailyProduction { get; private set; }

    /// <summary>
    /// Production divided by available time, rounded to two places, and 0 when available time is 0.
    /// </summary>
    public decimal MTD_prevProviderAverageHourlyProduction { get; private set; }
    public decimal MTD_providerAverageHourlyProduction { get; private set; }
    public decimal Next_providerAverageHourlyProduction { get; private set; }
    public decimal YTD_providerAverageHourlyProduction { get; private set; }

    /// <summary>
    /// Available time minus scheduled time, clamped at zero by CalculateProviderData, so
    /// overbooking never shows as a negative.
    /// </summary>
    public decimal MTD_prevProviderUnfilledHours { get; private set; }
    public decimal MTD_providerUnfilledHours { get; private set; }
    public decimal Next_providerUnfilledHours { get; private set; }
    public decimal YTD_providerUnfilledHours { get; private set; }

    /// <summary>
    /// Counts and amounts from here on are not computed in this class; they stay at zero unless a
    /// caller assigns them.
    /// </summary>
    public int MTD_prevProviderNewPatients { get; set; }
    public int MTD_providerNewPatients { get; set; }
    public int YTD_providerNewPatients { get; set; }

    public decimal MTD_prevProviderAmountOfTxDiagnosedForNewPatients { get; set; }
    public decimal MTD_providerAmountOfTxDiagnosedForNewPatients { get; set; }
    public decimal YTD_providerAmountOfTxDiagnosedForNewPatients { get; set; }

    public decimal MTD_prevProviderAmountAcceptedByNewPatients { get; set; }
    public decimal MTD_providerAmountAcceptedByNewPatients { get; set; }
    public decimal YTD_providerAmountAcceptedByNewPatients { get; set; }

    public decimal MTD_prevProviderNewPatientsReferredBYPatient { get; set; }
    public decimal MTD_providerNewPatientsReferredBYPatient { get; set; }
    public decimal YTD_providerNewPatientsReferredBYPatient { get; set; }

    public decimal MTD_prevProviderNewPatientsReferredBYDrOther { get; set; }
    public decimal MTD_providerNewPatientsReferredBYDrOther { get; set; }
    public decimal YTD_providerNewPatientsReferredBYDrOther { get; set; }

    public decimal MTD_prevProviderNewPatientsReferredBYDrPerson { get; set; }
    public decimal MTD_providerNewPatientsReferredBYDrPerson { get; set; }
    public decimal YTD_providerNewPatientsReferredBYDrPerson { get; set; }

    public decimal MTD_prevProviderNewPatientsReferredBYMarketing { get; set; }
    public decimal MTD_providerNewPatientsReferredBYMarketing { get; set; }
    public decimal YTD_providerNewPatientsReferredBYMarketing { get; set; }

    public decimal MTD_prevProviderNewPatientsReferredBYAll { get; set; }
    public decimal MTD_providerNewPatientsReferredBYAll { get; set; }
    public decimal YTD_providerNewPatientsReferredBYAll { get; set; }

    public decimal MTD_prevProviderBrokenApptRevenueLost { get; set; }
    public decimal MTD_providerBrokenApptRevenueLost { get; set; }
    public decimal Next_providerBrokenApptRevenueLost { get; set; }
    public decimal YTD_providerBrokenApptRevenueLost { get; set; }

    public decimal MTD_prevProviderPercentOfNewPatients { get; set; }
    public decimal MTD_providerPercentOfNewPatients { get; set; }
    public decimal YTD_providerPercentOfNewPatients { get; set; }

    public decimal MTD_prevProviderPercentOfTxDiagnosedForNewPatients { get; set; }
    public decimal MTD_providerPercentOfTxDiagnosedForNewPatients { get; set; }
    public decimal YTD_providerPercentOfTxDiagnosedForNewPatients { get; set; }

    public decimal MTD_prevProviderPercentAcceptedByNewPatients { get; set; }
    public decimal MTD_providerPercentAcceptedByNewPatients { get; set; }
    public decimal YTD_providerPercentAcceptedByNewPatients { get; set; }

    /// <summary>
    /// Computed as plain fractions, not scaled by 100: a provider MTD production of 2500 against a
    /// dentist MTD total of 10000 gives 0.25.
    /// </summary>
    public decimal MTD_prevProviderProductionPercentOfMTD_prevTotalProviderProduction { get; set; }
    public decimal MTD_providerProductionPercentOfMTD_totalProviderProduction { get; set; }
    public decimal YTD_providerProductionPercentOfYTD_totalProviderProduction { get; set; }

    public decimal MTD_prevProviderAverageNewPatientPotential { get; set; }
    public decimal MTD_providerAverageNewPatientPotential { get; set; }
    public decimal YTD_providerAverageNewPatientPotential { get; set; }

    public decimal MTD_prevProviderPercentAverageNewPatientPotential { get; set; }
    public decimal MTD_providerPercentAverageNewPatientPotential { get; set; }
    public decimal YTD_providerPercentAverageNewPatientPotential { get; set; }

    public decimal MTD_prevProviderPercentOfNewPatientsReferredBYPatient { get; set; }
    public decimal MTD_providerPercentOfNewPatientsReferredBYPatient { get; set; }
    public decimal YTD_providerPercentOfNewPatientsReferredBYPatient { get; set; }

    public decimal MTD_prevProviderPercentOfNewPatientsReferredBYDrOther { get; set; }
    public decimal MTD_providerPercentOfNewPatientsReferredBYDrOther { get; set; }
    public decimal YTD_providerPercentOfNewPatientsReferredBYDrOther { get; set; }

    public decimal MTD_prevProviderPercentOfNewPatientsReferredBYAll { get; set; }
    public decimal MTD_providerPercentOfNewPatientsReferredBYAll { get; set; }
    public decimal YTD_providerPercentOfNewPatientsReferredBYAll { get; set; }


    public decimal MTD_prevProviderScheduledTimePercentOfTotalScheduled { get; set; }
    public decimal MTD_providerScheduledTimePercentOfTotalScheduled { get; set; }
    public decimal Next_providerScheduledTimePercentOfTotalScheduled { get; set; }
    public decimal YTD_providerScheduledTimePercentOfTotalScheduled { get; set; }

    public decimal MTD_prevProviderBrokenApptsPercentOfTotalBrokenAppts { get; set; }
    public decimal MTD_providerBrokenApptsPercentOfTotalBrokenAppts { get; set; }
    public decimal Next_providerBrokenApptsPercentOfTotalBrokenAppts { get; set; }
    public decimal YTD_providerBrokenApptsPercentOfTotalBrokenAppts { get; set; }

    public decimal MTD_prevProviderBrokenApptPercentOfScheduled { get; set; }
    public decimal MTD_providerBrokenApptPercentOfScheduled { get; set; }
    public decimal Next_providerBrokenApptPercentOfScheduled { get; set; }
    public decimal YTD_providerBrokenApptPercentOfScheduled { get; set; }

    public decimal MTD_prevProviderBrokenApptRevenueLostPercentOfTotalRevenueLost { get; set; }
    public decimal MTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost { get; set; }
    public decimal Next_providerBrokenApptRevenueLostPercentOfTotalRevenueLost { get; set; }
    public decimal YTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost { get; set; }

    public decimal MTD_prevValueOfProviderUnfilledHours { get; set; }
    public decimal MTD_valueOfProviderUnfilledHours { get; set; }
    public decimal Next_valueOfProviderUnfilledHours { get; set; }
    public decimal YTD_valueOfProviderUnfilledHours { get; set; }

    public decimal MTD_PrevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours { get; set; }
    public decimal MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours { get; set; }
    public decimal Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours { get; set; }
    public decimal YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours { get; set; }

    /// <summary>
    /// Each schedule-backed getter dereferences m_provSchedule, which is null when the record was
    /// null at construction or after ClearMemory, so the getter then throws.
    /// </summary>
    public decimal MTD_prevProviderAvailableDays
    {
      get
      {
        return m_provSchedule.MTD_prevProviderAvailableDays;
      }
    }
    public decimal MTD_providerAvailableDays
    {
      get
      {
        return m_provSchedule.MTD_providerAvailableDays;
      }
    }
    public decimal YTD_providerAvailableDays
    {
      get
      {
        return m_provSchedule.YTD_providerAvailableDays;
      }
    }

    public decimal MTD_prevProviderAvailableTime
    {
      get
      {
        return m_provSchedule.MTD_prevProviderAvailableTime;
      }
    }
    public decimal MTD_providerAvailableTime
    {
      get
      {
        return m_provSchedule.MTD_providerAvailableTime;
      }
    }
    public decimal Next_providerAvailableTime
    {
      get
      {
        return m_provSchedule.Next_providerAvailableTime;
      }
    }
    public decimal YTD_providerAvailableTime
    {
      get
      {
        return m_provSchedule.YTD_providerAvailableTime;
      }
    }

    /// <summary>
    /// Scheduled time comes from the schedule's total-scheduled-time fields, which
    /// CalculateProviderData subtracts from available time.
    /// </summary>
    public decimal MTD_prevProviderScheduledTime
    {
      get
      {
        return m_provSchedule.MTD_prevTotalProviderScheduledTime;
      }
    }
    public decimal MTD_providerScheduledTime
    {
      get { return m_provSchedule.MTD_totalProviderScheduledTime; }
    }
    public decimal Next_providerScheduledTime
    {
      get { return m_provSchedule.Next_totalProviderScheduledTime; }
    }
    public decimal YTD_providerScheduledTime
    {
      get { return m_provSchedule.YTD_totalProviderScheduledTime; }
    }

    /// <summary>
    /// Created once in the constructor and holds the availability, scheduling and
    /// broken-appointment figures for this provider.
    /// </summary>
    private ProviderSchedule m_provSchedule;
    /// <summary>
    /// Supplies the first day of this month, of next month and of the year, and the as-of date,
    /// which bound the periods in AddProductionAmount.
    /// </summary>
    private DatabaseData m_databaseData;

    /// <summary>
    /// isDentist decides whether CalculateProductionPercents divides by the dentist totals or the
    /// hygienist totals.
    /// </summary>
    public ProviderData(DatabaseData databaseData, ProviderRecord record, AppointmentData apptData, bool isDentist)
    {
      m_databaseData = databaseData;
      m_providerRecord = record;

      // Every figure starts at zero so AddProductionAmount can add onto it and
      // CalculateProductionPercents can leave a share at zero when a total is zero.
      MTD_prevProviderProduction = 0;
      MTD_providerProduction = 0;
      Next_providerProduction = 0;
      YTD_providerProduction = 0;

      MTD_prevProviderAverageDailyProduction = 0;
      MTD_providerAverageDailyProduction = 0;
      YTD_providerAverageDailyProduction = 0;

      MTD_prevProviderAverageHourlyProduction = 0;
      MTD_providerAverageHourlyProduction = 0;
      Next_providerAverageHourlyProduction = 0;
      YTD_providerAverageHourlyProduction = 0;

      MTD_prevProviderUnfilledHours = 0;
      MTD_providerUnfilledHours = 0;
      Next_providerUnfilledHours = 0;
      YTD_providerUnfilledHours = 0;

      MTD_prevProviderPercentOfNewPatients = 0;
      MTD_providerPercentOfNewPatients = 0;
      YTD_providerPercentOfNewPatients = 0;
      MTD_prevProviderPercentOfTxDiagnosedForNewPatients = 0;
      MTD_providerPercentOfTxDiagnosedForNewPatients = 0;
      YTD_providerPercentOfTxDiagnosedForNewPatients = 0;
      MTD_prevProviderPercentAcceptedByNewPatients = 0;
      MTD_providerPercentAcceptedByNewPatients = 0;
      YTD_providerPercentAcceptedByNewPatients = 0;
      MTD_prevProviderProductionPercentOfMTD_prevTotalProviderProduction = 0;
      MTD_providerProductionPercentOfMTD_totalProviderProduction = 0;
      YTD_providerProductionPercentOfYTD_totalProviderProduction = 0;

      MTD_prevProviderAverageNewPatientPotential = 0;
      MTD_providerAverageNewPatientPotential = 0;
      YTD_providerAverageNewPatientPotential = 0;

      MTD_prevProviderPercentAverageNewPatientPotential = 0;
      MTD_providerPercentAverageNewPatientPotential = 0;
      YTD_providerPercentAverageNewPatientPotential = 0;
      MTD_prevProviderNewPatientsReferredBYPatient = 0;
      MTD_providerNewPatientsReferredBYPatient = 0;
      YTD_providerNewPatientsReferredBYPatient = 0;

      MTD_prevProviderNewPatientsReferredBYDrOther = 0;
      MTD_providerNewPatientsReferredBYDrOther = 0;
      YTD_providerNewPatientsReferredBYDrOther = 0;

      MTD_prevProviderNewPatientsReferredBYAll = 0;
      MTD_providerNewPatientsReferredBYAll = 0;
      YTD_providerNewPatientsReferredBYAll = 0;

      MTD_prevProviderBrokenApptRevenueLost = 0;
      MTD_providerBrokenApptRevenueLost = 0;
      Next_providerBrokenApptRevenueLost = 0;
      YTD_providerBrokenApptRevenueLost = 0;

      MTD_prevValueOfProviderUnfilledHours = 0;
      MTD_valueOfProviderUnfilledHours = 0;
      Next_valueOfProviderUnfilledHours = 0;
      YTD_valueOfProviderUnfilledHours = 0;

      MTD_PrevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = 0;
      MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = 0;
      Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = 0;
      YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = 0;

      MTD_prevProviderPercentOfNewPatientsReferredBYPatient = 0;
      MTD_providerPercentOfNewPatientsReferredBYPatient = 0;
      YTD_providerPercentOfNewPatientsReferredBYPatient = 0;

      MTD_prevProviderPercentOfNewPatientsReferredBYDrOther = 0;
      MTD_providerPercentOfNewPatientsReferredBYDrOther = 0;
      YTD_providerPercentOfNewPatientsReferredBYDrOther = 0;

      MTD_prevProviderNewPatientsReferredBYDrPerson = 0;
      MTD_providerNewPatientsReferredBYDrPerson = 0;
      YTD_providerNewPatientsReferredBYDrPerson = 0;

      MTD_prevProviderNewPatientsReferredBYMarketing = 0;
      MTD_providerNewPatientsReferredBYMarketing = 0;
      YTD_providerNewPatientsReferredBYMarketing = 0;

      MTD_prevProviderPercentOfNewPatientsReferredBYAll = 0;
      MTD_providerPercentOfNewPatientsReferredBYAll = 0;
      YTD_providerPercentOfNewPatientsReferredBYAll = 0;

      MTD_prevProviderScheduledTimePercentOfTotalScheduled = 0;
      MTD_providerScheduledTimePercentOfTotalScheduled = 0;
      Next_providerScheduledTimePercentOfTotalScheduled = 0;
      YTD_providerScheduledTimePercentOfTotalScheduled = 0;

      MTD_prevProviderBrokenApptsPercentOfTotalBrokenAppts = 0;
      MTD_providerBrokenApptsPercentOfTotalBrokenAppts = 0;
      Next_providerBrokenApptsPercentOfTotalBrokenAppts = 0;
      YTD_providerBrokenApptsPercentOfTotalBrokenAppts = 0;

      MTD_prevProviderBrokenApptPercentOfScheduled = 0;
      MTD_providerBrokenApptPercentOfScheduled = 0;
      Next_providerBrokenApptPercentOfScheduled = 0;
      YTD_providerBrokenApptPercentOfScheduled = 0;

      MTD_prevProviderBrokenApptRevenueLostPercentOfTotalRevenueLost = 0;
      MTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost = 0;
      Next_providerBrokenApptRevenueLostPercentOfTotalRevenueLost = 0;
      YTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost = 0;


      MTD_prevProviderAmountOfTxDiagnosedForNewPatients = 0;
      MTD_providerAmountOfTxDiagnosedForNewPatients = 0;
      YTD_providerAmountOfTxDiagnosedForNewPatients = 0;

      MTD_prevProviderAmountAcceptedByNewPatients = 0;
      MTD_providerAmountAcceptedByNewPatients = 0;
      YTD_providerAmountAcceptedByNewPatients = 0;

      MTD_prevProviderNewPatients = 0;
      MTD_providerNewPatients = 0;
      YTD_providerNewPatients = 0;

      // The schedule is built from the same appointment data for every provider and filtered by
      // this record's ProviderId; with a null record no schedule is created.
      LoadProviderSchedule(apptData);
      ProviderIsDentist = isDentist;
    }
    /// <summary>
    /// Drops the references so the data can be collected; afterwards every property that reads the
    /// record or the schedule throws.
    /// </summary>
    public void ClearMemory()
    {
      m_databaseData = null;
      m_providerRecord = null;
      if (m_provSchedule != null)
      {
        // The schedule is cleared before its reference is dropped, so that the data it holds is
        // released too.
        m_provSchedule.ClearMemory();
        m_provSchedule = null;
      }
    }
    private void LoadProviderSchedule(AppointmentData apptData)
    {
      if (m_providerRecord != null)
      {
        m_provSchedule = new ProviderSchedule(m_providerRecord.ProviderId, apptData, m_databaseData);
      }
    }
    /// <summary>
    /// Returns true only when the record's class is Primary; any other class gives false.
    /// </summary>
    public bool ProviderIsPrimary()
    {
      bool isPrimary = false;
      if (m_providerRecord.Class == Rallato.Common.Progress.ProviderClass.Primary)
      {
        isPrimary = true;
      }
      return isPrimary;
    }
    /// <summary>
    /// A share is assigned only when the matching total is non-zero; otherwise it keeps its earlier
    /// value, zero from the constructor. For example, a hygienist with YTD production 3000 against
    /// a YTD hygienist total of 12000 gets 0.25. This must run after all production amounts are
    /// added.
    /// </summary>
    public void CalculateProductionPercents(ProductionData prodData)
    {
      if (ProviderIsDentist)
      {
        if (prodData.MTD_prevTotalDentistProduction != 0)
        {
          MTD_prevProviderProductionPercentOfMTD_prevTotalProviderProduction = this.MTD_prevProviderProduction / prodData.MTD_prevTotalDentistProduction;
        }
        if (prodData.MTD_totalDentistProduction != 0)
        {
          MTD_providerProductionPercentOfMTD_totalProviderProduction = this.MTD_providerProduction / prodData.MTD_totalDentistProduction;
        }
        if (prodData.YTD_totalDentistProduction != 0)
        {
          YTD_providerProductionPercentOfYTD_totalProviderProduction = this.YTD_providerProduction / prodData.YTD_totalDentistProduction;
        }
      }
      else
      {
        if (prodData.MTD_prevTotalHygienistProduction != 0)
        {
          MTD_prevProviderProductionPercentOfMTD_prevTotalProviderProduction = this.MTD_prevProviderProduction / prodData.MTD_prevTotalHygienistProduction;
        }
        if (prodData.MTD_totalHygienistProduction != 0)
        {
          MTD_providerProductionPercentOfMTD_totalProviderProduction = this.MTD_providerProduction / prodData.MTD_totalHygienistProduction;
        }
        if (prodData.YTD_totalHygienistProduction != 0)
        {
          YTD_providerProductionPercentOfYTD_totalProviderProduction = this.YTD_providerProduction / prodData.YTD_totalHygienistProduction;
        }
      }
    }
    /// <summary>
    /// The first three tests are exclusive, so an amount lands in at most one of the prev, MTD or
    /// Next totals; the YTD test is separate, so a current-month amount counts in both MTD and YTD.
    /// An amount dated after the as-of date but still in the current month matches none of the
    /// tests and is dropped.
    /// </summary>
    public void AddProductionAmount(DateTime recordDate, decimal amount)
    {
      // This test reads the schedule's PreviousMonthDate, so it needs m_provSchedule to exist.
      if ((recordDate.Month == m_provSchedule.PreviousMonthDate.Month) && (recordDate.Year == m_provSchedule.PreviousMonthDate.Year))
      {
        MTD_prevProviderProduction += amount;
      }
      else if (((recordDate >= m_databaseData.m_firstDayOfThisMonth) && (recordDate <= m_databaseData.m_asOfDate)))
      {
        MTD_providerProduction += amount;
      }
      else if ((recordDate.Month == m_databaseData.m_firstDayOfNextMonth.Month) && (recordDate.Year == m_databaseData.m_firstDayOfNextMonth.Year))
      {
        Next_providerProduction += amount;
      }
      // Bounded by the as-of date, so next-month amounts never reach YTD.
      if ((recordDate >= m_databaseData.m_firstDayOfYear) && (recordDate <= m_databaseData.m_asOfDate))
      {
        YTD_providerProduction += amount;
      }
    }
    /// <summary>
    /// string.Compare is culture-sensitive and case-sensitive here, so ids that differ only in case
    /// do not match.
    /// </summary>
    public bool IsProvider(string providerId)
    {
      bool isProvider = false;
      if (string.Compare(providerId, m_providerRecord.ProviderId) == 0)
      {
        isProvider = true;
      }
      return isProvider;
    }
    /// <summary>
    /// Reads the production sums and the schedule figures once; calling it again after more amounts
    /// are added recomputes every figure.
    /// </summary>
    public void CalculateProviderData()
    {
      // Divide returns 0 when the divisor is 0, so a provider with no available days gets a zero
      // average and no exception.
      MTD_prevProviderAverageDailyProduction = Divide(MTD_prevProviderProduction, MTD_prevProviderAvailableDays, 2);
      MTD_providerAverageDailyProduction = Divide(MTD_providerProduction, MTD_providerAvailableDays, 2);
      YTD_providerAverageDailyProduction = Divide(YTD_providerProduction, YTD_providerAvailableDays, 2);

      // Hourly averages work the same way: 10000 of production over 3 hours of available time
      // gives 3333.33.
      MTD_prevProviderAverageHourlyProduction = Divide(MTD_prevProviderProduction, MTD_prevProviderAvailableTime, 2);
      MTD_prevProviderAverageHourlyProduction = decimal.Round(MTD_prevProviderAverageHourlyProduction, 2, MidpointRounding.AwayFromZero);
      MTD_providerAverageHourlyProduction = Divide(MTD_providerProduction, MTD_providerAvailableTime, 2);
      MTD_providerAverageHourlyProduction = decimal.Round(MTD_providerAverageHourlyProduction, 2, MidpointRounding.AwayFromZero);
      Next_providerAverageHourlyProduction = Divide(Next_providerProduction, Next_providerAvailableTime, 2);
      Next_providerAverageHourlyProduction = decimal.Round(Next_providerAverageHourlyProduction, 2, MidpointRounding.AwayFromZero);
      YTD_providerAverageHourlyProduction = Divide(YTD_providerProduction, YTD_providerAvailableTime, 2);
      YTD_providerAverageHourlyProduction = decimal.Round(YTD_providerAverageHourlyProduction, 2, MidpointRounding.AwayFromZero);

      // For example, 160 available hours against 172.5 scheduled gives -12.5, which the check
      // below turns into 0.
      MTD_prevProviderUnfilledHours = this.MTD_prevProviderAvailableTime - this.MTD_prevProviderScheduledTime;
      MTD_prevProviderUnfilledHours = decimal.Round(MTD_prevProviderUnfilledHours, 2, MidpointRounding.AwayFromZero);
      if (MTD_prevProviderUnfilledHours < 0) { MTD_prevProviderUnfilledHours = 0; }

      MTD_providerUnfilledHours = this.MTD_providerAvailableTime - this.MTD_providerScheduledTime;
      MTD_providerUnfilledHours = decimal.Round(MTD_providerUnfilledHours, 2, MidpointRounding.AwayFromZero);
      if (MTD_providerUnfilledHours < 0) { MTD_providerUnfilledHours = 0; }
      Next_providerUnfilledHours = this.Next_providerAvailableTime - this.Next_providerScheduledTime;
      Next_providerUnfilledHours = decimal.Round(Next_providerUnfilledHours, 2, MidpointRounding.AwayFromZero);
      if (Next_providerUnfilledHours < 0) { Next_providerUnfilledHours = 0; }
      YTD_providerUnfilledHours = this.YTD_providerAvailableTime - this.YTD_providerScheduledTime;
      YTD_providerUnfilledHours = decimal.Round(YTD_providerUnfilledHours, 2, MidpointRounding.AwayFromZero);
      if (YTD_providerUnfilledHours < 0) { YTD_providerUnfilledHours = 0; }
    }
    /// <summary>
    /// Scales to a percentage before rounding: 3 over 8 with one decimal gives 37.5. A zero
    /// denominator gives 0.
    /// </summary>
    private decimal GetPercentFromValues(decimal neumerator, decimal denominator, int decimals)
    {
      decimal quotient = 0;
      if (denominator != 0)
        quotient = decimal.Round(((neumerator / denominator)*100), decimals, MidpointRounding.AwayFromZero);
      return quotient;
    }

    /// <summary>
    /// A zero denominator gives 0 instead of throwing. Rounding is away from zero, so 1 divided by
    /// 8 at two places gives 0.13.
    /// </summary>
    public decimal Divide(decimal neumerator, decimal denominator, int decimals)
    {
      decimal quotient = 0;
      if (denominator != 0)
        quotient = decimal.Round(neumerator / denominator, decimals, MidpointRounding.AwayFromZero);
      return quotient;
    }
    /// <summary>
    /// Also the key that ProviderDataCollection uses.
    /// </summary>
    public string ProviderId
    {
      get { return m_providerRecord.ProviderId; }
    }
    public string ProviderName
    {
      get { return m_providerRecord.Name_FML; }
    }
    /// <summary>
    /// The broken-appointment counts and hours below are read straight from the schedule and are
    /// never recalculated here.
    /// </summary>
    public decimal MTD_prevProviderBrokenAppointments
    {
      get { return m_provSchedule.MTD_prevProviderBrokenAppointments; }
    }
    public decimal MTD_providerBrokenAppointments
    {
      get { return m_provSchedule.MTD_providerBrokenAppointments; }
    }
    public decimal Next_providerBrokenAppointments
    {
      get { return m_provSchedule.Next_providerBrokenAppointments; }
    }
    public decimal YTD_providerBrokenAppointments
    {
      get { return m_provSchedule.YTD_providerBrokenAppointments; }
    }
    public decimal MTD_prevProviderBrokenApptScheduledHours
    {
      get { return m_provSchedule.MTD_prevProviderBrokenApptScheduledHours; }
    }
    public decimal MTD_providerBrokenApptScheduledHours
    {
      get { return m_provSchedule.MTD_providerBrokenApptScheduledHours; }
    }
    public decimal Next_providerBrokenApptScheduledHours
    {
      get { return m_provSchedule.Next_providerBrokenApptScheduledHours; }
    }
    public decimal YTD_providerBrokenApptScheduledHours
    {
      get { return m_provSchedule.YTD_providerBrokenApptScheduledHours; }
    }
    /// <summary>
    /// Set at the end of the constructor and read only by CalculateProductionPercents in this
    /// class.
    /// </summary>
    public bool ProviderIsDentist { get; private set; }
  }

  /// <summary>
  /// Adding two ProviderData instances with the same ProviderId throws ArgumentException, and
  /// indexing by a missing id throws KeyNotFoundException.
  /// </summary>
  public class ProviderDataCollection : KeyedCollection<string, ProviderData>
  {
    public ProviderDataCollection()
    {
    }
    /// <summary>
    /// The key is read from the provider record, so an item that has had ClearMemory called throws
    /// when its key is needed.
    /// </summary>
    protected override string GetKeyForItem(ProviderData item)
    {
      return item.ProviderId;
    }
  }

}
