/*
 * Reuses the shared payment-date selector, but swaps in this report's resource text as the error
 * message of each DateFutureValidationRule.
 */
using Rallato.Common.Helpers;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;
using System.Linq;
using Report.InsuranceTransactionAnalysis.Properties;

namespace Report.InsuranceTransactionAnalysis.ViewModels
{
    public class PaymentsDateSelectionViewModel : SelectPaymentsDateViewModel
    {
        public PaymentsDateSelectionViewModel(IFilterThemeService<ISelectPaymentsDateAwareTheme> themeService)
            : base(themeService)
        {
            // Runs once during construction, so only rules already in ValidationRules at that
            // point get the new message.
            ValidationRules.SelectMany(r => r.Value)
                .OfType<DateFutureValidationRule>()
                .ForEach(r => r.ErrorMessage = Resources.DateFutureValidationMessage);
        }
    }
}
