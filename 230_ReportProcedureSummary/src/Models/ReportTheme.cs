using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Models;
using Report.Common.Services;
using Newtonsoft.Json;

namespace Report.ProcedureSummary.Models
{
    /// <summary>
    /// Represents the report theme.
    /// </summary>
    /// <seealso cref="Report.Common.Services.ReportThemeBase" />
    /// <seealso cref="Report.Common.Services.IBillingTypesAwareTheme" />
    /// <seealso cref="Rallato.Common.Interfaces.Settings.IThemeEngineTheme" />
    /// <seealso cref="Report.Common.Services.ISelectPaymentsDateAwareTheme" />
    public class ReportTheme : ReportThemeBase, IBillingTypesAwareTheme, ISelectPaymentsDateAwareTheme
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTheme"/> class.
        /// </summary>
        public ReportTheme()
        {
            // All optional sections are on by default, so a new or reset theme produces the full
            // report.
            AreProcedureCodeTotalIncluded = true;
            AreChartsIncluded = true;
            AreProviderTotalsIncluded = true;
            AreYtdTotalsIncluded = true;

            // DateRange and the two range dates start out consistent: last month, taken from the
            // current date when the theme is built.
            DateRange = FilterDateRange.PreviousMonth;
            RangeStartDate = DateTimeExtensions.PrevMonthStart(DateTime.Today);
            RangeEndDate = DateTimeExtensions.PrevMonthEnd(DateTime.Today);

            BillingTypes = new List<byte>();
        }

        /// <summary>
        /// Gets the billing types.
        /// </summary>
        /// <value>
        /// The billing types.
        /// </value>
        public List<byte> BillingTypes { get; set; }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        public byte[] Categories { get; set; }

        /// <summary>
        /// Gets a value indicating whether to hide inactive procedures.
        /// </summary>
        public bool HideInactive { get; set; }

        /// <summary>
        /// Gets the providers.
        /// </summary>
        public string[] Providers { get; set; }

        /// <summary>
        /// Gets a value indicating whether to enable the range start, range end, and date range controls.
        /// </summary>
        public bool UseManualRange { get; set; }

        /// <summary>
        /// This is saved with the theme, unlike the range dates below, which are recomputed each
        /// time.
        /// </summary>
        public FilterDateRange DateRange { get; set; }

        /// <summary>
        /// The range dates are excluded from JSON and data-contract serialization, so a loaded
        /// theme only has dates once OnLoad or the UI sets them.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeStartDate { get; set; }        
        
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeEndDate { get; set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeStartYTDDate { get; set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeEndYTDDate { get; set; }

        /// <summary>
        /// These flags have no JsonIgnore, so they are saved and restored with the theme.
        /// </summary>
        public bool AreProcedureCodeTotalIncluded { get; set; }

        public bool AreChartsIncluded { get; set; }

        public bool AreProviderTotalsIncluded { get; set; }

        public bool AreYtdTotalsIncluded { get; set; }

        public bool UseProcedureDate { get; set; }

        /// <summary>
        /// Called when the theme is saved.
        /// </summary>
        public override void OnSave()
        {
            // With a manual range the stored preset is reset to PreviousMonth and the typed dates stay
            // in memory; they are not persisted.
            if (UseManualRange)
            {
                DateRange = FilterDateRange.PreviousMonth;
            }
            else
            {
                // Without a manual range the dates are moved to last month as of today, e.g.
                // saving on 15 March gives 1 Feb to the end of Feb.
                RangeStartDate = DateTimeExtensions.PrevMonthStart(DateTime.Today);
                RangeEndDate = DateTimeExtensions.PrevMonthEnd(DateTime.Today);
            }
        }

        /// <summary>
        /// Gets the default theme.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="ReportTheme"/> class.
        /// </returns>
        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        /// <summary>
        /// Called when the theme is loaded.
        /// </summary>
        public override void OnLoad()
        {
            // Only a theme with no BasedOn parent gets last-month dates here; a derived theme
            // keeps whatever dates it already holds.
            if (BasedOn == null)
            {
                RangeStartDate = DateTimeExtensions.PrevMonthStart(DateTime.Today);
                RangeEndDate = DateTimeExtensions.PrevMonthEnd(DateTime.Today);
            }            
        }                
    }
}
