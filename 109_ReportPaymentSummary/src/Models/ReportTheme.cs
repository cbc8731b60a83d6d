using System;
using System.Windows;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Models;
using Report.Common.Services;
using Rallato.Common.Helpers;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Report.PaymentSummary.Models
{
    /// <summary>
    /// Represents a report theme.
    /// </summary>
    public class ReportTheme : ReportThemeBase
    {
        /// <summary>
        /// The default date range to use for generating the report.
        /// </summary>
        const FilterDateRange DefaultDateRange = FilterDateRange.PreviousMonth;

        /// <summary>
        /// A func used to expose the default start date for the report date range
        /// </summary>
        readonly Func<DateTime> DefaultRangeStartDate = () => DateTime.Today.PrevMonthStart();

        /// <summary>
        /// A func used to expose the default end date for the report date range
        /// </summary>
        readonly Func<DateTime> DefaultRangeEndDate = () => DateTime.Today.PrevMonthEnd();

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTheme"/> class.
        /// </summary>
        public ReportTheme()
        {
            // Dates come from the funcs at construction time, so each new theme gets the previous
            // month relative to today rather than a fixed date.
            RangeStartDate = DefaultRangeStartDate();
            RangeEndDate = DefaultRangeEndDate();
            // Kept equal to the preset the default dates are computed from, so the stored range
            // and the dates agree.
            DateRange = DefaultDateRange;
            AreYTDTotalsIncluded = true;
            AreProviderTotalsIncluded = true;
            AreChartsIncluded = true;
        }

        /// <summary>
        /// Gets or sets the billing types.
        /// </summary>
        /// <value>
        /// The billing types.
        /// </value>
        public byte[] BillingTypes { get; set; }

        /// <summary>
        /// Gets or sets the categories.
        /// </summary>
        /// <value>
        /// The categories.
        /// </value>
        public byte[] Categories { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide inactive].
        /// </summary>
        /// <value>
        /// <c>true</c> if [hide inactive]; otherwise, <c>false</c>.
        /// </value>
        public bool HideInactive { get; set; }

        /// <summary>
        /// Gets or sets the providers.
        /// </summary>
        /// <value>
        /// The providers.
        /// </value>
        public string[] Providers { get; set; }

        /// <summary>
        /// Gets or sets the start date of the range.
        /// </summary>
        /// <value>
        /// The start date of the range.
        /// </value>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime RangeStartDate { set; get; }

        /// <summary>
        /// Gets or sets the end date of the range.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime RangeEndDate { set; get; }

        /// <summary>
        /// Gets or sets the date range.
        /// </summary>
        public FilterDateRange DateRange { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether the manual range is used.
        /// </summary>
        /// <value>
        /// <c>true</c> if the manual range is used; otherwise, <c>false</c>.
        /// </value>
        public bool UseManualRange { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the procedure date.
        /// </summary>
        /// <value>
        /// <c>true</c> if the procedure date should be used; otherwise, <c>false</c>.
        /// </value>
        public bool UseProcedureDate { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether the YTD totals are included.
        /// </summary>
        /// <value>
        /// <c>true</c> if the YTD totals are included; otherwise, <c>false</c>.
        /// </value>
        public bool AreYTDTotalsIncluded { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether the provider totals are included.
        /// </summary>
        /// <value>
        /// <c>true</c> if the provider totals are included; otherwise, <c>false</c>.
        /// </value>
        public bool AreProviderTotalsIncluded { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether charts are included.
        /// </summary>
        /// <value>
        /// <c>true</c> if charts are included; otherwise, <c>false</c>.
        /// </value>
        public bool AreChartsIncluded { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether the YTD totals can be selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if the YTD totals can be selected; otherwise, <c>false</c>.
        /// </value>
        [JsonIgnore]
        [IgnoreDataMember]
        public bool CanSelectYTDTotals { get; set; }

        /// <summary>
        /// Gets the default theme.
        /// </summary>
        /// <returns>The default theme.</returns>
        public override IThemeEngineTheme GetDefaultTheme()
        {
            // Returns a fresh instance so callers can change the default without affecting other
            // users of it.
            return new ReportTheme();
        }

        /// <summary>
        /// Called when the report is saved.
        /// </summary>
        public override void OnSave()
        {
            // The base save runs first, before the range fields are adjusted.
            base.OnSave();

            // With a manual range the chosen dates are kept and the preset is reset to PrevMonth.
            // The dates themselves are marked JsonIgnore/IgnoreDataMember and are not serialized.
            if (UseManualRange)
            {
                DateRange = FilterDateRange.PreviousMonth;
                return;
            }

            // Without a manual range the dates are reset to the previous month from today,
            // matching what OnLoad and the constructor produce.
            RangeStartDate = DefaultRangeStartDate();
            RangeEndDate = DefaultRangeEndDate();
        }

        /// <summary>
        /// Called when the report is loaded.
        /// </summary>
        public override void OnLoad()
        {
            // Only a theme with no BasedOn gets fresh default dates on load; a theme with a
            // BasedOn keeps the dates it already holds.
            if (BasedOn == null)
            {
                RangeStartDate = DefaultRangeStartDate();
                RangeEndDate = DefaultRangeEndDate();
            }
        }
    }
}
