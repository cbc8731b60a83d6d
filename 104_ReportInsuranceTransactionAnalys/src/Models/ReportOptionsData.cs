/*
 * Snapshot of the filter choices, filled by FilterViewModel.GetOptionsData and turned into a theme
 * by ReportTheme.FromOptionsData. Both selection lists start empty.
 */
using System;
using System.Collections.Generic;
using Report.Common.Models;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class ReportOptionsData
    {
        public ReportOptionsData()
        {
            // Empty lists instead of null let code enumerate the selections on a fresh instance.
            SelectedProviders = new List<Provider>();
            SelectedBillingTypes = new List<BillingType>();
        }

        public string Theme { get; set; }
        
        public List<Provider> SelectedProviders { get; set; }

        public bool HideInactive { get; set; }

        public List<BillingType> SelectedBillingTypes { get; set; }

        public bool ItemizeClaims { get; set; }

        public bool IncludeClaimTransactions { get; set; }

        public bool UseDentalInsurancePlan { get; set; }

        public string StartCarrier { get; set; }
        
        public string EndCarrier { get; set; }

        public bool UseManualRange { get; set; }

        public FilterDateRange DateRange { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        public ClaimDateRange ClaimDateRange { get; set; }

        //helpers
        public string Providers { get; set; }

        /// <summary>
        /// GetOptionsData sets neither this nor Providers, so both stay null on a snapshot it
        /// builds.
        /// </summary>
        public string BillingTypes { get; set; }

    }
}
