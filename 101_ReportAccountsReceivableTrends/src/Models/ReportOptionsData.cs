/*
 * Snapshot of the chosen filter options, filled from a theme through a shallow clone, that turns
 * the ending month and year into a date range.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;

namespace Report.AccountsReceivableTrends.Models
{
    public class ReportOptionsData
    {
        public ReportOptionsData()
        {
        }

        public ReportOptionsData(IThemeEngineTheme theme)
        {
            CloneHelper.ShallowClone(theme, this);
        }

        public string[] Providers { get; set; }

        public int MonthsIncluded { get; set; }

        public int EndingMonth { get; set; }

        public int EndingYear { get; set; }

        public bool AreProviderBalancesIncluded { get; set; }

        public bool AreChartsIncluded { get; set; }

        public (DateTime startDate, DateTime endDate) GetReportDateRange()
        {
            // The end is the last day of the ending month, and the DateTime constructor throws if
            // the month is outside 1 to 12; the start passes MonthsIncluded - 1 to PrevMonthEnd,
            // e.g. 2 for three months.
            var ending = new DateTime(EndingYear, EndingMonth, DateTime.DaysInMonth(EndingYear, EndingMonth));
            var starting = ending.PrevMonthEnd(MonthsIncluded - 1);
            return (starting, ending);
        }
    }
}
