/*
 * Composes the report's filter screen from child view models injected through the constructor.
 * GetOptionsData reads the current choice from each child into a new ReportOptionsData. BuildTheme
 * turns that same snapshot into a theme with ReportTheme.FromOptionsData, so saving a theme and
 * producing options read identical values. Every child is dereferenced in GetOptionsData, so all
 * must be set before it runs.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using Report.InsuranceTransactionAnalysis.Models;
using System.Windows.Controls;
using System.Linq;
using Rallato.Common.Progress;
using Report.Common.Models;
using Rallato.Common.Claims;

namespace Report.InsuranceTransactionAnalysis.ViewModels
{
    public partial class FilterViewModel : FilterBaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Backing fields for the child sections; they are set only through the protected setters
        /// below.
        /// </summary>
        private SelectBillingTypeViewModel _billingTypeData;
        private SelectProviderViewModel _providersData;
        private ItemizeClaimsViewModel _itemizeClaimsData;
        private SelectInsurancePlanTypeViewModel _selectInsurancePlanTypeData;
        private SelectInsurancePlanViewModel _insuranceCarrierData;
        private PaymentsDateSelectionViewModel _paymentsDateData;
        private ClaimDateViewModel _claimDateData;

        #endregion

        #region Constructor

        public FilterViewModel(IFilterThemeService<IThemeEngineTheme> themeService,
            ThemeSelectionViewModel optionsData,
            SelectBillingTypeViewModel selectBillingTypeData,
            SelectProviderViewModel providersData,
            ItemizeClaimsViewModel itemizeClaimsData,
            SelectInsurancePlanTypeViewModel selectInsurancePlanTypeData,
            SelectInsurancePlanViewModel insuranceCarrierData,
            PaymentsDateSelectionViewModel paymentsDateData,
            ClaimDateViewModel claimDateData)
            : base(themeService, optionsData, HelpTopic.Filter_Menus_Reports_All_Insurance_TxAnalysis)
        {
            // Assigning through the properties rather than the fields raises change notification
            // for each child section.
            BillingTypeData = selectBillingTypeData;
            ProvidersData = providersData;
            ItemizeClaimsData = itemizeClaimsData;
            SelectInsurancePlanTypeData = selectInsurancePlanTypeData;
            InsuranceCarrierData = insuranceCarrierData;
            PaymentsDateData = paymentsDateData;
            ClaimDateData = claimDateData;
        }

        #endregion

        #region Protected Members
        /// <summary>
        /// Both regional help locations return the same help page.
        /// </summary>
        protected override string MainHelpCanadaURL
        {
            get { return "pelnero.chm::/Pelnero_overview.htm"; }
        }

        protected override string MainHelpUsUrl
        {
            get { return "pelnero.chm::/Pelnero_overview.htm"; }
        }
        #endregion

        #region Public Properties

        public PaymentsDateSelectionViewModel PaymentsDateData
        {
            get { return _paymentsDateData; }
            protected set { SetValue(ref _paymentsDateData, value, () => PaymentsDateData); }
        }

        public SelectBillingTypeViewModel BillingTypeData
        {
            get { return _billingTypeData; }
            protected set { SetValue(ref _billingTypeData, value, () => BillingTypeData); }
        }

        public SelectProviderViewModel ProvidersData
        {
            get { return _providersData; }
            protected set { SetValue(ref _providersData, value, () => ProvidersData); }
        }

        public ItemizeClaimsViewModel ItemizeClaimsData
        {
            get { return _itemizeClaimsData; }
            protected set { SetValue(ref _itemizeClaimsData, value, () => ItemizeClaimsData); }
        }

        public SelectInsurancePlanTypeViewModel SelectInsurancePlanTypeData
        {
            get { return _selectInsurancePlanTypeData; }
            protected set { SetValue(ref _selectInsurancePlanTypeData, value, () => SelectInsurancePlanTypeData); }
        }

        public SelectInsurancePlanViewModel InsuranceCarrierData
        {
            get { return _insuranceCarrierData; }
            protected set { SetValue(ref _insuranceCarrierData, value, () => InsuranceCarrierData); }
        }

        public ClaimDateViewModel ClaimDateData
        {
            get { return _claimDateData; }
            protected set { SetValue(ref _claimDateData, value, () => ClaimDateData); }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The theme is rebuilt from a fresh snapshot each time. The cast gives null only if an
        /// override of GetOptionsData returns some other type.
        /// </summary>
        protected override IThemeEngineTheme BuildTheme()
        {
            return ReportTheme.FromOptionsData(GetOptionsData() as ReportOptionsData);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns object to match the base signature; callers in this class cast it to
        /// ReportOptionsData.
        /// </summary>
        public override object GetOptionsData()
        {
            // Providers keep only entries with IsSelected set, and HideInactive is read from the
            // same provider section. Billing types are unwrapped from their selection items. Theme
            // stores the selected theme's Display text, so a theme must be selected. The carrier
            // range comes from the plan section's start and end getters. All three date fields are
            // copied whatever UseManualRange holds, leaving the choice between range and manual
            // dates to consumers.
            return new ReportOptionsData
            {
                HideInactive = ProvidersData.HideInactive,
                SelectedBillingTypes = BillingTypeData.SelectedBillingTypes.Select(b => b.BillingType).ToList(),
                SelectedProviders = ProvidersData.Providers.Where(p => p.IsSelected)
                                                           .Select(p => p.Provider)
                                                           .ToList(),
                Theme = ThemeSelectionData.SelectedTheme.Display,
                ItemizeClaims = ItemizeClaimsData.ItemizeClaims,
                IncludeClaimTransactions = ItemizeClaimsData.IncludeClaimTransactions,
                UseDentalInsurancePlan = SelectInsurancePlanTypeData.UseDentalInsurancePlan,
                StartCarrier = InsuranceCarrierData.GetStartRange(),
                EndCarrier = InsuranceCarrierData.GetEndRange(),
                UseManualRange =PaymentsDateData.UseManualRange,
                DateRange = PaymentsDateData.SelectedDateRange,
                DateStart =  PaymentsDateData.SelectedDateStart,
                DateEnd= PaymentsDateData.SelectedDateEnd,
                ClaimDateRange = ClaimDateData.ClaimDateRange
            };
        }

        #endregion
    }
}
