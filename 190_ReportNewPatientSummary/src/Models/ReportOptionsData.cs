using System;
using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;
using Report.Common.Services;

namespace Report.NewPatientSummary.Models
{
    /// <summary>
    /// A class containing the parameters provided by the user when generating the current report
    /// </summary>
    public class ReportOptionsData
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="ReportOptionsData"/> class from a report theme
        /// </summary>
        public ReportOptionsData(ReportTheme theme)
        {
            // Every value is copied straight from the theme, so the lists are shared with it
            // rather than copied: changing SelectedProviders or SelectedBillingTypes here also
            // changes the theme's lists.
            Theme = theme.DisplayName;
            HideInactive = theme.HideInactive;
            // The filter builders expand one placeholder per provider, so an empty list yields "IN
            // ()" in the query; callers must ensure at least one provider is selected.
            SelectedProviders = theme.Providers;
            // Billing types are expanded the same way as providers, one placeholder each, so an
            // empty list here also yields "IN ()".
            SelectedBillingTypes = theme.BillingTypes;
            IsSubtotalIncluded = theme.IsSubtotalIncluded;
            AreChartsIncluded = theme.AreChartsIncluded;
            IsPreviousSelected = theme.IsPreviousSelected;
            IsRangeSelected = theme.IsRangeSelected;
            // RangeStartDate and RangeEndDate are the dates the queries actually bind, and they
            // are passed unchanged; a null here reaches the query as a null parameter, and the
            // transactions builder throws on it.
            RangeStartDate = theme.RangeStartDate;
            RangeEndDate = theme.RangeEndDate;
            PreviousDateRange = theme.PreviousDateRange;
            // ManualRangeStart and ManualRangeEnd are copied for display only; no filter builder
            // shown reads them.
            ManualRangeStart = theme.ManualRangeStart;
            ManualRangeEnd = theme.ManualRangeEnd;
            PatientSortRange = theme.PatientSortRange;
            StartPatient = theme.StartPatient;
            EndPatient = theme.EndPatient;
            // The referral bounds are copied as they are; the filter builders ignore a blank or
            // whitespace bound, which leaves that side of the range open.
            StartReferredBy = theme.StartReferredBy;
            EndReferredBy = theme.EndReferredBy;
            IsReferredByPatientIncluded = theme.IsReferredByPatientIncluded;
            IsReferredByOtherIncluded = theme.IsReferredByOtherIncluded;
            // The last three flags decide which OR branches of the referral clause are built, so
            // at least one of them should be true.
            IsNotReferredSelected = theme.IsNotReferredSelected;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ReportOptionsData"/> class.
        /// </summary>
        public ReportOptionsData()
        {
            // The lists start empty, not null, so the filter builders can enumerate them without a
            // null check; the query still needs at least one entry in each list.
            SelectedProviders = new List<string>();
            SelectedBillingTypes = new List<byte>();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Get or sets theme name
        /// </summary>
        public string Theme { get; set; }
        /// <summary>
        /// Get or set selected providers ids
        /// </summary>
        public List<string> SelectedProviders { get; set; }
        /// <summary>
        /// Gets or sets providers ids comma separated
        /// </summary>
        public string Providers { get; set; }
        /// <summary>
        /// Gets or sets selected billing types ids
        /// </summary>
        public List<byte> SelectedBillingTypes { get; set; }
        /// <summary>
        /// Gets or sets comma separated billing types ids
        /// </summary>
        public string BillingTypes { get; set; }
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
        /// Gets or sets a value indicating what previous date range is selected 
        /// </summary>
        public FilterDateRangeLong PreviousDateRange { get; set; }
        /// <summary>
        /// Gets or sets a date range start date
        /// </summary>
        public DateTime? RangeStartDate { get; set; }
        /// <summary>
        /// Gets or sets a date range end date
        /// </summary>
        public DateTime? RangeEndDate { get; set; }
        /// <summary>
        /// Gets or sets a manual date range start date
        /// </summary>
        public DateTime ManualRangeStart { get; set; }
        /// <summary>
        /// Gets or sets a manual date range end date
        /// </summary>
        public DateTime ManualRangeEnd { get; set; }
        /// <summary>
        /// Gets or sets a value indicating if patients marked as inactive should be excluded from report
        /// </summary>
        public bool HideInactive { get; set; }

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
        /// Gets or sets a value indicating if dates on report should be printed in DD-MM-YYYY
        /// </summary>
        public bool UseCanadianDateFormat { get; set;}
        #endregion
    }
}
