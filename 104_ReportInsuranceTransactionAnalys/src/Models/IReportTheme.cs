/*
 * Theme contract for this report: the shared provider, billing type, carrier and payments-date
 * settings plus three report-specific options.
 */
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public interface IReportTheme : IProvidersAwareTheme, IThemeEngineTheme, IBillingTypesAwareTheme,
        IInsuranceCarrierAwareTheme, ISelectPaymentsDateAwareTheme
    {
        bool ItemizeClaims { get; set; }
        bool IncludeClaimTransactions { get; set; }
        ClaimDateRange ClaimDateRange { get; set; }
    }
}
