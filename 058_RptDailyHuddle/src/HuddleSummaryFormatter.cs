using System;
using System.Data;
using Rallato.ReportBase;

namespace RptDailyHuddle
{
    /// <summary>
    /// Fills the HuddleSummaryDataSet of the Daily Huddle Summary subreport: the practice's
    /// figures, summed over the selected providers, as the provider detail shows them one by one.
    /// </summary>
    public class HuddleSummaryFormatter
    {
        public HuddleSummaryDataSet m_HuddleSummaryDataSet { get; private set; }

        private readonly DatabaseData m_databaseData;
        private readonly DataTable m_rows;

        public HuddleSummaryFormatter(DatabaseData dbData)
        {
            m_databaseData = dbData;
            m_HuddleSummaryDataSet = new HuddleSummaryDataSet();
            m_rows = m_HuddleSummaryDataSet.Tables["RowInformation"];

            DataRow main = m_HuddleSummaryDataSet.Tables["MainData"].NewRow();
            main["ReportDate"] = dbData.m_huddleDate.ToShortDateString();
            m_HuddleSummaryDataSet.Tables["MainData"].Rows.Add(main);

            if (dbData.m_filterOptions.DailyHuddleSummary)
                FillSummary();
        }

        private void FillSummary()
        {
            AllProviders all = m_databaseData.m_allProviders;
            decimal prevSeen = 0, todaySeen = 0, mtdSeen = 0, schedSeen = 0, totalSeen = 0;
            foreach (ProviderData provider in all.m_providerCollection)
            {
                prevSeen += provider.prevDayProviderPatientsSeen;
                todaySeen += provider.todayProviderPatientsSeen;
                mtdSeen += provider.MTD_providerPatientsSeen;
                schedSeen += provider.scheduledProviderPatientsSeen;
                totalSeen += provider.TotalProviderPatientsSeen;
            }

            ProductionData production = all.ProductionData;
            if (m_databaseData.m_filterOptions.Production)
            {
                AddRow("Production", "Total Provider Production", Utilities.GetMoneyString(production.m_prevDayTotalProviderProduction, true),
                    Utilities.GetMoneyString(production.m_todayTotalProviderProduction, true),
                    Utilities.GetMoneyString(production.m_MTD_TotalProviderProduction, true),
                    Utilities.GetMoneyString(production.m_scheduledTotalProviderProduction, true),
                    Utilities.GetMoneyString(Sum(p => p.TotalProviderProduction), true), string.Empty);
                AddRow("Production", "Practice Goal", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    Utilities.GetMoneyString(all.totalPracticeGoalsAmount, true));
            }

            if (m_databaseData.m_filterOptions.Collections)
            {
                CollectionsData collections = all.m_collectionsData;
                AddRow("Collections", "Total Collections", Utilities.GetMoneyString(collections.prevDayTotalCollections, true), string.Empty,
                    Utilities.GetMoneyString(collections.MTD_totalCollections, true), string.Empty, string.Empty, string.Empty);
                AddRow("Collections", "% of Production", collections.prevDayTotalCollections_percent + "%", string.Empty,
                    collections.MTD_totalCollections_percent + "%", string.Empty, string.Empty, string.Empty);
            }

            if (m_databaseData.m_filterOptions.CaseAcceptance)
            {
                AddRow("Case Acceptance", "Amount of Tx Diagnosed", Utilities.GetMoneyString(production.m_prevDayTotalAmountOfTxDiagnosed, true), string.Empty,
                    Utilities.GetMoneyString(production.m_MTD_totalAmountOfTxDiagnosed, true), string.Empty, string.Empty, string.Empty);
                AddRow("Case Acceptance", "Amount of Tx Accepted", Utilities.GetMoneyString(production.m_prevDayTotalAmountOfTxAccepted, true), string.Empty,
                    Utilities.GetMoneyString(production.m_MTD_totalAmountOfTxAccepted, true), string.Empty, string.Empty, string.Empty);
            }

            if (m_databaseData.m_filterOptions.NewPatients)
            {
                AddCountRow("New Patients", "# of New Patients Seen/Scheduled", p => p.prevDayProviderNewPatients, p => p.todayProviderNewPatients,
                    p => p.MTD_providerNewPatients, p => p.scheduledProviderNewPatients, p => p.TotalProviderNewPatients);
                AddCountRow("New Patients", "# of New Patients Referred BY Patient", p => p.prevDayProviderNewPatientsReferredBYPatient,
                    p => p.todayProviderNewPatientsReferredBYPatient, p => p.MTD_providerNewPatientsReferredBYPatient,
                    p => p.scheduledProviderNewPatientsReferredBYPatient, p => p.TotalProviderNewPatientsReferredBYPatient);
                AddCountRow("New Patients", "# of New Patients Referred BY Doctor/Person", p => p.prevDayProviderNewPatientsReferredBYDrPerson,
                    p => p.todayProviderNewPatientsReferredBYDrPerson, p => p.MTD_providerNewPatientsReferredBYDrPerson,
                    p => p.scheduledProviderNewPatientsReferredBYDrPerson, p => p.TotalProviderNewPatientsReferredBYDrPerson);
                AddCountRow("New Patients", "# of New Patients Referred BY Marketing", p => p.prevDayProviderNewPatientsReferredBYMarketing,
                    p => p.todayProviderNewPatientsReferredBYMarketing, p => p.MTD_providerNewPatientsReferredBYMarketing,
                    p => p.scheduledProviderNewPatientsReferredBYMarketing, p => p.TotalProviderNewPatientsReferredBYMarketing);
                AddCountRow("New Patients", "# of New Patients Referred BY all", p => p.prevDayProviderNewPatientsReferredBYAll,
                    p => p.todayProviderNewPatientsReferredBYAll, p => p.MTD_providerNewPatientsReferredBYAll,
                    p => p.scheduledProviderNewPatientsReferredBYAll, p => p.TotalProviderNewPatientsReferredBYAll);
            }

            if (m_databaseData.m_filterOptions.Scheduling)
            {
                AddRow("Scheduling", "# of Patients Seen/Scheduled", prevSeen.ToString(), todaySeen.ToString(),
                    mtdSeen.ToString(), schedSeen.ToString(), totalSeen.ToString(), string.Empty);
                AddRow("Scheduling", "# of Broken Appts not re-scheduled", all.prevDayBrokenAppointments.ToString(),
                    all.todayBrokenAppointments.ToString(), all.MTD_BrokenAppointments.ToString(),
                    all.scheduledBrokenAppointments.ToString(), all.totalBrokenAppointments.ToString(), string.Empty);
                AddRow("Scheduling", "Dentist Unfilled Hours", Utilities.GetMoneyString(all.prevDayDentistUnfilledHours),
                    Utilities.GetMoneyString(all.todayDentistUnfilledHours), Utilities.GetMoneyString(all.MTD_DentistUnfilledHours),
                    Utilities.GetMoneyString(all.scheduledDentistUnfilledHours), Utilities.GetMoneyString(all.totalDentistUnfilledHours), string.Empty);
                AddRow("Scheduling", "Hygienist Unfilled Hours", Utilities.GetMoneyString(all.prevDayHygienistUnfilledHours),
                    Utilities.GetMoneyString(all.todayHygienistUnfilledHours), Utilities.GetMoneyString(all.MTD_HygienistUnfilledHours),
                    Utilities.GetMoneyString(all.scheduledHygienistUnfilledHours), Utilities.GetMoneyString(all.totalHygienistUnfilledHours), string.Empty);
            }
        }

        private decimal Sum(Func<ProviderData, decimal> figure)
        {
            decimal sum = 0;
            foreach (ProviderData provider in m_databaseData.m_allProviders.m_providerCollection)
                sum += figure(provider);
            return sum;
        }

        private void AddCountRow(string section, string rowName, Func<ProviderData, decimal> priorDay, Func<ProviderData, decimal> today,
            Func<ProviderData, decimal> mtd, Func<ProviderData, decimal> scheduled, Func<ProviderData, decimal> total)
        {
            AddRow(section, rowName, Sum(priorDay).ToString(), Sum(today).ToString(), Sum(mtd).ToString(),
                Sum(scheduled).ToString(), Sum(total).ToString(), string.Empty);
        }

        private void AddRow(string section, string rowName, string priorDay, string today, string mtd,
            string scheduled, string total, string goal)
        {
            DataRow row = m_rows.NewRow();
            row["SectionName"] = section;
            row["RowName"] = rowName;
            row["PriorDay"] = priorDay;
            row["Today"] = today;
            row["MTD"] = mtd;
            row["Scheduled"] = scheduled;
            row["Total"] = total;
            row["Goal"] = goal;
            m_rows.Rows.Add(row);
        }
    }
}
