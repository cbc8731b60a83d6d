namespace Report.DailyProviderTransactions.Models
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Rallato.Common.Interfaces.Settings;

    using Newtonsoft.Json;

    using Report.Common.Services;

    /// <summary>
    /// Contains setting for daily provider transactions report.
    /// </summary>
    public class DailyProviderTransactionsReportTheme : ReportThemeBase, IProvidersAwareTheme, IBillingTypesAwareTheme
    {
        #region Fields

        /// <summary>
        /// Default value of DaysAgoTransactions property.
        /// </summary>
        private const int DaysAgoTransactionsDefault = 1;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DailyProviderTransactionsReportTheme"/> class.
        /// </summary>
        public DailyProviderTransactionsReportTheme()
        {
            // set defaults for scalar, list, and nullable values
            Providers = new List<string>();
            // BillingTypes starts empty, which turns into an empty IN list once copied into the
            // report options, so a theme that is never edited selects no billing types.
            BillingTypes = new List<byte>();
            IncludeProviderTotals = true;
            IncludePatientOverview = true;
            // DaysAgoTransactions starts at DaysAgoTransactionsDefault, so a new theme looks back
            // one day until the user changes it.
            DaysAgoTransactions = DaysAgoTransactionsDefault;
            IsManual = false;
            // TransactionsDate is set even though it is not serialized, because ReportOptionsData
            // refuses a theme whose TransactionsDate is null.
            TransactionsDate = DateTime.Today;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether provider totals should be included.
        /// </summary>
        public bool IncludeProviderTotals { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether patient overview should be included.
        /// </summary>
        public bool IncludePatientOverview { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether patient's phone should be excluded from the report.
        /// </summary>
        public bool ExcludePatientPhone { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use procedure date instead of entry date for the report.
        /// </summary>
        public bool UseProcedureDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the transactions is showing a dynamic days ago instead of the specific date.
        /// </summary>
        public bool IsDaysAgoTransactions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use manual date instead of TodayDate for the report.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public bool IsManual { get; set; }

        /// <summary>
        /// Gets or sets the transactions date in the report.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? TransactionsDate { get; set; }

        /// <summary>
        /// Gets or sets the days ago used in transactions for the report.
        /// </summary>
        public int DaysAgoTransactions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether inactive providers should be excluded.
        /// </summary>
        public bool HideInactive { get; set; }

        /// <summary>
        /// Gets or sets the selected provider IDs.
        /// </summary>
        public List<string> Providers { get; set; }

        /// <summary>
        /// Gets or sets the selected billing type IDs.
        /// </summary>
        public List<byte> BillingTypes { get; set; }

        #endregion Properties

        #region Methods

        /// <inheritdoc/>
        /// <remarks>Supplies default values for the theme.</remarks>
        public override IThemeEngineTheme GetDefaultTheme()
        {
            // This hands back a fresh instance, so every default comes from the constructor above.
            return new DailyProviderTransactionsReportTheme();
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // IsManual and TransactionsDate are marked JsonIgnore and IgnoreDataMember, so
            // base.Clone may not carry them over; they are copied by hand once the clone comes
            // back.
            var clone = base.Clone();
            var cloneDailyTheme = clone as DailyProviderTransactionsReportTheme;
            if (cloneDailyTheme != null)
            {
                cloneDailyTheme.IsManual = IsManual;
                cloneDailyTheme.TransactionsDate = TransactionsDate;
            }

            return clone;
        }

        /// <inheritdoc />
        public override void OnLoad()
        {
            base.OnLoad();
            // For a theme with no BasedOn, a manual date is not kept between loads: it goes back
            // to today's date and automatic mode.
            if (BasedOn == null && IsManual)
            {
                IsManual = false;
                TransactionsDate = DateTime.Today;
            }
        }

        /// <inheritdoc/>
        public override void OnSave()
        {
            base.OnSave();
            // The clean-up below runs only for themes that have a BasedOn; other themes are saved
            // as they stand.
            if (BasedOn != null)
            {
                if (!IsManual)
                {
                    // With no manual date in use, the stored date is moved on to today's date, so
                    // a stale date is not carried forward.
                    TransactionsDate = DateTime.Today;
                }

                if (!IsDaysAgoTransactions)
                {
                    // When the days-ago mode is off, the count is put back to its default of one,
                    // so a stray value is not kept in the saved theme.
                    DaysAgoTransactions = DaysAgoTransactionsDefault;
                }
            }
        }
        #endregion
    }
}
