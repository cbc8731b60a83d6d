/*
 * A snapshot of the theme's section and chart switches, month count and filters, stamped with
 * today's date when it is built from a theme.
 */
using System;

namespace Report.ContinuingCareStatistics.Models
{
    [Serializable]
    public class ReportOptionsData
    {
        /// <summary>
        /// Leaves every flag false, the count at 0, the arrays null and Date at its default.
        /// </summary>
        public ReportOptionsData()
        {
        }

        public ReportOptionsData(ReportTheme reportTheme)
        {
            AreGeneralStatisticsIncluded = reportTheme.AreGeneralStatisticsIncluded;
            AreGeneralStatisticsChartsIncluded = reportTheme.AreGeneralStatisticsChartsIncluded;
            AreCCDueByMonthIncluded = reportTheme.AreCCDueByMonthIncluded;
            AreCCDueByMonthChartsIncluded = reportTheme.AreCCDueByMonthChartsIncluded;
            CCDueByMonthNumber = reportTheme.CCDueByMonthNumber;
            IsCCComparisonIncluded = reportTheme.IsCCComparisonIncluded;
            AreCCComparisonChartsIncluded = reportTheme.AreCCComparisonChartsIncluded;
            HideInactive = reportTheme.HideInactive;
            // Arrays are reference types, so the options and the theme share the same Providers
            // and CCTypes arrays.
            Providers = reportTheme.Providers;
            CCTypes = reportTheme.CCTypes;
            // DateTime.Today is the local date with the time part set to midnight.
            Date = DateTime.Today;
        }

        public bool AreGeneralStatisticsChartsIncluded { get; set; }
        public bool AreGeneralStatisticsIncluded { get; set; }
        public bool AreCCDueByMonthIncluded { get; set; }
        public bool AreCCDueByMonthChartsIncluded { get; set; }
        public DateTime Date { get; set; }
        public bool IsCCComparisonIncluded { get; set; }
        public bool AreCCComparisonChartsIncluded { get; set; }
        public int CCDueByMonthNumber { get; set; }
        public bool HideInactive { get; set; }
        public string[] Providers { get; set; }
        public short[] CCTypes { get; set; }
    }
}
