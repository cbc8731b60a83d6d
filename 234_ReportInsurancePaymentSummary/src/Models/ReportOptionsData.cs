/*
 * Flat snapshot of the filter choices passed to report generation. It is built either empty, with
 * empty selection lists, or from a ReportTheme. The theme path turns each billing-type byte into a
 * BillingType with that Id and each provider string into a Provider. It copies the flags, carrier
 * bounds and date preset, and unwraps the nullable range dates into plain DateTime values. Theme,
 * Providers and BillingTypes as strings are set by neither constructor and stay null until a
 * caller assigns them.
 */
using Newtonsoft.Json;
using Report.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;

namespace Report.InsurancePaymentSummary.Models
{
    public class ReportOptionsData
    {
        public ReportOptionsData()
        {
            // The lists start empty rather than null, so consumers can enumerate them without a
            // check.
            SelectedProviders = new List<Provider>();
            SelectedBillingTypes = new List<BillingType>();
        }

        public ReportOptionsData(ReportTheme theme)
        {
            SelectedBillingTypes = theme.BillingTypes.Select(b=>new BillingType
                {
                    Id = b
                }).ToList();

            SelectedProviders = theme.Providers.Select(p => new Provider(p)).ToList();
            HideInactive = theme.HideInactive;
           // Copied whether or not the limit is switched on; IsInsuranceAmountLimitSet travels
           // with it, so consumers must check the flag before applying the amount.
           InsuranceAmountLimit = theme.InsuranceAmountLimit;
            IsInsuranceAmountLimitSet = theme.IsInsuranceAmountLimitSet;
            IsPartiallyPaidClaimsExcluded = theme.IsPartiallyPaidClaimsExcluded;
            IsSecondaryInsuranceExcluded = theme.IsSecondaryInsuranceExcluded;
            IsChartsIncluded = theme.IsChartsIncluded;
            UseDentalInsurancePlan = theme.UseDentalInsurancePlan;
            UseManualRange = theme.UseManualRange;
            DateRange = theme.DateRange;
            // The explicit casts throw if the theme's range dates are null. ReportTheme fills them
            // in its constructor, and in OnLoad when the theme has no BasedOn.
            DateStart = (DateTime)theme.RangeStartDate;
            DateEnd = (DateTime)theme.RangeEndDate;
            StartCarrier = theme.StartCarrier;
            EndCarrier = theme.EndCarrier;

        }

        public string Theme { get; set; }
       
        public decimal InsuranceAmountLimit { get; set; }
        public bool IsInsuranceAmountLimitSet { get; set; }
        public bool IsPartiallyPaidClaimsExcluded { get; set; }
        public bool IsSecondaryInsuranceExcluded { get; set; }
        public bool IsChartsIncluded { get; set; }
        
        public bool UseDentalInsurancePlan { get; set; }
        public bool HideInactive { get; set; }
        public bool UseManualRange { get; set; }
        public string StartCarrier { get; set; }
        public string EndCarrier { get; set; }
        public FilterDateRange DateRange { get; set; }
        
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }

        public List<Provider> SelectedProviders { get; set; }
        public List<BillingType> SelectedBillingTypes { get; set; }


        /// <summary>
        /// Not written by either constructor; it is separate from SelectedProviders and stays null
        /// unless set elsewhere.
        /// </summary>
        public string Providers { get; set; }

        
        public string BillingTypes { get; set; }

    }
}
