/*
 * Top-level filter dialog model for this report. It holds five child selectors: billing types,
 * providers, payment dates, report options and insurance plan. It passes the theme service, the
 * theme list and the report's help topic to the base. The dialog may close only while none of the
 * children reports validation errors. GetOptionsData asks the base to build a theme from the
 * current selections, expects it to be a ReportTheme, and converts it into the ReportOptionsData
 * used to run the report.
 */
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.InsurancePaymentSummary.Data;
using Report.InsurancePaymentSummary.Models;


namespace Report.InsurancePaymentSummary.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        private SelectBillingTypeViewModel _billingTypeData;
        private SelectProviderViewModel _providersData;
        private InsurancePaymentSummaryOptionsViewModel _insurancePaymentSummaryOptionsData;
        private SelectPaymentsDateViewModel _paymentsDateData;
        private SelectInsurancePlanViewModel _insuranceCarrierData;

        public FilterViewModel(IFilterThemeService<IThemeEngineTheme> themeService,
            ThemeSelectionViewModel themesData,
            SelectBillingTypeViewModel selectBillingTypeData,
            SelectProviderViewModel providersData,
            SelectPaymentsDateViewModel paymentsDateData,
            InsurancePaymentSummaryOptionsViewModel insurancePaymentSummaryOptionsData,
            SelectInsurancePlanViewModel insuranceCarrierData) : base(themeService, themesData,Rallato.Common.Helpers.HelpTopic.InsurancePaymentSummary)
        {
            // The children are set only here, through private setters, so the set of child view
            // models is fixed for the dialog's lifetime.
            BillingTypeData = selectBillingTypeData;
            ProvidersData = providersData;
            PaymentsDateData = paymentsDateData;
            InsurancePaymentSummaryOptionsData = insurancePaymentSummaryOptionsData;
            InsuranceCarrierData = insuranceCarrierData;
        }

        /// <summary>
        /// Both the Canadian and the US help point to the same page.
        /// </summary>
        protected override string MainHelpCanadaURL => "pelnero.chm::/Pelnero_overview.htm";
        protected override string MainHelpUsUrl => "pelnero.chm::/Pelnero_overview.htm";

        public InsurancePaymentSummaryOptionsViewModel InsurancePaymentSummaryOptionsData
        {
            get => _insurancePaymentSummaryOptionsData;
            private set => SetValue(ref _insurancePaymentSummaryOptionsData, value);
        }
        
        public SelectInsurancePlanViewModel InsuranceCarrierData
        {
            get => _insuranceCarrierData;
            private set => SetValue(ref _insuranceCarrierData, value);
        }

        public SelectBillingTypeViewModel BillingTypeData
        {
            get => _billingTypeData;
            private set => SetValue(ref _billingTypeData, value);
        }

        public SelectProviderViewModel ProvidersData
        {
            get => _providersData;
            private set => SetValue(ref _providersData, value);
        }

        public SelectPaymentsDateViewModel PaymentsDateData
        {
            get => _paymentsDateData;
            private set => SetValue(ref _paymentsDateData, value);
        }

        /// <summary>
        /// Every child is dereferenced here, so all five must be non-null; the design-time subclass
        /// passes nulls and overrides CanClose for that reason.
        /// </summary>
        public override bool CanClose =>
            !InsurancePaymentSummaryOptionsData.HasErrors &&
            !ProvidersData.HasErrors &&
            !BillingTypeData.HasErrors &&
            !PaymentsDateData.HasErrors &&
            !InsuranceCarrierData.HasErrors;

        public override object GetOptionsData()
        {
            // If BuildTheme returns anything other than a ReportTheme, theme is null and the
            // ReportOptionsData constructor fails on its first property access.
            var theme = BuildTheme() as ReportTheme;

            return new ReportOptionsData(theme);
        }
    }
}
