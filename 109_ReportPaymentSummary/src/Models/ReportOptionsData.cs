using System;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;

namespace Report.PaymentSummary.Models
{
    /// <summary>
    /// Represents the report options for the Payment Summary report.
    /// </summary>
    public class ReportOptionsData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportOptionsData"/> class.
        /// </summary>
        public ReportOptionsData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportOptionsData"/> class with the specified theme.
        /// </summary>
        /// <param name="theme">The theme to use for the report.</param>
        public ReportOptionsData(IThemeEngineTheme theme)
        {
            // Copies the theme's matching properties onto this instance, so the theme must already
            // hold the values the report should run with, including the date range.
            CloneHelper.ShallowClone(theme, this);

            // Runs after the clone, because the clone may have copied a true AreYTDTotalsIncluded
            // from a theme where YTD selection is not allowed; the flag is forced off so YTD
            // totals are never included when they cannot be selected.
            if (!CanSelectYTDTotals)
                AreYTDTotalsIncluded = false;
        }

        /// <summary>
        /// Gets or sets the billing types that can be selected.
        /// </summary>
        public byte[] BillingTypes { set; get; }

        /// <summary>
        /// Gets or sets the categories that can be selected.
        /// </summary>
        public byte[] Categories { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide inactive records.
        /// </summary>
        public bool HideInactive { set; get; }

        /// <summary>
        /// Gets or sets the providers that can be selected.
        /// </summary>
        public string[] Providers { set; get; }

        /// <summary>
        /// Gets or sets the start date of the date range.
        /// </summary>
        public DateTime RangeStartDate { set; get; }

        /// <summary>
        /// Gets or sets the end date of the date range.
        /// </summary>
        public DateTime RangeEndDate { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the procedure date for filtering.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the procedure date should be used for filtering; otherwise, <c>false</c>.
        /// </value>
        public bool UseProcedureDate { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to include YTD totals.
        /// </summary>
        public bool AreYTDTotalsIncluded { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to include provider totals.
        /// </summary>
        public bool AreProviderTotalsIncluded { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to include charts.
        /// </summary>
        public bool AreChartsIncluded { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to select YTD totals.
        /// </summary>
        /// <value>
        ///   <c>true</c> if YTD totals selection is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool CanSelectYTDTotals { set; get;}
    }
}
