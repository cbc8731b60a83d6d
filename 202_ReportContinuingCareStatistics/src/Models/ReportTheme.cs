/*
 * The report's saved settings. By default every section and every chart is turned on, inactive
 * items are hidden and the month count is 3.
 */
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;

namespace Report.ContinuingCareStatistics.Models
{
    public class ReportTheme : ReportThemeBase
    {
        private const int CCDueByMonthNumberDefault = 3;

        public ReportTheme()
        {
            HideInactive = true;
            AreGeneralStatisticsIncluded = true;
            AreGeneralStatisticsChartsIncluded = true;
            AreCCDueByMonthIncluded = true;
            CCDueByMonthNumber = CCDueByMonthNumberDefault;
            AreCCDueByMonthChartsIncluded = true;
            IsCCComparisonIncluded = true;
            AreCCComparisonChartsIncluded = true;
        }

        /// <summary>
        /// Providers and CCTypes have no default and stay null until they are set.
        /// </summary>
        public bool HideInactive { get; set; }

        public string[] Providers { get; set; }

        public short[] CCTypes { get; set; }

        public bool AreGeneralStatisticsIncluded { get; set; }

        public bool AreGeneralStatisticsChartsIncluded { get; set; }

        public bool AreCCDueByMonthIncluded { get; set; }

        public bool AreCCDueByMonthChartsIncluded { get; set; }

        public bool IsCCComparisonIncluded { get; set; }

        public bool AreCCComparisonChartsIncluded { get; set; }

        public int CCDueByMonthNumber { get; set; }

        /// <summary>
        /// Returns a new instance, so the defaults come from the constructor.
        /// </summary>
        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        /// <summary>
        /// The base save runs first. Then, if the due-by-month section is turned off, its month
        /// count goes back to 3, so a hidden section does not keep a changed value.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            if(AreCCDueByMonthIncluded == false)
            {
                CCDueByMonthNumber = CCDueByMonthNumberDefault;
            }
        }
    }
}
