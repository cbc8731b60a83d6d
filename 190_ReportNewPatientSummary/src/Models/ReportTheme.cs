using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Newtonsoft.Json;
using Report.Common.Models;
using Report.Common.Properties;
using Report.Common.Services;

namespace Report.NewPatientSummary.Models
{
    /// <summary>
    /// Serializable class that stores report options
    /// </summary>
    public class ReportTheme : ReportThemeBase, IReportTheme, IProvidersAwareTheme, IBillingTypesAwareTheme, ISelectPaymentsDateAwareTheme
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ReportTheme() : this(Resources.ThemeDefault, Resources.ThemeDefault, EThemeType.StandardTheme) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ReportTheme"/> class and creates
        /// default theme with predefined name and display name
        /// </summary>
        /// <param name="name">Internal name of the theme - will be shown in the list of saved themes</param>
        /// <param name="displayName">Display name of the theme</param>
        /// <param name="type">Theme type</param>
        public ReportTheme(string name, string displayName, EThemeType type)
        {
            // ThemeName is the internal key shown in the saved theme list, and DisplayName is what
            // ReportOptionsData.Theme receives.
            ThemeName = name;
            ThemeType = type;
            DisplayName = displayName;

            // Fresh empty lists give a new theme no provider or billing type selected, so the user
            // must pick some before the query can run.
            Providers = new List<string>();
            BillingTypes = new List<byte>();
            // Defaults for a new theme: first visits in the previous calendar month, subtotals and
            // charts shown, and all three referral categories included.
            IsSubtotalIncluded = true;
            AreChartsIncluded = true;
            IsPreviousSelected = true;
            PreviousDateRange = FilterDateRangeLong.Month;
            UseManualRange = false;
            // The default range covers the previous calendar month, computed from today, e.g. on
            // 15 March it runs from 1 February to the last day of February.
            RangeStartDate = DateTimeExtensions.PrevMonthStart(DateTime.Today);
            RangeEndDate = DateTimeExtensions.PrevMonthEnd(DateTime.Today);
            // The manual range starts on the same previous month, so switching to manual entry
            // starts from sensible dates.
            ManualRangeStart = DateTimeExtensions.PrevMonthStart(DateTime.Today);
            ManualRangeEnd = DateTimeExtensions.PrevMonthEnd(DateTime.Today);
            DateRange = FilterDateRange.PreviousMonth;
            PatientSortRange = PatientSortRange.ReferredBy;
            IsReferredByPatientIncluded = true;
            IsReferredByOtherIncluded = true;
            IsNotReferredSelected = true;
        }

        /// <summary>
        /// Gets or sets a value indicating if previous date range is selected
        /// </summary>
        public bool IsPreviousSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if date range is selected
        /// </summary>
        public bool IsRangeSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if subtotal for each provider will be added to the report
        /// </summary>
        public bool IsSubtotalIncluded { get; set; }

        /// <summary>
        /// Gets or sets a patient sort range
        /// </summary>
        public PatientSortRange PatientSortRange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if charts will be included
        /// Chart can be collapsed to be numbers only
        /// If chart is rendered to pdf file this parameter will be represented by graph or values
        /// in parentheces / brackets, depending on the selection
        /// </summary>        
        public bool AreChartsIncluded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if range manually or use date range drop down
        /// </summary>
        public bool UseManualRange { get; set; }

        /// <summary>
        /// Gets or sets a date range selection
        /// </summary>
        public FilterDateRange DateRange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating what previous date range is selected
        /// </summary>
        public FilterDateRangeLong PreviousDateRange { get; set; }

        /// <summary>
        /// Gets or sets a date range start date
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeStartDate { get; set; }

        /// <summary>
        /// Gets or sets a date range end date
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeEndDate { get; set; }

        /// <summary>
        /// Gets or sets a manual date range start date
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime ManualRangeStart { get; set; }

        /// <summary>
        /// Gets or sets a manual date range end date
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime ManualRangeEnd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if patients marked as inactive should be excluded from report
        /// </summary>
        public bool HideInactive { get; set; }

        /// <summary>
        /// Gets or sets selected providers ids
        /// </summary>
        public List<string> Providers { get; set; }

        /// <summary>
        /// Gets or sets selected billing types ids
        /// </summary>
        public List<byte> BillingTypes { get; set; }

        /// <summary>
        /// Gets or sets a first name by which patient report should start looking for patients
        /// </summary>
        public string StartPatient { get; set; }

        /// <summary>
        /// Gets or sets a first name by which patient report should stoop looking for patients
        /// In a format of 'LastName, FirstName Middle Initial
        /// </summary>
        public string EndPatient { get; set; }
        /// <summary>
        /// Gets or sets a first name by which patient report should start looking for patients
        /// </summary>
        public string StartReferredBy { get; set; }

        /// <summary>
        /// Gets or sets a first name by which patient report should stop looking for patients
        /// In a format of 'LastName, FirstName Middle Initial
        /// </summary>
        public string EndReferredBy { get; set; }
        /// <summary>
        /// Gets or sets a value indicating if referred patients should be included
        /// </summary>
        public bool IsReferredByPatientIncluded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if other patients should be included
        /// </summary>
        public bool IsReferredByOtherIncluded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if patients with no reffererals should be included
        /// </summary>
        public bool IsNotReferredSelected { get; set; }

        /// <summary>
        /// Gets a default theme
        /// </summary>
        /// <returns>Default theme</returns>
        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        /// <summary>
        /// Saving theme handler
        /// </summary>
        public override void OnSave()
        {
            // The base save logic runs first, and the fields are cleared after it.
            base.OnSave();

            // Bounds of a disabled referral category are cleared so they are not stored with the
            // theme and do not return when the category is switched back on.
            if (!IsReferredByPatientIncluded)
            {
                StartPatient = string.Empty;
                EndPatient = string.Empty;
            }

            if (!IsReferredByOtherIncluded)
            {
                StartReferredBy = string.Empty;
                EndReferredBy = string.Empty;
            }

            // A manual range resets the drop-down selection to the previous month;
            // otherwise the stored dates are reset to the previous month.
            if (UseManualRange == true)
            {
                DateRange = FilterDateRange.PreviousMonth;
            }
            else
            {
                RangeStartDate = DateTimeExtensions.PrevMonthStart(DateTime.Today);
                RangeEndDate = DateTimeExtensions.PrevMonthEnd(DateTime.Today);
            }

            // When subtotals are off, the sort order goes back to ReferredBy, the constructor's
            // default.
            if (!IsSubtotalIncluded)
            {
                PatientSortRange = PatientSortRange.ReferredBy;
            }
        }

        /// <summary>
        /// Loading shared theme handler - remove date ranges from original
        /// theme
        /// </summary>
        public override void OnLoad()
        {
            // The dates are reset only when BasedOn is null; a theme built on another theme keeps
            // the dates it already holds.
            if (BasedOn == null)
            {
                //Reset date ranges
                RangeStartDate = DateTimeExtensions.PrevMonthStart(DateTime.Today);
                RangeEndDate = DateTimeExtensions.PrevMonthEnd(DateTime.Today);
            }
        }
    }
}
