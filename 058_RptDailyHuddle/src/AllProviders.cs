/*
 * Picks the providers to show in the daily huddle report, classes each one as a dentist or a
 * hygienist, and totals unfilled hours and goal amounts for each group. The constructor loads
 * every provider record and two comma-separated provider ID lists from report settings.
 * LoadAndCalculateData then fills m_providerCollection with the selected providers, builds the
 * production and collections data (the collections builder is given this instance), has each
 * provider compute its own figures, and sums the hours. The Add methods send records to one
 * provider by ID, and CalculateGoals sums the goal amounts. The totals only ever grow, so running
 * FillProviderHours or CalculateGoals twice counts everything twice.
 */
using Rallato.PORep.Practice;
using Rallato.PORep.Production;
using System;
using Rallato.Persist;

namespace RptDailyHuddle
{
    public class AllProviders
    {
        private ProductionData m_prodData;
        private EntityCollection<ProviderRecord> m_providers;
        /// <summary>
        /// Filled by splitting the report settings on commas with no trimming, so an entry such as
        /// " 12" will not match the ID "12".
        /// </summary>
        private String[] m_dentists;
        private String[] m_hygienists;
        private DatabaseData m_databaseData;
        private HuddleOptions m_databaseFilterOptions;

        /// <summary>
        /// Null until LoadAndCalculateData runs.
        /// </summary>
        public CollectionsData m_collectionsData { get; private set; }
        /// <summary>
        /// The broken-appointment counters are only zeroed here; their values come from callers
        /// through the public setters.
        /// </summary>
        public int prevDayBrokenAppointments { get; set; }
        public int todayBrokenAppointments { get; set; }
        public int MTD_BrokenAppointments { get; set; }
        public int scheduledBrokenAppointments { get; set; }
        public int totalBrokenAppointments { get; set; }

        /// <summary>
        /// Summed from the selected providers by FillProviderHours.
        /// </summary>
        public decimal prevDayDentistUnfilledHours { get; private set; }
        public decimal todayDentistUnfilledHours { get; private set; }
        public decimal MTD_DentistUnfilledHours { get; private set; }
        public decimal scheduledDentistUnfilledHours { get; private set; }
        public decimal totalDentistUnfilledHours { get; private set; }
        public decimal prevDayHygienistUnfilledHours { get; private set; }
        public decimal todayHygienistUnfilledHours { get; private set; }
        public decimal MTD_HygienistUnfilledHours { get; private set; }
        public decimal scheduledHygienistUnfilledHours { get; private set; }
        public decimal totalHygienistUnfilledHours { get; private set; }
        public decimal totalDentistGoalsAmount { get; private set; }
        public decimal totalHygienistGoalsAmount { get; private set; }
        public decimal totalPracticeGoalsAmount { get; private set; }

        public ProviderDataCollection m_providerCollection { get; private set; }

        public AllProviders(DatabaseData databaseData)
        {
            m_databaseData = databaseData;
            m_databaseFilterOptions = m_databaseData.m_filterOptions;

            // Every provider-type resource is loaded, not only the selected ones; FilterProviders
            // chooses among them.
            m_providers = ProviderRecord.LoadByType(Rallato.Common.Progress.EResourceType.Provider);
            String dentistString = Rallato.Shared.Nondb.RegFuncs.GetInfString("REPORT",
                "AssignDentist", "", 1250);
            String hygienistString = Rallato.Shared.Nondb.RegFuncs.GetInfString("REPORT",
                "AssignHygienest", "", 1250);
            m_dentists = dentistString.Split(",".ToCharArray());
            m_hygienists = hygienistString.Split(",".ToCharArray());

            m_providerCollection = new ProviderDataCollection();
            prevDayBrokenAppointments = 0;
            todayBrokenAppointments = 0;
            MTD_BrokenAppointments = 0;
            scheduledBrokenAppointments = 0;
            totalBrokenAppointments = 0;
            prevDayDentistUnfilledHours = 0;
            todayDentistUnfilledHours = 0;
            MTD_DentistUnfilledHours = 0;
            scheduledDentistUnfilledHours = 0;
            totalDentistUnfilledHours = 0;
            prevDayHygienistUnfilledHours = 0;
            todayHygienistUnfilledHours = 0;
            MTD_HygienistUnfilledHours = 0;
            scheduledHygienistUnfilledHours = 0;
            totalHygienistUnfilledHours = 0;
            totalDentistGoalsAmount = 0;
            totalHygienistGoalsAmount = 0;
            totalPracticeGoalsAmount = 0;
        }


        /// <summary>
        /// Case-sensitive compare over the selected providers, with no early exit; returns true if
        /// any one matches. It is only meaningful after FilterProviders has run.
        /// </summary>
        public bool ProviderIsSelected(String provId)
        {
            bool ret = false;
            foreach (ProviderData prodData in m_providerCollection)
            {
                if (String.Compare(provId, prodData.ProviderId) == 0)
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Any provider not classed as a dentist adds to the hygienist totals. For example, two
        /// dentists with 2.5 and 1.0 unfilled hours today give todayDentistUnfilledHours of 3.5.
        /// </summary>
        public void FillProviderHours()
        {
            foreach (ProviderData prodData in m_providerCollection)
            {
                if (prodData.ProviderIsDentist == true)
                {
                    prevDayDentistUnfilledHours += prodData.prevDayProviderUnfilledHours;
                    todayDentistUnfilledHours += prodData.todayProviderUnfilledHours;
                    MTD_DentistUnfilledHours += prodData.MTD_providerUnfilledHours;
                    scheduledDentistUnfilledHours += prodData.scheduledProviderUnfilledHours;
                    totalDentistUnfilledHours += prodData.totalProviderUnfilledHours;
                }
                else
                {
                    prevDayHygienistUnfilledHours += prodData.prevDayProviderUnfilledHours;
                    todayHygienistUnfilledHours += prodData.todayProviderUnfilledHours;
                    MTD_HygienistUnfilledHours += prodData.MTD_providerUnfilledHours;
                    scheduledHygienistUnfilledHours += prodData.scheduledProviderUnfilledHours;
                    totalHygienistUnfilledHours += prodData.totalProviderUnfilledHours;
                }
            }
        }


        public void LoadAndCalculateData()
        {
            // Filtering comes first so that the collection is filled before the production and
            // collections objects are built. FillProviderHours runs last so it sums hours only
            // after each provider has run CalculateProviderData.
            FilterProviders();
            m_prodData = new ProductionData(m_databaseData);
            m_collectionsData = new CollectionsData(m_databaseData, this);
            CalculateAllProviderData();
            FillProviderHours();
        }

        /// <summary>
        /// Null until LoadAndCalculateData has built it.
        /// </summary>
        public ProductionData ProductionData
        {
            get { return m_prodData; }
        }

        private void CalculateAllProviderData()
        {
            foreach (ProviderData prodData in m_providerCollection)
            {
                prodData.CalculateProviderData();
            }
        }


        /// <summary>
        /// Each record is classed first. Dentists are kept only if the dentist filter selects them,
        /// and every other provider only if the hygienist filter does.
        /// </summary>
        private void FilterProviders()
        {
            bool pid = false;
            foreach (ProviderRecord prov in m_providers)
            {
                pid = ProviderIsDentist(prov.ProviderId);
                if (pid == true)
                {
                    if (m_databaseFilterOptions.IsDentistSelected(prov.ProviderId) == true)
                    {
                        m_providerCollection.Add(new ProviderData(m_databaseData, prov, pid));
                    }
                }
                else
                {
                    if (m_databaseFilterOptions.IsHygienistSelected(prov.ProviderId) == true)
                    {
                        m_providerCollection.Add(new ProviderData(m_databaseData, prov, pid));
                    }
                }
            }
        }

        /// <summary>
        /// An ID in the dentist setting is a dentist. An ID in the hygienist setting is never a
        /// dentist unless it is also in the dentist setting, whatever its record type says. An ID
        /// in neither list falls back to its record: for example, ID "7" in neither list with
        /// ProviderType Dentist returns true. The loop stops at the first matching dentist record.
        /// </summary>
        public bool ProviderIsDentist(String providerId)
        {
            bool ret = false;
            foreach (String name in m_dentists)
            {
                if (String.Compare(name, providerId) == 0)
                {
                    ret = true;
                }
            }
            if (ret == false && ProviderIsHygienists(providerId) == false)
            {
                for (int count = 0; count < m_providers.Count && ret == false; count++)
                {
                    ProviderRecord provider = m_providers[count];
                    if (String.Compare(provider.ProviderId, providerId) == 0 &&
                        provider.ProviderType == Rallato.Common.Progress.EProviderType.Dentist)
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Case-sensitive match against the hygienist setting only; record types are not checked
        /// here.
        /// </summary>
        private bool ProviderIsHygienists(String provID)
        {
            bool ret = false;
            foreach (String name in m_hygienists)
            {
                if (String.Compare(name, provID) == 0)
                {
                    ret = true;
                }
            }
            return ret;
        }


        /// <summary>
        /// Any exception from the lookup or from the provider's own call is caught and only a
        /// console line is written, so the amount is dropped and the caller is not told.
        /// </summary>
        public void AddProductionAmount(String providerId, DateTime recordDate, decimal amount)
        {
            try
            {
                m_providerCollection[providerId].AddProductionAmount(recordDate, amount);
            }
            catch
            {
                Console.WriteLine("error in AddProductionAmount");
            };
        }

        /// <summary>
        /// Failures are handled the same way as in AddProductionAmount: a console line is written
        /// and the appointment is dropped.
        /// </summary>
        public void AddAppointment(String providerId, ApptRecord apptRecord, int newPatientID)
        {
            try
            {
                m_providerCollection[providerId].AddAppointment(apptRecord, newPatientID);
            }
            catch
            {
                Console.WriteLine("error in AddAppointment");
            };
        }

        /// <summary>
        /// Replaces any goal already set for this provider; failures write a console line and are
        /// otherwise ignored.
        /// </summary>
        public void AddGoal(String providerId, GoalsRecord goalRec)
        {
            try
            {
                m_providerCollection[providerId].GoalRec = goalRec;
            }
            catch
            {
                Console.WriteLine("error in AddGoal");
            };
        }

        /// <summary>
        /// Run this after the goals have been assigned. The practice total is always the dentist
        /// total plus the hygienist total: for example, dentist goals of 5000 and hygienist goals
        /// of 2000 give 7000.
        /// </summary>
        public void CalculateGoals()
        {
            foreach (ProviderData provData in m_providerCollection)
            {
                if (provData.ProviderIsDentist)
                {
                    totalDentistGoalsAmount += provData.GoalRecAmount;
                }
                else
                {
                    totalHygienistGoalsAmount += provData.GoalRecAmount;
                }
                totalPracticeGoalsAmount += provData.GoalRecAmount;
            }
        }
    }

}
