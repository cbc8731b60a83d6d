/*
 * Saved filter theme for the insurance payment summary. A new theme defaults to a 500 limit that
 * is switched on. It excludes partially paid claims and secondary insurance, includes charts, uses
 * the dental plan, and uses the preset previous-month range with no carrier bounds. The range
 * dates are skipped by JSON and data-contract serialization, so they are not stored with the
 * theme. OnLoad recomputes them for a theme without BasedOn, and OnSave recomputes them unless a
 * manual range is in use. Clone copies them explicitly onto the copy. When the limit is switched
 * off, OnSave restores the 500 default, so the stored amount is never the disabled value.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Newtonsoft.Json;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.Properties;
using Report.Common.Services;
using Report.Common.ViewModels;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Report.Common.Services.NonGeneric;
using Report.InsurancePaymentSummary.Data;


namespace Report.InsurancePaymentSummary.Models
{
    public class ReportTheme : ReportThemeBase, IReportTheme
    {
        /// <summary>
        /// Applied to new themes and restored by OnSave whenever the limit is switched off.
        /// </summary>
        private const int _insuranceAmountLimitDefault = 500;

        public ReportTheme()
            : this(Common.Properties.Resources.ThemeDefault, Common.Properties.Resources.ThemeDefault, EThemeType.DefaultTheme)
        {
        }

        public ReportTheme(
            string name,
            string displayName,
            EThemeType type)
        {
            ThemeName = name;
            ThemeType = type;
            DisplayName = displayName;

            Providers = new List<string>();
            BillingTypes = new List<byte>();
            InsuranceAmountLimit = _insuranceAmountLimitDefault;
            IsInsuranceAmountLimitSet = true;
            IsPartiallyPaidClaimsExcluded = true;
            IsSecondaryInsuranceExcluded = true;
            IsChartsIncluded = true;
            UseDentalInsurancePlan = true;
            UseManualRange = false;
            // Together with DateRange = PreviousMonth, these dates keep the preset and the
            // concrete range consistent. For example, a theme created in mid-March spans the first
            // to the last day of February.
            RangeStartDate = DateTime.Today.PrevMonthStart();
            RangeEndDate = DateTime.Today.PrevMonthEnd();
            DateRange = FilterDateRange.PreviousMonth;
            StartCarrier = string.Empty;
            EndCarrier = string.Empty;
        }

       
        public decimal InsuranceAmountLimit { get; set; }
        public bool IsInsuranceAmountLimitSet { get; set; }
        public bool IsPartiallyPaidClaimsExcluded { get; set; }
        public bool IsSecondaryInsuranceExcluded { get; set; }
        public bool IsChartsIncluded { get; set; }
        public bool UseDentalInsurancePlan { get; set; }
        public string StartCarrier { get; set; }
        public string EndCarrier { get; set; }
        public bool UseManualRange { get; set; }
        public FilterDateRange DateRange { get; set; }
      
        /// <summary>
        /// Ignored by both JSON and data-contract serializers, so Clone, OnLoad and OnSave have to
        /// set these dates themselves.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeStartDate { get; set; }
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? RangeEndDate { get; set; }
        public bool HideInactive { get; set; }

        public List<string> Providers { get; set; }
        public List<byte> BillingTypes { get; set; }

        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }



        public override object Clone()
        {
            var theme = base.Clone();

            // The pattern check copies the range dates only when the base clone really is a
            // ReportTheme; any other result is returned unchanged.
            if (theme is ReportTheme _theme)
            {
                _theme.RangeStartDate = RangeStartDate;
                _theme.RangeEndDate = RangeEndDate;
            }

            return theme;
        }

        public override void OnSave()
        {
            // With a manual range the preset is reset to PreviousMonth. Otherwise the dates are
            // recalculated, so a saved preset always means the previous month as of today.
            if (UseManualRange)
            {
                DateRange = FilterDateRange.PreviousMonth;
            }
            else
            {
                RangeStartDate = DateTime.Today.PrevMonthStart();
                RangeEndDate = DateTime.Today.PrevMonthEnd();
            }

            // If a user types 1200 and then unchecks the limit, the saved theme holds 500.
            // Re-enabling the limit later therefore starts from the default.
            if (!IsInsuranceAmountLimitSet)
            {
                InsuranceAmountLimit = _insuranceAmountLimitDefault;
            }
        }

        public override void OnLoad()
        {
            // Only themes with no BasedOn get fresh previous-month dates on load; other themes
            // keep whatever dates they already carry.
            if (BasedOn == null)
            {
                RangeStartDate = DateTime.Today.PrevMonthStart();
                RangeEndDate = DateTime.Today.PrevMonthEnd();
            }
        }
    }
}
