/*
 * Report settings contract: combines shared theme interfaces for providers, billing types,
 * carriers and payment dates with this report's amount-limit, chart and claim-exclusion switches.
 */
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;

namespace Report.InsurancePaymentSummary.Models
{
    public interface IReportTheme : IProvidersAwareTheme, IThemeEngineTheme, IBillingTypesAwareTheme, IInsuranceCarrierAwareTheme, ISelectPaymentsDateAwareTheme
    {
        decimal InsuranceAmountLimit { get; set; }

        bool IsChartsIncluded { get; set; }

        bool IsInsuranceAmountLimitSet { get; set; }

        bool IsPartiallyPaidClaimsExcluded { get; set; }

        bool IsSecondaryInsuranceExcluded { get; set; }
    }
}
