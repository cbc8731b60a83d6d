namespace Report.DailyProviderTransactions.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Report.Common.Models;

    /// <summary>
    /// Daily provider transactions report options data.
    /// </summary>
    [Serializable]
    public class ReportOptionsData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportOptionsData"/> class.
        /// </summary>
        /// <param name="reportTheme">
        /// The report Theme.
        /// </param>
        public ReportOptionsData(DailyProviderTransactionsReportTheme reportTheme) : this()
        {
            // TransactionsDate is nullable on the theme but not here; a null date would otherwise
            // fail at .Value further down.
            if (!reportTheme.TransactionsDate.HasValue)
            {
                throw new InvalidOperationException("Theme.TransactionsDate cannot be null");
            }
            IsPatientOverviewIncluded = reportTheme.IncludePatientOverview;
            IsProviderTotalsIncluded = reportTheme.IncludeProviderTotals;
            // The theme stores the negative flag and this class stores the positive one, so the
            // value is flipped: ExcludePatientPhone = true gives IsPatientPhoneIncluded = false.
            IsPatientPhoneIncluded = !reportTheme.ExcludePatientPhone;
            // Only Id is filled in on each BillingType and Provider; the transaction filter reads
            // nothing but Id.
            SelectedBillingTypes = reportTheme.BillingTypes.Select(id => new BillingType { Id = id }).ToList();
            SelectedProviders = reportTheme.Providers.Select(id => new Provider { Id = id }).ToList();
            UseProcedureDate = reportTheme.UseProcedureDate;
            // Safe to read .Value here because the guard above has already rejected a null date.
            TransactionsDate = reportTheme.TransactionsDate.Value;
            HideInactive = reportTheme.HideInactive;
            IsDaysAgoTransactions = reportTheme.IsDaysAgoTransactions;
            DaysAgoTransactions = reportTheme.DaysAgoTransactions;
            IsManual = reportTheme.IsManual;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportOptionsData"/> class.
        /// </summary>
        public ReportOptionsData()
        {
        }

        /// <summary>
        /// Gets or sets the theme.
        /// </summary>
        public string Theme { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether provider totals should be included.
        /// </summary>
        public bool IsProviderTotalsIncluded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether patient overview should be included.
        /// </summary>
        public bool IsPatientOverviewIncluded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether patient's phone should be included in the report.
        /// </summary>
        public bool IsPatientPhoneIncluded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use procedure date instead of entry date for the report.
        /// </summary>
        public bool UseProcedureDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the transactions is showing a dynamic days ago instead of the specific date.
        /// </summary>
        public bool IsDaysAgoTransactions { get; set; }

        /// <summary>
        /// Gets or sets the days ago used in transactions for the report.
        /// </summary>
        public int DaysAgoTransactions { get; set; }

        /// <summary>
        /// Gets or sets the transactions date in the report.
        /// </summary>
        public DateTime TransactionsDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether inactive providers should be excluded.
        /// </summary>
        public bool HideInactive { get; set; }

        /// <summary>
        /// Gets or sets the selected providers.
        /// </summary>
        public List<Provider> SelectedProviders { get; set; }

        /// <summary>
        /// Gets or sets the selected billing types.
        /// </summary>
        public List<BillingType> SelectedBillingTypes { get; set; }

        /// <summary>
        /// Gets or sets the selected providers IDs.
        /// </summary>
        public string Providers { get; set; }

        /// <summary>
        /// Gets or sets the selected billing type IDs.
        /// </summary>
        public string BillingTypes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating which report to display.
        /// </summary>
        public EReportType Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use manual date instead of TodayDate for the report.
        /// </summary>
        public bool IsManual { get; set; }
    }
}
