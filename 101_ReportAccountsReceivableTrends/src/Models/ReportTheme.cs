/*
 * Saved filter settings for this report, whose defaults point at the month before today.
 * GetDefaultTheme returns a freshly built instance, so the defaults follow the date on which it is
 * called.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;

namespace Report.AccountsReceivableTrends.Models
{
    public class ReportTheme : ReportThemeBase
    {
        private const int _monthsIncludedDefault = 3;
        private readonly int _endingMonthDefault;
        private readonly int _endingYearDefault;

        public ReportTheme()
        {
            // Month and year both come from today minus one month, so in January the default is
            // December of the previous year.
            var previouseMonthDate = DateTime.Today;
            previouseMonthDate = previouseMonthDate.AddMonths(-1);
            _endingMonthDefault = previouseMonthDate.Month;

            previouseMonthDate = DateTime.Today;
            previouseMonthDate = previouseMonthDate.AddMonths(-1);
            _endingYearDefault = previouseMonthDate.Year;

            // Three months, with both includes switched on; Providers and HideInactive keep their
            // type defaults.
            MonthsIncluded = _monthsIncludedDefault;
            EndingMonth = _endingMonthDefault;
            EndingYear = _endingYearDefault;
            AreProviderBalancesIncluded = true;
            AreChartsIncluded = true;
        }

        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        public string[] Providers { get; set; }

        public bool HideInactive { get; set; }

        public int MonthsIncluded { get; set; }

        public int EndingMonth { get; set; }

        public int EndingYear { get; set; }

        public bool AreProviderBalancesIncluded { get; set; }

        public bool AreChartsIncluded { get; set; }
    }
}
