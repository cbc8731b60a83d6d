/*
 * Builds practice-wide provider totals for four periods, marked MTD_prev, MTD, Next and YTD, from
 * per-provider ProviderData objects. From those totals it derives averages, unfilled hours, lost
 * revenue and percentage shares. The constructor loads provider records and the dentist and
 * hygienist id lists from settings. LoadAndCalculateData then fills the provider collection, sums
 * available and scheduled time, builds ProductionData and CollectionsData around this instance,
 * and computes the averages and broken-appointment totals. CalulatePercents must run after that,
 * because it divides per-provider figures by those totals; the string properties format the
 * results, and ClearMemory releases the loaded data.
 */
using Rallato.Persist;
using Rallato.PORep.Finance;
using Rallato.PORep.Practice;
using Rallato.PORep.Production;
using Rallato.Shared.Nondb;
using Rallato.ReportBase;
using System;
using System.Windows.Forms;
using Rallato.Common.Progress;
using AdjustmentRecord = Rallato.PORep.Production.AdjustmentRecord;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Totals live in mutable fields and auto-properties that start at zero and are filled by
    /// accumulation, so an instance is meant to be loaded once. A provider whose ProviderIsDentist
    /// flag is false falls into the hygienist branch of each dentist/hygienist split below,
    /// whatever its record type.
    /// </summary>
    public class AllProviders
    {
        #region Class variables

        /// <summary>
        /// Available-day and available-time totals. The all-provider ones are summed over every
        /// included provider; the Dentist and Hygienist ones cover only providers on that side of
        /// the dentist flag. Only FillAvailableDays adds to them, and it rounds the dentist and
        /// hygienist time totals to two places while leaving the day totals and the all-provider
        /// time as summed.
        /// </summary>
        private decimal m_MTD_prevTotalAvailableDays = 0;
        private decimal m_MTD_totalAvailableDays = 0;
        private decimal m_YTD_totalAvailableDays = 0;
        private decimal m_MTD_prevTotalDentistAvailableDays = 0;
        private decimal m_MTD_totalDentistAvailableDays = 0;
        private decimal m_YTD_totalDentistAvailableDays = 0;
        private decimal m_MTD_prevTotalHygienistAvailableDays = 0;
        private decimal m_MTD_totalHygienistAvailableDays = 0;
        private decimal m_YTD_totalHygienistAvailableDays = 0;

        /// <summary>
        /// No Next value exists for the all-provider available time or for any available-day total.
        /// Only the dentist and hygienist splits get a Next available time, kept in the public
        /// auto-properties declared between these fields.
        /// </summary>
        private decimal m_MTD_prevTotalAvailableTime = 0;
        private decimal m_MTD_totalAvailableTime = 0;
        private decimal m_YTD_totalAvailableTime = 0;
        private decimal m_MTD_prevTotalDentistAvailableTime = 0;
        private decimal m_MTD_totalDentistAvailableTime = 0;
        /// <summary>
        /// Public and settable, unlike its private MTD and YTD neighbours, so other code can change
        /// it after FillAvailableDays. CalculateAllProviderAverages and
        /// Next_totalDentistAverageHourlyProductionString read whatever value it holds at that
        /// moment.
        /// </summary>
        public decimal Next_totalDentistAvailableTime { get; set; }

        private decimal m_YTD_totalDentistAvailableTime = 0;
        private decimal m_MTD_prevTotalHygienistAvailableTime = 0;
        private decimal m_MTD_totalHygienistAvailableTime = 0;
        public decimal Next_totalHygienistAvailableTime { get; set; }

        private decimal m_YTD_totalHygienistAvailableTime = 0;

        /// <summary>
        /// Scheduled-time totals per side, summed from each provider's scheduled time in
        /// FillAvailableDays and rounded to two places. Their dentist-plus-hygienist sums become
        /// the *_totalScheduledHours properties.
        /// </summary>
        private decimal m_MTD_prevTotalDentistScheduledTime = 0;
        private decimal m_MTD_totalDentistScheduledTime = 0;
        public decimal Next_totalDentistScheduledTime { get; set; }

        private decimal m_YTD_totalDentistScheduledTime = 0;
        private decimal m_MTD_prevTotalHygienistScheduledTime = 0;
        private decimal m_MTD_totalHygienistScheduledTime = 0;
        public decimal Next_totalHygienistScheduledTime { get; set; }

        private decimal m_YTD_totalHygienistScheduledTime = 0;

        /// <summary>
        /// All provider records of resource type Provider, loaded once in the constructor.
        /// FillProviderCollection filters them into m_providerCollection, and ProviderIsDentist
        /// searches them by id for the provider type.
        /// </summary>
        private EntityCollection<ProviderRecord> m_providers;
        private string[] m_dentists;
        private string[] m_hygienists;
        /// <summary>
        /// Built in the constructor from the earliest production date, the last day of next month,
        /// and the first days of the year and of this month. It is handed to every ProviderData and
        /// supplies the *_totalScheduledTime properties.
        /// </summary>
        private AppointmentData m_appointmentData;
        private DatabaseData m_databaseData;
        /// <summary>
        /// Filter choices that decide which providers enter the collection; see
        /// ProviderShouldBeIncludedInCollection.
        /// </summary>
        private KPIOption m_databaseFilterOptions;
        /// <summary>
        /// Read by CalculateAllProviderAverages and by the production string properties. The totals
        /// those members divide come from here, so this must be set before they run.
        /// </summary>
        private ProductionData m_prodData;

        /// <summary>
        /// Total scheduled hours per period: dentist plus hygienist scheduled time from
        /// FillAvailableDays, rounded to two places. These, not the *_totalScheduledTime properties
        /// fed by AppointmentData, are the denominators for the broken-appointment and
        /// scheduled-time percentages.
        /// </summary>
        public decimal MTD_prevTotalScheduledHours { get; set; }
        public decimal MTD_totalScheduledHours { get; set; }
        public decimal Next_totalScheduledHours { get; set; }
        public decimal YTD_totalScheduledHours { get; set; }

        /// <summary>
        /// Broken-appointment counts summed over every included provider in FillAvailableDays, with
        /// no dentist or hygienist split.
        /// </summary>
        public decimal MTD_prevTotalBrokenAppointments { get; set; }
        public decimal MTD_totalBrokenAppointments { get; set; }
        public decimal Next_totalBrokenAppointments { get; set; }
        public decimal YTD_totalBrokenAppointments { get; set; }

        /// <summary>
        /// Broken-appointment hours summed in CalculateAllProviderData after each provider's
        /// CalculateProviderData has run, then rounded to two places.
        /// </summary>
        public decimal MTD_prevTotalBrokenApptScheduledHours { get; set; }
        public decimal MTD_totalBrokenApptScheduledHours { get; set; }
        public decimal Next_totalBrokenApptScheduledHours { get; set; }
        public decimal YTD_totalBrokenApptScheduledHours { get; set; }

        /// <summary>
        /// Set only in CalulatePercents, as broken-appointment hours over total scheduled hours.
        /// The result is a whole-number percent, and 0 when nothing is scheduled.
        /// </summary>
        public decimal MTD_prevTotalBrokenApptPercentOfScheduled { get; set; }
        public decimal MTD_totalBrokenApptPercentOfScheduled { get; set; }
        public decimal Next_totalBrokenApptPercentOfScheduled { get; set; }
        public decimal YTD_totalBrokenApptPercentOfScheduled { get; set; }

        /// <summary>
        /// Available minus scheduled time per side and period, set in CalculateAllProviderAverages
        /// and never below zero.
        /// </summary>
        public decimal MTD_prevTotalDentistUnfilledHours { get; set; }
        public decimal MTD_totalDentistUnfilledHours { get; set; }
        public decimal Next_totalDentistUnfilledHours { get; set; }
        public decimal YTD_totalDentistUnfilledHours { get; set; }

        public decimal MTD_prevTotalHygienistUnfilledHours { get; set; }
        public decimal MTD_totalHygienistUnfilledHours { get; set; }
        public decimal Next_totalHygienistUnfilledHours { get; set; }
        public decimal YTD_totalHygienistUnfilledHours { get; set; }

        /// <summary>
        /// Average hourly production times unfilled hours for each side. In CalulatePercents they
        /// are the denominators for each provider's share of unfilled-hour value.
        /// </summary>
        public decimal MTD_prevTotalValueOfDentistUnfilledHours { get; set; }
        public decimal MTD_totalValueOfDentistUnfilledHours { get; set; }
        public decimal Next_totalValueOfDentistUnfilledHours { get; set; }
        public decimal YTD_totalValueOfDentistUnfilledHours { get; set; }

        public decimal MTD_prevTotalValueOfHygienistUnfilledHours { get; set; }
        public decimal MTD_totalValueOfHygienistUnfilledHours { get; set; }
        public decimal Next_totalValueOfHygienistUnfilledHours { get; set; }
        public decimal YTD_totalValueOfHygienistUnfilledHours { get; set; }

        /// <summary>
        /// Side production divided by side available time, rounded to two places; 0 when the
        /// available time is 0.
        /// </summary>
        public decimal MTD_prevTotalDentistAverageHourlyProduction { get; set; }
        public decimal MTD_totalDentistAverageHourlyProduction { get; set; }
        public decimal Next_totalDentistAverageHourlyProduction { get; set; }
        public decimal YTD_totalDentistAverageHourlyProduction { get; set; }

        public decimal MTD_prevTotalHygienistAverageHourlyProduction { get; set; }
        public decimal MTD_totalHygienistAverageHourlyProduction { get; set; }
        public decimal Next_totalHygienistAverageHourlyProduction { get; set; }
        public decimal YTD_totalHygienistAverageHourlyProduction { get; set; }

        /// <summary>
        /// Rounded broken-appointment hours of all providers, priced at the dentist average hourly
        /// production for the same period.
        /// </summary>
        public decimal MTD_prevTotalBrokenApptRevenueLost { get; set; }
        public decimal MTD_totalBrokenApptRevenueLost { get; set; }
        public decimal Next_totalBrokenApptRevenueLost { get; set; }
        public decimal YTD_totalBrokenApptRevenueLost { get; set; }

        #endregion Class variables

        #region Properties

        /// <summary>
        /// Included providers, filled once by FillProviderCollection. Only this class can replace
        /// it, and ClearMemory sets it to null.
        /// </summary>
        public ProviderDataCollection m_providerCollection { get; private set; }

        /// <summary>
        /// Created in LoadAndCalculateData after the production percents are computed; null before
        /// that and after ClearMemory.
        /// </summary>
        public CollectionsData m_CollectionsData { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Prepares state only: totals start at zero and the provider records and id lists are
        /// loaded. No provider data or totals are built until LoadAndCalculateData runs. Both
        /// arguments are kept by reference, and databaseData must not be null, because its dates
        /// are read here for AppointmentData.
        /// </summary>
        public AllProviders(DatabaseData databaseData, KPIOption databaseFilterOptions)
        {
            MTD_prevTotalScheduledHours = 0;
            MTD_totalScheduledHours = 0;
            Next_totalScheduledHours = 0;
            YTD_totalScheduledHours = 0;
            MTD_prevTotalBrokenAppointments = 0;
            MTD_totalBrokenAppointments = 0;
            Next_totalBrokenAppointments = 0;
            YTD_totalBrokenAppointments = 0;
            MTD_prevTotalBrokenApptScheduledHours = 0;
            MTD_totalBrokenApptScheduledHours = 0;
            Next_totalBrokenApptScheduledHours = 0;
            YTD_totalBrokenApptScheduledHours = 0;
            MTD_prevTotalBrokenApptPercentOfScheduled = 0;
            MTD_totalBrokenApptPercentOfScheduled = 0;
            Next_totalBrokenApptPercentOfScheduled = 0;
            YTD_totalBrokenApptPercentOfScheduled = 0;
            MTD_prevTotalDentistUnfilledHours = 0;
            MTD_totalDentistUnfilledHours = 0;
            Next_totalDentistUnfilledHours = 0;
            YTD_totalDentistUnfilledHours = 0;
            MTD_prevTotalHygienistUnfilledHours = 0;
            MTD_totalHygienistUnfilledHours = 0;
            Next_totalHygienistUnfilledHours = 0;
            YTD_totalHygienistUnfilledHours = 0;
            MTD_prevTotalValueOfDentistUnfilledHours = 0;
            MTD_totalValueOfDentistUnfilledHours = 0;
            Next_totalValueOfDentistUnfilledHours = 0;
            YTD_totalValueOfDentistUnfilledHours = 0;
            MTD_prevTotalValueOfHygienistUnfilledHours = 0;
            MTD_totalValueOfHygienistUnfilledHours = 0;
            Next_totalValueOfHygienistUnfilledHours = 0;
            YTD_totalValueOfHygienistUnfilledHours = 0;
            MTD_prevTotalDentistAverageHourlyProduction = 0;
            MTD_totalDentistAverageHourlyProduction = 0;
            Next_totalDentistAverageHourlyProduction = 0;
            YTD_totalDentistAverageHourlyProduction = 0;
            MTD_prevTotalHygienistAverageHourlyProduction = 0;
            MTD_totalHygienistAverageHourlyProduction = 0;
            Next_totalHygienistAverageHourlyProduction = 0;
            YTD_totalHygienistAverageHourlyProduction = 0;
            MTD_prevTotalBrokenApptRevenueLost = 0;
            MTD_totalBrokenApptRevenueLost = 0;
            Next_totalBrokenApptRevenueLost = 0;
            YTD_totalBrokenApptRevenueLost = 0;

            m_databaseData = databaseData;
            m_databaseFilterOptions = databaseFilterOptions;

            m_providerCollection = new ProviderDataCollection();
            m_providers = ProviderRecord.LoadByType(EResourceType.Provider);

            // Each setting in the REPORT section is read as a comma-separated list of provider
            // ids. Split keeps empty entries and does not trim, so "3, 7" yields "3" and " 7", and
            // the second entry only matches an id that itself starts with a space.
            string[] strDentists = RegFuncs.GetInfString("REPORT", "AssignDentist", "", 1250u).Split(',');
            string[] strHygienists = RegFuncs.GetInfString("REPORT", "AssignHygienest", "", 1250u).Split(',');
            m_dentists = strDentists;
            m_hygienists = strHygienists;

            // The same date range object is shared by every ProviderData created later, so all
            // providers are measured against one set of period boundaries.
            m_appointmentData = new AppointmentData(m_databaseData.m_earliestProductionDate, databaseData.m_lastDayOfNextMonth, databaseData.m_firstDayOfYear, databaseData.m_firstDayOfThisMonth);

            m_MTD_prevTotalAvailableDays = 0;
            m_MTD_totalAvailableDays = 0;
            m_YTD_totalAvailableDays = 0;
            m_MTD_prevTotalDentistAvailableDays = 0;
            m_MTD_totalDentistAvailableDays = 0;
            m_YTD_totalDentistAvailableDays = 0;
            m_MTD_prevTotalHygienistAvailableDays = 0;
            m_MTD_totalHygienistAvailableDays = 0;
            m_YTD_totalHygienistAvailableDays = 0;

            m_MTD_prevTotalAvailableTime = 0;
            m_MTD_totalAvailableTime = 0;
            m_YTD_totalAvailableTime = 0;
            m_MTD_prevTotalDentistAvailableTime = 0;
            m_MTD_totalDentistAvailableTime = 0;
            Next_totalDentistAvailableTime = 0;
            m_YTD_totalDentistAvailableTime = 0;
            m_MTD_prevTotalHygienistAvailableTime = 0;
            m_MTD_totalHygienistAvailableTime = 0;
            Next_totalHygienistAvailableTime = 0;
            m_YTD_totalHygienistAvailableTime = 0;

            m_MTD_prevTotalDentistScheduledTime = 0;
            m_MTD_totalDentistScheduledTime = 0;
            Next_totalDentistScheduledTime = 0;
            m_YTD_totalDentistScheduledTime = 0;
            m_MTD_prevTotalHygienistScheduledTime = 0;
            m_MTD_totalHygienistScheduledTime = 0;
            Next_totalHygienistScheduledTime = 0;
            m_YTD_totalHygienistScheduledTime = 0;
        }

        /// <summary>
        /// Runs ClearMemory when the garbage collector finalizes the instance. If the caller never
        /// made that call, the provider, production and collections data get their ClearMemory
        /// calls at that point.
        /// </summary>
        ~AllProviders()
        {
            ClearMemory();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Each ProviderData, the ProductionData and the CollectionsData get their own ClearMemory
        /// call before their references are nulled. The null checks let a second call, such as the
        /// finalizer's after an explicit one, pass without touching cleared objects. Afterwards the
        /// instance cannot be loaded or recalculated, since the collection, provider records and
        /// database data are gone.
        /// </summary>
        public void ClearMemory()
        {
            m_databaseFilterOptions = null;
            if (m_providerCollection != null)
            {
                foreach (ProviderData providerData in m_providerCollection)
                {
                    providerData.ClearMemory();
                }
                m_providerCollection = null;
            }
            m_providers = null;
            m_appointmentData = null;
            if (m_prodData != null)
            {
                m_prodData.ClearMemory();
            }
            m_prodData = null;
            if (m_CollectionsData != null)
            {
                m_CollectionsData.ClearMemory();
            }
            m_CollectionsData = null;
            m_databaseData = null;
        }//End ClearMemory

        /// <summary> Fill the provider collection, available days, and other average numbers </summary>
        public void LoadAndCalculateData()
        {
            // Order matters. The collection must exist before FillAvailableDays sums it, and
            // ProductionData must exist before CalculateAllProviderData, because
            // CalculateAllProviderAverages reads its dentist and hygienist production totals.
            // Calling this twice on one instance adds the providers and their sums a second time
            // on top of the first run.
            FillProviderCollection();
            FillAvailableDays();

            // ProductionData receives this instance, and its percents are computed over the
            // already filtered collection, so excluded providers play no part in them.
            m_prodData = new ProductionData(m_databaseData, this);
            m_prodData.CalculateProductionPercents(m_providerCollection);

            // CollectionsData is also given this instance, after the production percents exist and
            // before the averages are calculated.
            m_CollectionsData = new CollectionsData(m_databaseData, //DatabaseData
                                                    this);          //Providers
            CalculateAllProviderData();
        }//End LoadAndCalculateData

        /// <summary>
        /// Null until LoadAndCalculateData has run, and again after ClearMemory.
        /// </summary>
        public ProductionData ProductionData
        {
            get { return m_prodData; }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Adds a ProviderData for each loaded record that passes the filter, visiting the records
        /// in load order. Records that fail the filter are skipped entirely, so they contribute to
        /// none of the totals.
        /// </summary>
        private void FillProviderCollection()
        {
            foreach (ProviderRecord providerRecord in m_providers)
            {
                // Classified once per record. The flag is passed to the ProviderData constructor,
                // and the later splits read ProviderData.ProviderIsDentist rather than the lists.
                bool isDentist = ProviderIsDentist(providerRecord.ProviderId);
                if (ProviderShouldBeIncludedInCollection(isDentist, providerRecord))
                {
                    m_providerCollection.Add(new ProviderData(m_databaseData, providerRecord, m_appointmentData, isDentist));
                }
            }
        }//End FillProviderCollection

        /// <summary>
        /// Dentists pass when they are selected in the dentist filter and are either active or
        /// allowed in as inactive; every other provider is tested the same way against the
        /// hygienist options. Example: a selected but inactive dentist is left out while
        /// IncludeInactiveDentistsChecked is false, and kept once it is true.
        /// </summary>
        public bool ProviderShouldBeIncludedInCollection(bool isDentist, ProviderRecord provRecord)
        {
            bool included = false;

            if (isDentist)
            {
                if ((m_databaseFilterOptions.IncludeInactiveDentistsChecked || (provRecord.Inactive == false)) &&
                    (m_databaseFilterOptions.IsDentistSelected(provRecord.ProviderId) == true))
                {
                    included = true;
                }
            }
            else
            {
                if ((m_databaseFilterOptions.IncludeInactiveHygenistsChecked || (provRecord.Inactive == false)) &&
                    (m_databaseFilterOptions.IsHygienistSelected(provRecord.ProviderId) == true))
                {
                    included = true;
                }
            }
            return included;
        }//End ProviderShouldBeIncludedInCollection

        public void AddCompletedProcedureRecord(CompletedProcedureRecord record)
        {
        }//End AddCompletedProcedureRecord

        public void AddBalInitRecord(BalInitRecord record)
        {
        }//End AddBalInitRecord

        public void AddFinanceAndLateChargeRecord(FinAndLateChargeRecord record)
        {
        }//End AddFinanceAndLateChargeRecord

        public void AddAdjustmentRecord(AdjustmentRecord record)
        {
        }//End AddAdjustmentRecord

        /// <summary>
        /// Looks the provider up by id in the filtered collection and passes the date and amount
        /// straight to that ProviderData.
        /// </summary>
        public void AddProductionAmount(string providerId, DateTime recordDate, decimal amount)
        {
            m_providerCollection[providerId].AddProductionAmount(recordDate, amount);
        }

        /// <summary>To update the tables with the correct percentage values this is run after all the tables are run</summary>
        public void CalulatePercents()
        {
            // Practice-wide average new-patient potential: treatment diagnosed for new patients
            // divided by the new-patient count, per period. Example: 12,000 diagnosed over 8 new
            // patients gives 1,500. When the count is 0, the value is left as it was. These
            // averages must be set before the loop, which divides each provider's average by them.
            if (m_databaseData.Patient_Data.MTD_prevNewPatients != 0)
            {
                m_databaseData.Patient_Data.MTD_prevAverageNewPatientPotential = m_databaseData.Patient_Data.MTD_prevAmountOfTxDiagnosedForNewPatients / m_databaseData.Patient_Data.MTD_prevNewPatients;
            }
            if (m_databaseData.Patient_Data.MTD_newPatients != 0)
            {
                m_databaseData.Patient_Data.MTD_averageNewPatientPotential = m_databaseData.Patient_Data.MTD_amountOfTxDiagnosedForNewPatients / m_databaseData.Patient_Data.MTD_newPatients;
            }
            if (m_databaseData.Patient_Data.YTD_newPatients != 0)
            {
                m_databaseData.Patient_Data.YTD_averageNewPatientPotential = m_databaseData.Patient_Data.YTD_amountOfTxDiagnosedForNewPatients / m_databaseData.Patient_Data.YTD_newPatients;
            }

            // Broken-appointment hours as a whole-number percent of total scheduled hours. Both
            // values come from LoadAndCalculateData, so this method must run after it. Example:
            // 6.5 broken hours out of 130 scheduled gives 5.
            MTD_prevTotalBrokenApptPercentOfScheduled = GetPercentFromValues(MTD_prevTotalBrokenApptScheduledHours, MTD_prevTotalScheduledHours);        // As [[MTD_prevTotalBrokenApptPercentOfScheduled]]
            MTD_totalBrokenApptPercentOfScheduled = GetPercentFromValues(MTD_totalBrokenApptScheduledHours, MTD_totalScheduledHours);                    // As [[MTD_totalBrokenApptPercentOfScheduled]]
            Next_totalBrokenApptPercentOfScheduled = GetPercentFromValues(Next_totalBrokenApptScheduledHours, Next_totalScheduledHours);                  // As [[Next_totalBrokenApptPercentOfScheduled]]
            YTD_totalBrokenApptPercentOfScheduled = GetPercentFromValues(YTD_totalBrokenApptScheduledHours, YTD_totalScheduledHours);                      // As [[YTD_totalBrokenApptPercentOfScheduled]]

            // Per-provider shares of the practice figures, each a whole-number percent rounded
            // away from zero. Results computed earlier in the same pass feed later ones, so the
            // order of these blocks inside the loop matters.
            foreach (ProviderData providerData in m_providerCollection)
            {
                // These three guarded percents are assigned again near the end of the loop through
                // GetPercentFromValues. That call gives the same rounded figure when the total is
                // not 0, and 0 when it is, so the later assignment is the one that remains.
                if (m_databaseData.Patient_Data.MTD_prevNewPatients != 0)
                {
                    providerData.MTD_prevProviderPercentOfNewPatients = GetPercent((decimal)providerData.MTD_prevProviderNewPatients / (decimal)m_databaseData.Patient_Data.MTD_prevNewPatients); // As [[MTD_prevProviderPercentOfNewPatients]]
                }
                if (m_databaseData.Patient_Data.MTD_newPatients != 0)
                {
                    providerData.MTD_providerPercentOfNewPatients = GetPercent((decimal)providerData.MTD_providerNewPatients / (decimal)m_databaseData.Patient_Data.MTD_newPatients);         // As [[MTD_providerPercentOfNewPatients]]
                }
                if (m_databaseData.Patient_Data.YTD_newPatients != 0)
                {
                    providerData.YTD_providerPercentOfNewPatients = GetPercent((decimal)providerData.YTD_providerNewPatients / (decimal)m_databaseData.Patient_Data.YTD_newPatients);         // As [[YTD_providerPercentOfNewPatients]]
                }


                // Provider share of the treatment diagnosed for new patients. Each value stays
                // unchanged when the practice amount for that period is 0.
                if (m_databaseData.Patient_Data.MTD_prevAmountOfTxDiagnosedForNewPatients != 0)
                {
                    providerData.MTD_prevProviderPercentOfTxDiagnosedForNewPatients = GetPercent(providerData.MTD_prevProviderAmountOfTxDiagnosedForNewPatients / m_databaseData.Patient_Data.MTD_prevAmountOfTxDiagnosedForNewPatients); // As [[MTD_prevProviderPercentOfTxDiagnosedForNewPatients]]
                }
                if (m_databaseData.Patient_Data.MTD_amountOfTxDiagnosedForNewPatients != 0)
                {
                    providerData.MTD_providerPercentOfTxDiagnosedForNewPatients = GetPercent(providerData.MTD_providerAmountOfTxDiagnosedForNewPatients / m_databaseData.Patient_Data.MTD_amountOfTxDiagnosedForNewPatients);     // As [[MTD_providerPercentOfTxDiagnosedForNewPatients]]
                }
                if (m_databaseData.Patient_Data.YTD_amountOfTxDiagnosedForNewPatients != 0)
                {
                    providerData.YTD_providerPercentOfTxDiagnosedForNewPatients = GetPercent(providerData.YTD_providerAmountOfTxDiagnosedForNewPatients / m_databaseData.Patient_Data.YTD_amountOfTxDiagnosedForNewPatients);     // As [[YTD_providerPercentOfTxDiagnosedForNewPatients]]
                }

                // Provider share of the amount accepted by new patients, guarded the same way
                // against a zero practice amount.
                if (m_databaseData.Patient_Data.MTD_prevAmountAcceptedByNewPatients != 0)
                {
                    providerData.MTD_prevProviderPercentAcceptedByNewPatients = GetPercent(providerData.MTD_prevProviderAmountAcceptedByNewPatients / m_databaseData.Patient_Data.MTD_prevAmountAcceptedByNewPatients); // As [[MTD_prevProviderPercentAcceptedByNewPatients]]
                }
                if (m_databaseData.Patient_Data.MTD_amountAcceptedByNewPatients != 0)
                {
                    providerData.MTD_providerPercentAcceptedByNewPatients = GetPercent(providerData.MTD_providerAmountAcceptedByNewPatients / m_databaseData.Patient_Data.MTD_amountAcceptedByNewPatients);     // As [[MTD_providerPercentAcceptedByNewPatients]]
                }
                if (m_databaseData.Patient_Data.YTD_amountAcceptedByNewPatients != 0)
                {
                    providerData.YTD_providerPercentAcceptedByNewPatients = GetPercent(providerData.YTD_providerAmountAcceptedByNewPatients / m_databaseData.Patient_Data.YTD_amountAcceptedByNewPatients);     // As [[YTD_providerPercentAcceptedByNewPatients]]
                }


                // A provider's average potential is its diagnosed amount over its own new
                // patients, then expressed as a percent of the practice average computed above.
                // Example: 3,000 over 2 patients is 1,500, which against a practice average of
                // 1,200 gives 125. With no new patients, the provider's average keeps its earlier
                // value.
                if (providerData.MTD_prevProviderNewPatients != 0)
                {
                    providerData.MTD_prevProviderAverageNewPatientPotential = (providerData.MTD_prevProviderAmountOfTxDiagnosedForNewPatients / providerData.MTD_prevProviderNewPatients);
                }
                // The percent step is guarded by the practice average, not by this provider's
                // count, so a provider with no new patients still gets a percent from whatever
                // average it already holds.
                if (m_databaseData.Patient_Data.MTD_prevAverageNewPatientPotential != 0)
                {
                    providerData.MTD_prevProviderPercentAverageNewPatientPotential = GetPercent(providerData.MTD_prevProviderAverageNewPatientPotential / m_databaseData.Patient_Data.MTD_prevAverageNewPatientPotential);            // As [[MTD_prevProviderPercentAverageNewPatientPotential]]
                }
                if (providerData.MTD_providerNewPatients != 0)
                {
                    providerData.MTD_providerAverageNewPatientPotential = providerData.MTD_providerAmountOfTxDiagnosedForNewPatients / providerData.MTD_providerNewPatients;
                }
                if (m_databaseData.Patient_Data.MTD_averageNewPatientPotential != 0)
                {
                    providerData.MTD_providerPercentAverageNewPatientPotential = GetPercent(providerData.MTD_providerAverageNewPatientPotential / m_databaseData.Patient_Data.MTD_averageNewPatientPotential);                                // As [[MTD_providerPercentAverageNewPatientPotential]]
                }
                if (providerData.YTD_providerNewPatients != 0)
                {
                    providerData.YTD_providerAverageNewPatientPotential = providerData.YTD_providerAmountOfTxDiagnosedForNewPatients / providerData.YTD_providerNewPatients;
                }
                if (m_databaseData.Patient_Data.YTD_averageNewPatientPotential != 0)
                {
                    providerData.YTD_providerPercentAverageNewPatientPotential = GetPercent(providerData.YTD_providerAverageNewPatientPotential / m_databaseData.Patient_Data.YTD_averageNewPatientPotential);                                // As [[YTD_providerPercentAverageNewPatientPotential]]
                }

                // Provider scheduled time as a percent of all scheduled hours; 0 for a period with
                // nothing scheduled.
                providerData.MTD_prevProviderScheduledTimePercentOfTotalScheduled = GetPercentFromValues(providerData.MTD_prevProviderScheduledTime, MTD_prevTotalScheduledHours);       // Used for next few below
                providerData.MTD_providerScheduledTimePercentOfTotalScheduled = GetPercentFromValues(providerData.MTD_providerScheduledTime, MTD_totalScheduledHours);                   // Used for next few below
                providerData.Next_providerScheduledTimePercentOfTotalScheduled = GetPercentFromValues(providerData.Next_providerScheduledTime, Next_totalScheduledHours);                 // Used for next few below
                providerData.YTD_providerScheduledTimePercentOfTotalScheduled = GetPercentFromValues(providerData.YTD_providerScheduledTime, YTD_totalScheduledHours);                   // Used for next few below

                // Share of the practice's broken appointments, whose totals were summed in
                // FillAvailableDays.
                providerData.MTD_prevProviderBrokenApptsPercentOfTotalBrokenAppts = GetPercentFromValues(providerData.MTD_prevProviderBrokenAppointments, MTD_prevTotalBrokenAppointments);  // As [[MTD_prevProviderBrokenApptsPercentOfTotalBrokenAppts]]
                providerData.MTD_providerBrokenApptsPercentOfTotalBrokenAppts = GetPercentFromValues(providerData.MTD_providerBrokenAppointments, MTD_totalBrokenAppointments);          // As [[MTD_providerBrokenApptsPercentOfTotalBrokenAppts]]
                providerData.Next_providerBrokenApptsPercentOfTotalBrokenAppts = GetPercentFromValues(providerData.Next_providerBrokenAppointments, Next_totalBrokenAppointments);        // As [[Next_providerBrokenApptsPercentOfTotalBrokenAppts]]
                providerData.YTD_providerBrokenApptsPercentOfTotalBrokenAppts = GetPercentFromValues(providerData.YTD_providerBrokenAppointments, YTD_totalBrokenAppointments);          // As [[YTD_providerBrokenApptsPercentOfTotalBrokenAppts]]

                // Broken-appointment hours over the provider's own scheduled time, unlike the
                // practice-wide share computed before the loop.
                providerData.MTD_prevProviderBrokenApptPercentOfScheduled = GetPercentFromValues(providerData.MTD_prevProviderBrokenApptScheduledHours, providerData.MTD_prevProviderScheduledTime);   // As [[MTD_prevProviderBrokenApptPercentOfScheduled]]
                providerData.MTD_providerBrokenApptPercentOfScheduled = GetPercentFromValues(providerData.MTD_providerBrokenApptScheduledHours, providerData.MTD_providerScheduledTime);           // As [[MTD_providerBrokenApptPercentOfScheduled]]
                providerData.Next_providerBrokenApptPercentOfScheduled = GetPercentFromValues(providerData.Next_providerBrokenApptScheduledHours, providerData.Next_providerScheduledTime);         // As [[Next_providerBrokenApptPercentOfScheduled]]
                providerData.YTD_providerBrokenApptPercentOfScheduled = GetPercentFromValues(providerData.YTD_providerBrokenApptScheduledHours, providerData.YTD_providerScheduledTime);           // As [[YTD_providerBrokenApptPercentOfScheduled]]

                // Hours are rounded to two places before pricing, matching the rounded practice
                // totals in CalculateAllProviderData. Example: 3.456 hours becomes 3.46, and at an
                // hourly average of 150 the revenue lost is 519.
                decimal mtd_prevProviderBrokenApptScheduledHours = decimal.Round(providerData.MTD_prevProviderBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
                decimal mtd_providerBrokenApptScheduledHours = decimal.Round(providerData.MTD_providerBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
                decimal next_providerBrokenApptScheduledHours = decimal.Round(providerData.Next_providerBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
                decimal ytd_providerBrokenApptScheduledHours = decimal.Round(providerData.YTD_providerBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);

                // Each provider is priced at its own average hourly production, while the practice
                // total uses the dentist average. The revenue-lost shares computed below are
                // therefore not tied to adding up to 100.
                providerData.MTD_prevProviderBrokenApptRevenueLost = mtd_prevProviderBrokenApptScheduledHours * providerData.MTD_prevProviderAverageHourlyProduction;      // As [[MTD_prevProviderBrokenApptRevenueLost]]
                providerData.MTD_providerBrokenApptRevenueLost = mtd_providerBrokenApptScheduledHours * providerData.MTD_providerAverageHourlyProduction;              // As [[MTD_providerBrokenApptRevenueLost]]
                providerData.Next_providerBrokenApptRevenueLost = next_providerBrokenApptScheduledHours * providerData.Next_providerAverageHourlyProduction;             // As [[Next_providerBrokenApptRevenueLost]]
                providerData.YTD_providerBrokenApptRevenueLost = ytd_providerBrokenApptScheduledHours * providerData.YTD_providerAverageHourlyProduction;              // As [[YTD_providerBrokenApptRevenueLost]]

                // Both branches compute the provider's unfilled-hour value the same way. The flag
                // only chooses whether the share is taken of the dentist or the hygienist practice
                // total.
                if (providerData.ProviderIsDentist)
                {
                    providerData.MTD_prevValueOfProviderUnfilledHours = providerData.MTD_prevProviderAverageHourlyProduction * providerData.MTD_prevProviderUnfilledHours;  // Used for next few below
                    providerData.MTD_valueOfProviderUnfilledHours = providerData.MTD_providerAverageHourlyProduction * providerData.MTD_providerUnfilledHours;              // Used for next few below
                    providerData.Next_valueOfProviderUnfilledHours = providerData.Next_providerAverageHourlyProduction * providerData.Next_providerUnfilledHours;            // Used for next few below
                    providerData.YTD_valueOfProviderUnfilledHours = providerData.YTD_providerAverageHourlyProduction * providerData.YTD_providerUnfilledHours;              // Used for next few below
                    // Example: a provider value of 1,200 against a dentist total of 4,800 gives
                    // 25; a zero total gives 0.
                    providerData.MTD_PrevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.MTD_prevValueOfProviderUnfilledHours, MTD_prevTotalValueOfDentistUnfilledHours);  // As [[MTD_prevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                    providerData.MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.MTD_valueOfProviderUnfilledHours, MTD_totalValueOfDentistUnfilledHours);          // As [[MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                    providerData.Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.Next_valueOfProviderUnfilledHours, Next_totalValueOfDentistUnfilledHours);        // As [[Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                    providerData.YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.YTD_valueOfProviderUnfilledHours, YTD_totalValueOfDentistUnfilledHours);          // As [[YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                }
                else
                {
                    providerData.MTD_prevValueOfProviderUnfilledHours = providerData.MTD_prevProviderAverageHourlyProduction * providerData.MTD_prevProviderUnfilledHours;  // Used for next few below
                    providerData.MTD_valueOfProviderUnfilledHours = providerData.MTD_providerAverageHourlyProduction * providerData.MTD_providerUnfilledHours;              // Used for next few below
                    providerData.Next_valueOfProviderUnfilledHours = providerData.Next_providerAverageHourlyProduction * providerData.Next_providerUnfilledHours;            // Used for next few below
                    providerData.YTD_valueOfProviderUnfilledHours = providerData.YTD_providerAverageHourlyProduction * providerData.YTD_providerUnfilledHours;              // Used for next few below
                    // Hygienist-side providers are measured against the hygienist value totals
                    // from CalculateAllProviderAverages.
                    providerData.MTD_PrevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.MTD_prevValueOfProviderUnfilledHours, MTD_prevTotalValueOfHygienistUnfilledHours);    // As [[MTD_prevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                    providerData.MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.MTD_valueOfProviderUnfilledHours, MTD_totalValueOfHygienistUnfilledHours);            // As [[MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                    providerData.Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.Next_valueOfProviderUnfilledHours, Next_totalValueOfHygienistUnfilledHours);          // As [[Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                    providerData.YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours = GetPercentFromValues(providerData.YTD_valueOfProviderUnfilledHours, YTD_totalValueOfHygienistUnfilledHours);            // As [[YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours]]
                }

                // Share of the practice revenue lost. It is 0 for any period whose total is 0, for
                // instance when the dentist hourly average for that period is 0.
                providerData.MTD_prevProviderBrokenApptRevenueLostPercentOfTotalRevenueLost = GetPercentFromValues(providerData.MTD_prevProviderBrokenApptRevenueLost, MTD_prevTotalBrokenApptRevenueLost); // As [[MTD_prevProviderBrokenApptRevenueLostPercentOfTotalRevenueLost]]
                providerData.MTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost = GetPercentFromValues(providerData.MTD_providerBrokenApptRevenueLost, MTD_totalBrokenApptRevenueLost);         // As [[MTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost]]
                providerData.Next_providerBrokenApptRevenueLostPercentOfTotalRevenueLost = GetPercentFromValues(providerData.Next_providerBrokenApptRevenueLost, Next_totalBrokenApptRevenueLost);       // As [[Next_providerBrokenApptRevenueLostPercentOfTotalRevenueLost]]
                providerData.YTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost = GetPercentFromValues(providerData.YTD_providerBrokenApptRevenueLost, YTD_totalBrokenApptRevenueLost);         // As [[YTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost]]

                // Final values of the new-patient shares, replacing the guarded ones at the top of
                // the loop. A period with no practice new patients ends at 0 here.
                providerData.MTD_prevProviderPercentOfNewPatients = GetPercentFromValues(providerData.MTD_prevProviderNewPatients, m_databaseData.Patient_Data.MTD_prevNewPatients);  // As [[MTD_prevProviderPercentOfNewPatients]]
                providerData.MTD_providerPercentOfNewPatients = GetPercentFromValues(providerData.MTD_providerNewPatients, m_databaseData.Patient_Data.MTD_newPatients);              // As [[MTD_providerPercentOfNewPatients]]
                providerData.YTD_providerPercentOfNewPatients = GetPercentFromValues(providerData.YTD_providerNewPatients, m_databaseData.Patient_Data.YTD_newPatients);              // As [[YTD_providerPercentOfNewPatients]]

                // Referral-source breakdown as percents of the provider's own new patients for
                // each period, 0 when the provider had none.
                providerData.MTD_prevProviderPercentOfNewPatientsReferredBYPatient = GetPercentFromValues(providerData.MTD_prevProviderNewPatientsReferredBYPatient, providerData.MTD_prevProviderNewPatients);  // As [[MTD_prevProviderPercentOfNewPatientsReferredBYPatient]]
                providerData.MTD_prevProviderPercentOfNewPatientsReferredBYDrOther = GetPercentFromValues(providerData.MTD_prevProviderNewPatientsReferredBYDrOther, providerData.MTD_prevProviderNewPatients);  // As [[MTD_prevProviderPercentOfNewPatientsReferredBYDrOther]]
                providerData.MTD_prevProviderPercentOfNewPatientsReferredBYAll = GetPercentFromValues(providerData.MTD_prevProviderNewPatientsReferredBYAll, providerData.MTD_prevProviderNewPatients);              // As [[MTD_prevProviderPercentOfNewPatientsReferredBYAll]]

                providerData.MTD_providerPercentOfNewPatientsReferredBYPatient = GetPercentFromValues(providerData.MTD_providerNewPatientsReferredBYPatient, providerData.MTD_providerNewPatients);     // As [[MTD_providerPercentOfNewPatientsReferredBYPatient]]
                providerData.MTD_providerPercentOfNewPatientsReferredBYDrOther = GetPercentFromValues(providerData.MTD_providerNewPatientsReferredBYDrOther, providerData.MTD_providerNewPatients);     // As [[MTD_providerPercentOfNewPatientsReferredBYDrOther]]
                providerData.MTD_providerPercentOfNewPatientsReferredBYAll = GetPercentFromValues(providerData.MTD_providerNewPatientsReferredBYAll, providerData.MTD_providerNewPatients);                 // As [[MTD_providerPercentOfNewPatientsReferredBYAll]]

                providerData.YTD_providerPercentOfNewPatientsReferredBYPatient = GetPercentFromValues(providerData.YTD_providerNewPatientsReferredBYPatient, providerData.YTD_providerNewPatients);     // As [[YTD_providerPercentOfNewPatientsReferredBYPatient]]
                providerData.YTD_providerPercentOfNewPatientsReferredBYDrOther = GetPercentFromValues(providerData.YTD_providerNewPatientsReferredBYDrOther, providerData.YTD_providerNewPatients);     // As [[YTD_providerPercentOfNewPatientsReferredBYDrOther]]
                providerData.YTD_providerPercentOfNewPatientsReferredBYAll = GetPercentFromValues(providerData.YTD_providerNewPatientsReferredBYAll, providerData.YTD_providerNewPatients);                 // As [[YTD_providerPercentOfNewPatientsReferredBYAll]]
            }
        }//End CalulatePercents

        /// <summary>
        /// Must run after FillAvailableDays and after m_prodData exists. It divides the production
        /// totals by the rounded available-time totals, then derives unfilled hours and their value
        /// from those averages. Example: 12,345.67 of dentist production over 80.5 available hours
        /// gives 153.36 per hour.
        /// </summary>
        private void CalculateAllProviderAverages()
        {
            MTD_prevTotalDentistAverageHourlyProduction = decimal.Round(Divide(m_prodData.MTD_prevTotalDentistProduction, MTD_prevTotalDentistAvailableTime), 2, MidpointRounding.AwayFromZero);
            MTD_totalDentistAverageHourlyProduction = decimal.Round(Divide(m_prodData.MTD_totalDentistProduction, MTD_totalDentistAvailableTime), 2, MidpointRounding.AwayFromZero);
            // The Next average divides by the settable Next_totalDentistAvailableTime property,
            // whatever it holds when this runs.
            Next_totalDentistAverageHourlyProduction = decimal.Round(Divide(m_prodData.Next_totalDentistProduction, Next_totalDentistAvailableTime), 2, MidpointRounding.AwayFromZero);
            YTD_totalDentistAverageHourlyProduction = decimal.Round(Divide(m_prodData.YTD_totalDentistProduction, YTD_totalDentistAvailableTime), 2, MidpointRounding.AwayFromZero);
            // Hygienist averages use hygienist production and hygienist available time only.
            MTD_prevTotalHygienistAverageHourlyProduction = decimal.Round(Divide(m_prodData.MTD_prevTotalHygienistProduction, MTD_prevTotalHygienistAvailableTime), 2, MidpointRounding.AwayFromZero);
            MTD_totalHygienistAverageHourlyProduction = decimal.Round(Divide(m_prodData.MTD_totalHygienistProduction, MTD_totalHygienistAvailableTime), 2, MidpointRounding.AwayFromZero);
            Next_totalHygienistAverageHourlyProduction = decimal.Round(Divide(m_prodData.Next_totalHygienistProduction, Next_totalHygienistAvailableTime), 2, MidpointRounding.AwayFromZero);
            YTD_totalHygienistAverageHourlyProduction = decimal.Round(Divide(m_prodData.YTD_totalHygienistProduction, YTD_totalHygienistAvailableTime), 2, MidpointRounding.AwayFromZero);
            //////////////////////////////////////////////////
            // Now we can do the unfilled hours calculations
            MTD_prevTotalDentistUnfilledHours = MTD_prevTotalDentistAvailableTime - MTD_prevTotalDentistScheduledTime;
            // Unfilled hours are available minus scheduled time, clamped at zero when scheduled
            // time exceeds availability. Example: 40 available and 42.5 scheduled gives -2.5,
            // stored as 0; 40 and 31.25 gives 8.75.
            if (MTD_prevTotalDentistUnfilledHours < 0)
            { MTD_prevTotalDentistUnfilledHours = 0; }
            MTD_totalDentistUnfilledHours = MTD_totalDentistAvailableTime - MTD_totalDentistScheduledTime;
            if (MTD_totalDentistUnfilledHours < 0)
            { MTD_totalDentistUnfilledHours = 0; }
            Next_totalDentistUnfilledHours = Next_totalDentistAvailableTime - Next_totalDentistScheduledTime;
            if (Next_totalDentistUnfilledHours < 0)
            { Next_totalDentistUnfilledHours = 0; }
            YTD_totalDentistUnfilledHours = YTD_totalDentistAvailableTime - YTD_totalDentistScheduledTime;
            if (YTD_totalDentistUnfilledHours < 0)
            { YTD_totalDentistUnfilledHours = 0; }
            MTD_prevTotalHygienistUnfilledHours = MTD_prevTotalHygienistAvailableTime - MTD_prevTotalHygienistScheduledTime;
            if (MTD_prevTotalHygienistUnfilledHours < 0)
            { MTD_prevTotalHygienistUnfilledHours = 0; }
            MTD_totalHygienistUnfilledHours = MTD_totalHygienistAvailableTime - MTD_totalHygienistScheduledTime;
            if (MTD_totalHygienistUnfilledHours < 0)
            { MTD_totalHygienistUnfilledHours = 0; }
            Next_totalHygienistUnfilledHours = Next_totalHygienistAvailableTime - Next_totalHygienistScheduledTime;
            if (Next_totalHygienistUnfilledHours < 0)
            { Next_totalHygienistUnfilledHours = 0; }
            YTD_totalHygienistUnfilledHours = YTD_totalHygienistAvailableTime - YTD_totalHygienistScheduledTime;
            if (YTD_totalHygienistUnfilledHours < 0)
            { YTD_totalHygienistUnfilledHours = 0; }
            //////////////////////////////////////////////
            // Now we can calculate the unfilled hour cost
            MTD_prevTotalValueOfDentistUnfilledHours = MTD_prevTotalDentistAverageHourlyProduction * MTD_prevTotalDentistUnfilledHours;
            // Each value multiplies the rounded hourly average by the clamped hours and is left
            // unrounded. Continuing the example, 8.75 hours at 153.36 gives 1,341.90.
            MTD_totalValueOfDentistUnfilledHours = MTD_totalDentistAverageHourlyProduction * MTD_totalDentistUnfilledHours;
            Next_totalValueOfDentistUnfilledHours = Next_totalDentistAverageHourlyProduction * Next_totalDentistUnfilledHours;
            YTD_totalValueOfDentistUnfilledHours = YTD_totalDentistAverageHourlyProduction * YTD_totalDentistUnfilledHours;
            // Hygienist values use the hygienist average and hygienist unfilled hours for the same
            // period.
            MTD_prevTotalValueOfHygienistUnfilledHours = MTD_prevTotalHygienistAverageHourlyProduction * MTD_prevTotalHygienistUnfilledHours;
            MTD_totalValueOfHygienistUnfilledHours = MTD_totalHygienistAverageHourlyProduction * MTD_totalHygienistUnfilledHours;
            Next_totalValueOfHygienistUnfilledHours = Next_totalHygienistAverageHourlyProduction * Next_totalHygienistUnfilledHours;
            YTD_totalValueOfHygienistUnfilledHours = YTD_totalHygienistAverageHourlyProduction * YTD_totalHygienistUnfilledHours;
        }//End CalculateAllProviderAverages

        /// <summary>
        /// Practice averages are computed before any provider is calculated. The revenue-lost
        /// totals at the end need both those averages and the summed hours. The sums start from
        /// whatever these properties already hold.
        /// </summary>
        private void CalculateAllProviderData()
        {
            CalculateAllProviderAverages();

            //////////////////////////////////////////////
            // Calculate all the individual providers
            foreach (ProviderData provData in m_providerCollection)
            {
                // Each provider's own calculation runs before its broken-appointment hours are
                // read, so the sums reflect whatever that call sets.
                provData.CalculateProviderData();

                MTD_prevTotalBrokenApptScheduledHours += provData.MTD_prevProviderBrokenApptScheduledHours;
                MTD_totalBrokenApptScheduledHours += provData.MTD_providerBrokenApptScheduledHours;
                Next_totalBrokenApptScheduledHours += provData.Next_providerBrokenApptScheduledHours;
                YTD_totalBrokenApptScheduledHours += provData.YTD_providerBrokenApptScheduledHours;
            }
            // Rounded to two places once, after summing. Example: 1.234 + 2.345 = 3.579 becomes
            // 3.58.
            MTD_prevTotalBrokenApptScheduledHours = decimal.Round(MTD_prevTotalBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
            MTD_totalBrokenApptScheduledHours = decimal.Round(MTD_totalBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
            Next_totalBrokenApptScheduledHours = decimal.Round(Next_totalBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
            YTD_totalBrokenApptScheduledHours = decimal.Round(YTD_totalBrokenApptScheduledHours, 2, MidpointRounding.AwayFromZero);
            // Prices all broken hours, dentist and hygienist alike, at the dentist average hourly
            // production. Example: 3.58 hours at 153.36 gives 549.0288, which is left unrounded.
            MTD_prevTotalBrokenApptRevenueLost = MTD_prevTotalBrokenApptScheduledHours * MTD_prevTotalDentistAverageHourlyProduction;
            MTD_totalBrokenApptRevenueLost = MTD_totalBrokenApptScheduledHours * MTD_totalDentistAverageHourlyProduction;
            Next_totalBrokenApptRevenueLost = Next_totalBrokenApptScheduledHours * Next_totalDentistAverageHourlyProduction;
            YTD_totalBrokenApptRevenueLost = YTD_totalBrokenApptScheduledHours * YTD_totalDentistAverageHourlyProduction;
        }//End CalculateAllProviderData

        /// <summary>
        /// Turns a ratio into a percent rounded to the given places, with midpoints going away from
        /// zero. Example: 0.125 becomes 12.5, which rounds to 13 at the default of 0 places. The
        /// caller must guard the division that produced the ratio.
        /// </summary>
        private decimal GetPercent(decimal decimalValue, int decimals = 0)
        { return decimal.Round(decimalValue * 100, decimals, MidpointRounding.AwayFromZero); }

        /// <summary>
        /// Same rounding as GetPercent, but it does the division itself and returns 0 for a zero
        /// denominator instead of throwing. Example: 7 of 40 is 17.5, rounded to 18.
        /// </summary>
        private decimal GetPercentFromValues(decimal neumerator, decimal denominator, int decimals = 0)
        {
            decimal percent = 0;
            if (denominator != 0)
            { percent = decimal.Round((neumerator / denominator) * 100, decimals, MidpointRounding.AwayFromZero); }
            return percent;
        }

        /// <summary>Avoid a divide by zero exception</summary>
        private decimal Divide(decimal neumerator, decimal denominator)
        {
            // A zero denominator yields 0, so a period with no available time reports a 0 average.
            // Callers round the unrounded quotient themselves.
            decimal divisionResult = 0;
            if (denominator != 0)
            { divisionResult = (neumerator / denominator); }
            return divisionResult;
        }

        /// <summary>
        /// One pass over the collection sums days, available time, scheduled time and
        /// broken-appointment counts, splitting on each ProviderData's dentist flag. Afterwards
        /// only the dentist and hygienist time totals and the combined scheduled hours are rounded
        /// to two places. Days, counts and all-provider available time stay as summed.
        /// </summary>
        private void FillAvailableDays()
        {
            foreach (ProviderData provData in m_providerCollection)
            {
                // These all-provider sums include every included provider, regardless of side.
                m_MTD_prevTotalAvailableDays += provData.MTD_prevProviderAvailableDays;
                m_MTD_totalAvailableDays += provData.MTD_providerAvailableDays;
                m_YTD_totalAvailableDays += provData.YTD_providerAvailableDays;
                m_MTD_prevTotalAvailableTime += provData.MTD_prevProviderAvailableTime;
                m_MTD_totalAvailableTime += provData.MTD_providerAvailableTime;
                m_YTD_totalAvailableTime += provData.YTD_providerAvailableTime;

                // Broken-appointment counts are read here, before CalculateProviderData runs in
                // CalculateAllProviderData.
                MTD_prevTotalBrokenAppointments += provData.MTD_prevProviderBrokenAppointments;
                MTD_totalBrokenAppointments += provData.MTD_providerBrokenAppointments;
                Next_totalBrokenAppointments += provData.Next_providerBrokenAppointments;
                YTD_totalBrokenAppointments += provData.YTD_providerBrokenAppointments;

                // Providers not flagged as dentists are counted on the hygienist side here.
                if (provData.ProviderIsDentist)
                {
                    m_MTD_prevTotalDentistAvailableDays += provData.MTD_prevProviderAvailableDays;
                    m_MTD_totalDentistAvailableDays += provData.MTD_providerAvailableDays;
                    m_YTD_totalDentistAvailableDays += provData.YTD_providerAvailableDays;
                    m_MTD_prevTotalDentistAvailableTime += provData.MTD_prevProviderAvailableTime;
                    m_MTD_totalDentistAvailableTime += provData.MTD_providerAvailableTime;
                    // Next available time goes straight into the public property, which is rounded
                    // below like the private totals.
                    Next_totalDentistAvailableTime += provData.Next_providerAvailableTime;
                    m_YTD_totalDentistAvailableTime += provData.YTD_providerAvailableTime;
                    m_MTD_prevTotalDentistScheduledTime += provData.MTD_prevProviderScheduledTime;
                    m_MTD_totalDentistScheduledTime += provData.MTD_providerScheduledTime;
                    Next_totalDentistScheduledTime += provData.Next_providerScheduledTime;
                    m_YTD_totalDentistScheduledTime += provData.YTD_providerScheduledTime;
                }
                else
                {
                    m_MTD_prevTotalHygienistAvailableDays += provData.MTD_prevProviderAvailableDays;
                    m_MTD_totalHygienistAvailableDays += provData.MTD_providerAvailableDays;
                    m_YTD_totalHygienistAvailableDays += provData.YTD_providerAvailableDays;
                    m_MTD_prevTotalHygienistAvailableTime += provData.MTD_prevProviderAvailableTime;
                    m_MTD_totalHygienistAvailableTime += provData.MTD_providerAvailableTime;
                    Next_totalHygienistAvailableTime += provData.Next_providerAvailableTime;
                    m_YTD_totalHygienistAvailableTime += provData.YTD_providerAvailableTime;
                    m_MTD_prevTotalHygienistScheduledTime += provData.MTD_prevProviderScheduledTime;
                    m_MTD_totalHygienistScheduledTime += provData.MTD_providerScheduledTime;
                    Next_totalHygienistScheduledTime += provData.Next_providerScheduledTime;
                    m_YTD_totalHygienistScheduledTime += provData.YTD_providerScheduledTime;
                }
            }

            m_MTD_prevTotalDentistAvailableTime = decimal.Round(m_MTD_prevTotalDentistAvailableTime, 2, MidpointRounding.AwayFromZero);
            m_MTD_totalDentistAvailableTime = decimal.Round(m_MTD_totalDentistAvailableTime, 2, MidpointRounding.AwayFromZero);
            Next_totalDentistAvailableTime = decimal.Round(Next_totalDentistAvailableTime, 2, MidpointRounding.AwayFromZero);
            m_YTD_totalDentistAvailableTime = decimal.Round(m_YTD_totalDentistAvailableTime, 2, MidpointRounding.AwayFromZero);

            m_MTD_prevTotalDentistScheduledTime = decimal.Round(m_MTD_prevTotalDentistScheduledTime, 2, MidpointRounding.AwayFromZero);
            m_MTD_totalDentistScheduledTime = decimal.Round(m_MTD_totalDentistScheduledTime, 2, MidpointRounding.AwayFromZero);
            Next_totalDentistScheduledTime = decimal.Round(Next_totalDentistScheduledTime, 2, MidpointRounding.AwayFromZero);
            m_YTD_totalDentistScheduledTime = decimal.Round(m_YTD_totalDentistScheduledTime, 2, MidpointRounding.AwayFromZero);

            //Round it here, instead of at each instance since these are public there could be many users of them. (Hygienists here.)
            m_MTD_prevTotalHygienistAvailableTime = decimal.Round(m_MTD_prevTotalHygienistAvailableTime, 2, MidpointRounding.AwayFromZero);
            m_MTD_totalHygienistAvailableTime = decimal.Round(m_MTD_totalHygienistAvailableTime, 2, MidpointRounding.AwayFromZero);
            Next_totalHygienistAvailableTime = decimal.Round(Next_totalHygienistAvailableTime, 2, MidpointRounding.AwayFromZero);
            m_YTD_totalHygienistAvailableTime = decimal.Round(m_YTD_totalHygienistAvailableTime, 2, MidpointRounding.AwayFromZero);

            m_MTD_prevTotalHygienistScheduledTime = decimal.Round(m_MTD_prevTotalHygienistScheduledTime, 2, MidpointRounding.AwayFromZero);
            m_MTD_totalHygienistScheduledTime = decimal.Round(m_MTD_totalHygienistScheduledTime, 2, MidpointRounding.AwayFromZero);
            Next_totalHygienistScheduledTime = decimal.Round(Next_totalHygienistScheduledTime, 2, MidpointRounding.AwayFromZero);
            m_YTD_totalHygienistScheduledTime = decimal.Round(m_YTD_totalHygienistScheduledTime, 2, MidpointRounding.AwayFromZero);
            // Dentist and hygienist scheduled time are added after each was rounded, so the total
            // can differ slightly from rounding the raw sum. Example: 10.004 and 5.004 round to
            // 10.00 and 5.00 for a total of 15.00, while rounding the raw sum 15.008 would give
            // 15.01.
            decimal TTL_mtd_prevTotalScheduledHours = m_MTD_prevTotalDentistScheduledTime + m_MTD_prevTotalHygienistScheduledTime;
            MTD_prevTotalScheduledHours = decimal.Round(TTL_mtd_prevTotalScheduledHours, 2, MidpointRounding.AwayFromZero);
            decimal TTL_mtd_totalScheduledHours = m_MTD_totalDentistScheduledTime + m_MTD_totalHygienistScheduledTime;
            MTD_totalScheduledHours = decimal.Round(TTL_mtd_totalScheduledHours, 2, MidpointRounding.AwayFromZero);
            decimal TTL_next_totalScheduledHours = Next_totalDentistScheduledTime + Next_totalHygienistScheduledTime;
            Next_totalScheduledHours = decimal.Round(TTL_next_totalScheduledHours, 2, MidpointRounding.AwayFromZero);
            decimal TTL_ytd_totalScheduledHours = m_YTD_totalDentistScheduledTime + m_YTD_totalHygienistScheduledTime;
            YTD_totalScheduledHours = decimal.Round(TTL_ytd_totalScheduledHours, 2, MidpointRounding.AwayFromZero);
        }//End FillAvailableDays

        /// <summary>
        /// Dentist list membership decides first; otherwise, unless the id is on the hygienist
        /// list, the provider record's type decides. Example: an id on both lists is a dentist, and
        /// an id only on the hygienist list is not, even if its record type is Dentist. An id on
        /// neither list is a dentist only if a record with that id has type Dentist.
        /// </summary>
        public bool ProviderIsDentist(string providerId)
        {
            bool isDentist = false;

            // String.Compare with two strings is the culture-sensitive, case-sensitive overload,
            // so ids must match in case. The loop keeps going after a match.
            foreach (string strDent in m_dentists)
            {
                if (String.Compare(strDent, providerId) == 0)
                {
                    isDentist = true;
                }
            }

            if (!isDentist && (ProviderIsHygienists(providerId) == false)) //Only need to check the ProviderType if we know it is not in a known hygienist assignment.  It speeds up the process.
            {
                // Stops at the first record with this id and type Dentist; records for the same id
                // with another type are passed over.
                for (int i = 0; (i < m_providers.Count) && (isDentist == false); ++i)
                {
                    ProviderRecord provRec = m_providers[i];
                    if ((String.Compare(provRec.ProviderId, providerId) == 0) && (provRec.ProviderType == EProviderType.Dentist))
                    {
                        isDentist = true;
                    }
                }
            }
            return isDentist;
        }

        /// <summary>
        /// True when the id equals any entry of the hygienist list, using the same comparison as
        /// the dentist list check. Within ProviderIsDentist it only decides whether the record
        /// lookup happens.
        /// </summary>
        private bool ProviderIsHygienists(string provID)
        {
            bool bIsHygienist = false;
            foreach (string strHyg in m_hygienists)
            {
                if (String.Compare(strHyg, provID) == 0)
                {
                    bIsHygienist = true;
                }
            }
            return bIsHygienist;
        } //End ProviderIsHygienists

        #endregion Private Methods

        #region Public Properties

        /// <summary>
        /// Read-only views of the sums built in FillAvailableDays, 0 until LoadAndCalculateData has
        /// run.
        /// </summary>
        public decimal MTD_prevTotalAvailableTime { get { return m_MTD_prevTotalAvailableTime; } }
        public decimal MTD_totalAvailableTime { get { return m_MTD_totalAvailableTime; } }
        public decimal YTD_totalAvailableTime { get { return m_YTD_totalAvailableTime; } }
        public decimal MTD_prevTotalDentistAvailableTime { get { return m_MTD_prevTotalDentistAvailableTime; } }
        public decimal MTD_totalDentistAvailableTime { get { return m_MTD_totalDentistAvailableTime; } }
        public decimal YTD_totalDentistAvailableTime { get { return m_YTD_totalDentistAvailableTime; } }
        public decimal MTD_prevTotalHygienistAvailableTime { get { return m_MTD_prevTotalHygienistAvailableTime; } }
        public decimal MTD_totalHygienistAvailableTime { get { return m_MTD_totalHygienistAvailableTime; } }
        public decimal YTD_totalHygienistAvailableTime { get { return m_YTD_totalHygienistAvailableTime; } }

        /// <summary>
        /// Day totals are never rounded, so fractional days from the providers pass through as
        /// summed.
        /// </summary>
        public decimal MTD_prevTotalAvailableDays { get { return m_MTD_prevTotalAvailableDays; } }
        public decimal MTD_totalAvailableDays { get { return m_MTD_totalAvailableDays; } }
        public decimal YTD_totalAvailableDays { get { return m_YTD_totalAvailableDays; } }
        public decimal MTD_prevTotalDentistAvailableDays { get { return m_MTD_prevTotalDentistAvailableDays; } }
        public decimal MTD_totalDentistAvailableDays { get { return m_MTD_totalDentistAvailableDays; } }
        public decimal YTD_totalDentistAvailableDays { get { return m_YTD_totalDentistAvailableDays; } }
        public decimal MTD_prevTotalHygienistAvailableDays { get { return m_MTD_prevTotalHygienistAvailableDays; } }
        public decimal MTD_totalHygienistAvailableDays { get { return m_MTD_totalHygienistAvailableDays; } }
        public decimal YTD_totalHygienistAvailableDays { get { return m_YTD_totalHygienistAvailableDays; } }

        /// <summary>
        /// These three come from AppointmentData, not from the provider sums. They may therefore
        /// differ from the *_totalScheduledHours properties, which cover included providers only.
        /// </summary>
        public decimal MTD_prevTotalScheduledTime { get { return m_appointmentData.MTD_prevTotalScheduledTime; } }
        public decimal MTD_totalScheduledTime { get { return m_appointmentData.MTD_totalScheduledTime; } }
        public decimal YTD_totalScheduledTime { get { return m_appointmentData.YTD_totalScheduledTime; } }
        /// <summary>
        /// Rounded dentist and hygienist scheduled sums from FillAvailableDays.
        /// </summary>
        public decimal MTD_prevTotalDentistScheduledTime { get { return m_MTD_prevTotalDentistScheduledTime; } }
        public decimal MTD_totalDentistScheduledTime { get { return m_MTD_totalDentistScheduledTime; } }
        public decimal YTD_totalDentistScheduledTime { get { return m_YTD_totalDentistScheduledTime; } }
        public decimal MTD_prevTotalHygienistScheduledTime { get { return m_MTD_prevTotalHygienistScheduledTime; } }
        public decimal MTD_totalHygienistScheduledTime { get { return m_MTD_totalHygienistScheduledTime; } }
        public decimal YTD_totalHygienistScheduledTime { get { return m_YTD_totalHygienistScheduledTime; } }

        /// <summary>
        /// Each daily-production string returns "0" when the day count is under 0.1, and otherwise
        /// formats production over days with the report's money formatter. The all-provider
        /// variants divide the all-provider production by dentist days only. Before
        /// LoadAndCalculateData the day totals are 0, so these return "0" without reading
        /// m_prodData, which is still null then.
        /// </summary>
        public string MTD_prevTotalAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (MTD_prevTotalDentistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.MTD_prevTotalProduction / MTD_prevTotalDentistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Same rule for the current period: 30,000 of production over 20 dentist days is formatted
        /// from 1,500, while 0.05 days gives "0".
        /// </summary>
        public string MTD_totalAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (MTD_totalDentistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.MTD_totalProduction / MTD_totalDentistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Year-to-date variant, again dividing the all-provider production by dentist available
        /// days.
        /// </summary>
        public string YTD_totalAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (YTD_totalDentistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.YTD_totalProduction / YTD_totalDentistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Dentist-only variants divide dentist production by dentist days under the same 0.1-day
        /// cutoff.
        /// </summary>
        public string MTD_prevTotalDentistAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (MTD_prevTotalDentistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.MTD_prevTotalDentistProduction / MTD_prevTotalDentistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Current-period dentist production over current-period dentist days.
        /// </summary>
        public string MTD_totalDentistAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (MTD_totalDentistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.MTD_totalDentistProduction / MTD_totalDentistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Year-to-date dentist production over year-to-date dentist days.
        /// </summary>
        public string YTD_totalDentistAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (YTD_totalDentistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.YTD_totalDentistProduction / YTD_totalDentistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Hygienist variants test the hygienist day totals, so a period with dentist days but
        /// under 0.1 hygienist days still shows "0".
        /// </summary>
        public string MTD_prevTotalHygienistAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (MTD_prevTotalHygienistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.MTD_prevTotalHygienistProduction / MTD_prevTotalHygienistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Current-period hygienist production over current-period hygienist days.
        /// </summary>
        public string MTD_totalHygienistAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (MTD_totalHygienistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.MTD_totalHygienistProduction / MTD_totalHygienistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Year-to-date hygienist production over year-to-date hygienist days.
        /// </summary>
        public string YTD_totalHygienistAverageDailyProduction
        {
            get
            {
                string tempAverageDailyProduction = string.Empty;
                if (YTD_totalHygienistAvailableDays < .1M)
                {
                    tempAverageDailyProduction = "0";
                }
                else
                {
                    tempAverageDailyProduction = Utilities.GetMoneyString(m_prodData.YTD_totalHygienistProduction / YTD_totalHygienistAvailableDays, true);
                }
                return tempAverageDailyProduction;
            }
        }
        /// <summary>
        /// Hourly strings follow the daily pattern, with available time in place of days, so under
        /// 0.1 hours gives "0". The all-provider hourly figures divide total production by dentist
        /// available time. The quotient is formatted directly rather than taken from the rounded
        /// *AverageHourlyProduction properties.
        /// </summary>
        public string MTD_prevTotalAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (MTD_prevTotalDentistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.MTD_prevTotalProduction / MTD_prevTotalDentistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Current-period total production over current-period dentist available time.
        /// </summary>
        public string MTD_totalAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (MTD_totalDentistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.MTD_totalProduction / MTD_totalDentistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Year-to-date total production over year-to-date dentist available time.
        /// </summary>
        public string YTD_totalAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (YTD_totalDentistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.YTD_totalProduction / YTD_totalDentistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Uses the same inputs as MTD_prevTotalDentistAverageHourlyProduction, which additionally
        /// rounds to two places.
        /// </summary>
        public string MTD_prevTotalDentistAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (MTD_prevTotalDentistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.MTD_prevTotalDentistProduction / MTD_prevTotalDentistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Current-period counterpart, built from the same inputs as
        /// MTD_totalDentistAverageHourlyProduction.
        /// </summary>
        public string MTD_totalDentistAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (MTD_totalDentistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.MTD_totalDentistProduction / MTD_totalDentistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// The Next variants go through GetDivideString, whose cutoff is exactly zero rather than
        /// under 0.1. A Next available time of 0.05 hours therefore still yields a quotient.
        /// </summary>
        public string Next_totalDentistAverageHourlyProductionString
        {
            get
            {
                return GetDivideString(m_prodData.Next_totalDentistProduction, Next_totalDentistAvailableTime);
            }
        }
        /// <summary>
        /// Year-to-date counterpart, built from the same inputs as
        /// YTD_totalDentistAverageHourlyProduction.
        /// </summary>
        public string YTD_totalDentistAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (YTD_totalDentistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.YTD_totalDentistProduction / YTD_totalDentistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Hygienist hourly strings test hygienist available time against the 0.1-hour cutoff.
        /// </summary>
        public string MTD_prevTotalHygienistAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (MTD_prevTotalHygienistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.MTD_prevTotalHygienistProduction / MTD_prevTotalHygienistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Current-period hygienist production over current-period hygienist available time.
        /// </summary>
        public string MTD_totalHygienistAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (MTD_totalHygienistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.MTD_totalHygienistProduction / MTD_totalHygienistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }
        /// <summary>
        /// Year-to-date hygienist production over year-to-date hygienist available time.
        /// </summary>
        public string YTD_totalHygienistAverageHourlyProductionString
        {
            get
            {
                string tempAverageHourlyProduction = string.Empty;
                if (YTD_totalHygienistAvailableTime < .1M)
                {
                    tempAverageHourlyProduction = "0";
                }
                else
                {
                    tempAverageHourlyProduction = Utilities.GetMoneyString(m_prodData.YTD_totalHygienistProduction / YTD_totalHygienistAvailableTime, true);
                }
                return tempAverageHourlyProduction;
            }
        }

        /// <summary>Used to reduce redundant code by returning the formatted money string after dividing denominator holds the available time.</summary>
        public string GetDivideString(decimal neumerator, decimal denominator)
        {
            // Only an exact zero denominator returns "0"; any other value, however small or even
            // negative, is divided through Divide and formatted.
            string value = String.Empty;
            if (denominator.Equals(0))
            {
                value = "0";
            }
            else
            {
                value = Rallato.ReportBase.Utilities.GetMoneyString(Divide(neumerator, denominator), true);
            }
            return value;
        }
        /// <summary>
        /// Hygienist counterpart of Next_totalDentistAverageHourlyProductionString, reading the
        /// settable Next_totalHygienistAvailableTime.
        /// </summary>
        public string Next_totalHygienistAverageHourlyProductionString
        {
            get
            {
                return GetDivideString(m_prodData.Next_totalHygienistProduction, Next_totalHygienistAvailableTime);
            }
        }
        /// <summary>
        /// Unfilled-hours strings format the clamped hour totals from CalculateAllProviderAverages
        /// with the same money formatter as the production strings. They read 0 until that method
        /// runs.
        /// </summary>
        public string MTD_prevTotalDentistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(MTD_prevTotalDentistUnfilledHours, true); }
        }
        public string MTD_totalDentistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(MTD_totalDentistUnfilledHours, true); }
        }
        public string Next_totalDentistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(Next_totalDentistUnfilledHours, true); }
        }
        public string YTD_totalDentistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(YTD_totalDentistUnfilledHours, true); }
        }
        /// <summary>
        /// Hygienist unfilled hours, formatted the same way as the dentist ones.
        /// </summary>
        public string MTD_prevTotalHygienistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(MTD_prevTotalHygienistUnfilledHours, true); }
        }
        public string MTD_totalHygienistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(MTD_totalHygienistUnfilledHours, true); }
        }
        public string Next_totalHygienistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(Next_totalHygienistUnfilledHours, true); }
        }
        public string YTD_totalHygienistUnfilledHoursString
        {
            get { return Utilities.GetMoneyString(YTD_totalHygienistUnfilledHours, true); }
        }

        #endregion Public Properties
    }
}//End namespace RptPracticeDiagnostic
