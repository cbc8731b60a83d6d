using System;

namespace Report.ProcedureSummary.Models
{
    /// <summary>
    /// Represents the report options data.
    /// </summary>
    /// <seealso cref="System.Object" />
    [Serializable]
    public class ReportOptionsData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportOptionsData"/> class.
        /// </summary>
        public ReportOptionsData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportOptionsData"/> class.
        /// </summary>
        /// <param name="reportTheme">The report theme.</param>
        public ReportOptionsData(ReportTheme reportTheme)
        {
            // BillingTypes is copied into a new array, so later edits to the theme's list do not
            // change these options; the other arrays are assigned as they are and stay shared with
            // the theme.
            BillingTypes = reportTheme.BillingTypes.ToArray();
            // If Categories, Providers or BillingTypes is null here, the filter builders in
            // Repositories.cs throw when they enumerate it, so each must be set, even if empty.
            Categories = reportTheme.Categories;
            HideInactive = reportTheme.HideInactive;
            Providers = reportTheme.Providers;
            // The theme never serializes the range dates, so these values come from its load and
            // save hooks or from the UI, never from stored settings.
            RangeStartDate = reportTheme.RangeStartDate;
            RangeEndDate = reportTheme.RangeEndDate;
            AreProcedureCodeTotalIncluded = reportTheme.AreProcedureCodeTotalIncluded;
            AreChartsIncluded = reportTheme.AreChartsIncluded;
            AreProviderTotalsIncluded = reportTheme.AreProviderTotalsIncluded;
            AreYtdTotalsIncluded = reportTheme.AreYtdTotalsIncluded;
            UseProcedureDate = reportTheme.UseProcedureDate;
            // The YTD bounds are passed to the query as they are; when they are null, a null date
            // parameter reaches the YTD filter.
            RangeStartYTDDate = reportTheme.RangeStartYTDDate;
            RangeEndYTDDate = reportTheme.RangeEndYTDDate;
        }

        /// <summary>
        /// Gets the billing types.
        /// </summary>
        /// <value>
        /// The billing types.
        /// </value>
        public byte[] BillingTypes { get; set; }
                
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
        /// Gets the range start date.
        /// </summary>
        public DateTime? RangeStartDate { get; set; }
        
        /// <summary>
        /// Gets the range end date.
        /// </summary>
        public DateTime? RangeEndDate { get; set; }

        /// <summary>
        /// Gets the range start YTD date.
        /// </summary>
        public DateTime? RangeStartYTDDate { get; set; }

        /// <summary>
        /// Gets the range end YTD date.
        /// </summary>
        public DateTime? RangeEndYTDDate { get; set; }

        /// <summary>
        /// Gets a value indicating whether procedure code total is included.
        /// </summary>
        public bool AreProcedureCodeTotalIncluded { get; set; }

        /// <summary>
        /// Gets a value indicating whether charts should be generated.
        /// </summary>
        public bool AreChartsIncluded { get; set; }

        /// <summary>
        /// Gets a value indicating whether provider subtotals should be included.
        /// </summary>
        public bool AreProviderTotalsIncluded { get; set; }

        /// <summary>
        /// Gets a value indicating whether YTD totals should be included.
        /// </summary>
        public bool AreYtdTotalsIncluded { get; set; }

        /// <summary>
        /// Gets a value indicating whether to use procedure date or created date.
        /// </summary>
        public bool UseProcedureDate { get; set; }
    }
}
