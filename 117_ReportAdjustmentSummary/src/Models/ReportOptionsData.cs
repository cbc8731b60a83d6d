using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Helpers;
using System;

namespace Report.AdjustmentSummary.Models
{
    /// <summary>
    /// Report options taken from the theme at run time. Serialized into the report as Options.
    /// </summary>
    public class ReportOptionsData
    {
        public ReportOptionsData() { }
        public ReportOptionsData(IThemeEngineTheme theme)
        {
            // Properties are copied from the theme by shallow clone, so arrays such as Providers
            // may be shared with the theme rather than copied.
            CloneHelper.ShallowClone(theme, this);

            // Turns off YTD totals when they cannot be selected, even if a saved theme has them
            // switched on.
            if (!CanSelectYTDTotals) { AreYTDTotalsIncluded = false; }
        }

        /// <summary>
        /// List of Available billing types to filter
        /// </summary>
        public byte[] BillingTypes { get; set; }

        /// <summary>
        /// List of Available Categories to filter
        /// </summary>
        public byte[] Categories { get; set; }

        public bool HideInactive { get; set; }

        /// <summary>
        /// List of Available Providers to filter
        /// </summary>
        public string[] Providers { get; set; }

        /// <summary>
        /// Start of range
        /// </summary>
        public DateTime RangeStartDate { get; set; }

        /// <summary>
        /// End of range
        /// </summary>
        public DateTime RangeEndDate { get; set; }

        /// <summary>
        /// Include YTD Totals
        /// </summary>
        public bool AreYTDTotalsIncluded { get; set; }

        /// <summary>
        /// Include Provider Totals
        /// </summary>
        public bool AreProviderTotalsIncluded { get; set; }

        /// <summary>
        /// Include Charts
        /// </summary>
        public bool AreChartsIncluded { get; set; }

        /// <summary>
        /// Flag indicating the YTD Totals Selection
        /// is available based on the current date
        /// </summary>
        public bool CanSelectYTDTotals { get; set; }

        /// <summary>
        /// Flag indicating Date type
        /// </summary>
        public bool UseProcedureDate { get; set; }
    }
}
