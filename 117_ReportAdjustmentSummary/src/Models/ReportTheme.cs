using System;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Newtonsoft.Json;
using Report.Common.Models;
using Report.Common.Services;
using System.Runtime.Serialization;

namespace Report.AdjustmentSummary.Models
{
    /// <summary>
    /// Saved filter theme. Range dates and CanSelectYTDTotals are excluded from JSON and data
    /// contracts, so they are recalculated instead of persisted.
    /// </summary>
    public class ReportTheme : ReportThemeBase
    {
        /// <summary>
        /// Defaults are previous-month values. If today is 15 March, the range runs from the start
        /// of February to the end of February.
        /// </summary>
        const FilterDateRange DefaultDateRange = FilterDateRange.PreviousMonth;
        /// <summary>
        /// Held as delegates so each call reads DateTime.Today at that moment rather than when the
        /// theme was built.
        /// </summary>
        readonly Func<DateTime> DefaultRangeStartDate = () => DateTimeExtensions.PrevMonthStart(DateTime.Today);
        readonly Func<DateTime> DefaultRangeEndDate = () => DateTimeExtensions.PrevMonthEnd(DateTime.Today);

        public ReportTheme()
        {
            RangeStartDate = DefaultRangeStartDate();
            RangeEndDate = DefaultRangeEndDate();
            DateRange = DefaultDateRange;

            AreYTDTotalsIncluded = true;
            AreProviderTotalsIncluded = true;
            AreChartsIncluded = true;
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
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime RangeStartDate { get; set; }

        /// <summary>
        /// End of range
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime RangeEndDate { get; set; }

        public FilterDateRange DateRange { get; set; }

        /// <summary>
        /// Use a manually entered date range
        /// </summary>
        public bool UseManualRange { get; set; }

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
        [JsonIgnore]
        [IgnoreDataMember]
        public bool CanSelectYTDTotals { get; set; }

        /// <summary>
        /// Flag indicating Date type
        /// </summary>
        public bool UseProcedureDate { get; set; }

        /// <inheritdoc />
        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        public override void OnSave()
        {
            base.OnSave();

            // A manual range keeps its dates and resets the preset. Otherwise the dates are reset
            // to the default last month.
            if(UseManualRange)
            {
                DateRange = DefaultDateRange;
            }
            else
            {
                RangeStartDate = DefaultRangeStartDate();
                RangeEndDate = DefaultRangeEndDate();
            }
        }

        public override void OnLoad()
        {
            // Only a theme with no BasedOn gets default dates on load. Otherwise the dates keep
            // whatever value they already have.
            if (BasedOn == null)
            {
                RangeStartDate = DefaultRangeStartDate();
                RangeEndDate = DefaultRangeEndDate();
            }
        }
    }
}
