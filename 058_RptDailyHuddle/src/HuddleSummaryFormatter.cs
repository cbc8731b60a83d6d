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

            if (m_databaseData.m_filterOptions.Production)
            {
                AddRow("Production", "Practice Goal", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    Utilities.GetMoneyString(all.totalPracticeGoalsAmount, true));
            }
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
