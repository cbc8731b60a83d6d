/*
 * Saved filter settings for the report. The constructor sets the defaults: empty provider and
 * billing type lists, itemized claims, claim transactions included, dental plan, blank carrier
 * bounds, and the previous month by sent date. FromOptionsData captures the current options, and
 * OnSave and OnLoad manage the date range. The two range dates are excluded from JSON and
 * data-contract serialization, so they are recomputed from today rather than stored.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Newtonsoft.Json;
using Report.Common.Models;
using Report.Common.Properties;
using Report.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class ReportTheme : ReportThemeBase, IReportTheme
    {
        /// <summary>
        /// Used by GetDefaultTheme; the name and display name both come from the shared
        /// ThemeDefault resource.
        /// </summary>
        public ReportTheme()
            : this(Resources.ThemeDefault, Resources.ThemeDefault, EThemeType.DefaultTheme)
        { }

        public ReportTheme(string name, string displayName, EThemeType type)
        {
            ThemeName = name;
            ThemeType = type;
            DisplayName = displayName;
            Providers = new List<string>();
            BillingTypes = new List<byte>();
            ItemizeClaims = true;
            IncludeClaimTransactions = true;
            UseDentalInsurancePlan = true;
            StartCarrier = String.Empty;
            EndCarrier = String.Empty;
            UseManualRange = false;
            RangeStartDate = DateTime.Today.PrevMonthStart();
            RangeEndDate = DateTime.Today.PrevMonthEnd();
            DateRange = FilterDateRange.PreviousMonth;
            ClaimDateRange = ClaimDateRange.Sent;
        }

        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        public bool HideInactive { get; set; }
        public List<string> Providers { get; set; }
        public List<byte> BillingTypes { get; set; }
        public bool UseManualRange { get; set; }
        public FilterDateRange DateRange { get; set; }

        [JsonIgnore, IgnoreDataMember]
        public DateTime? RangeStartDate { get; set; }

        [JsonIgnore, IgnoreDataMember]
        public DateTime? RangeEndDate { get; set; }

        public bool ItemizeClaims { get; set; }
        public bool IncludeClaimTransactions { get; set; }
        public ClaimDateRange ClaimDateRange { get; set; }
        public bool UseDentalInsurancePlan { get; set; }
        public string StartCarrier { get; set; }
        public string EndCarrier { get; set; }

        /// <summary>
        /// The theme name is left null and the type set to StandardTheme; the display name comes
        /// from options.Theme, and the concrete start and end dates are copied as well.
        /// </summary>
        public static ReportTheme FromOptionsData(ReportOptionsData options)
        {
            return new ReportTheme(null, options.Theme, EThemeType.StandardTheme)
            {
                Providers = options.SelectedProviders.Select(p => p.Id).ToList(),
                HideInactive = options.HideInactive,
                BillingTypes = options.SelectedBillingTypes.Select(b => b.Id).ToList(),
                ItemizeClaims = options.ItemizeClaims,
                IncludeClaimTransactions = options.IncludeClaimTransactions,
                UseDentalInsurancePlan = options.UseDentalInsurancePlan,
                StartCarrier = options.StartCarrier,
                EndCarrier = options.EndCarrier,
                UseManualRange = options.UseManualRange,
                DateRange = options.DateRange,
                ClaimDateRange = options.ClaimDateRange,
                RangeStartDate = options.DateStart,
                RangeEndDate = options.DateEnd
            };
        }

        /// <summary>
        /// Copies the two range dates onto the clone after the base clone is made; a clone that is
        /// not a ReportTheme is returned as is.
        /// </summary>
        public override object Clone()
        {
            var clone = base.Clone();
            var theme = clone as ReportTheme;
            if (theme != null)
            {
                theme.RangeStartDate = RangeStartDate;
                theme.RangeEndDate = RangeEndDate;
            }

            return clone;
        }

        /// <summary>
        /// With a manual range, DateRange is reset to PreviousMonth and the dates are left alone;
        /// otherwise the dates are recomputed as the previous month of today.
        /// </summary>
        public override void OnSave()
        {
            if (UseManualRange)
            {
                DateRange = FilterDateRange.PreviousMonth;
                return;
            }

            RangeStartDate = DateTime.Today.PrevMonthStart();
            RangeEndDate = DateTime.Today.PrevMonthEnd();
        }

        /// <summary>
        /// Themes with BasedOn set keep whatever dates they hold; all others get the previous month
        /// again, since those dates are never serialized.
        /// </summary>
        public override void OnLoad()
        {
            if (BasedOn != null)
            {
                return;
            }

            RangeStartDate = DateTime.Today.PrevMonthStart();
            RangeEndDate = DateTime.Today.PrevMonthEnd();
        }
    }
}
