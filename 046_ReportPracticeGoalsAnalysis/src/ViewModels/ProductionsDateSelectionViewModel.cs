/*
 * Reuses the shared transactions date selection and changes only its wording: each
 * DateFutureValidationRule among the base rules gets this report's message.
 */
using Rallato.Common.Helpers;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;
using System.Linq;

namespace Report.PracticeGoalsAnalysis.ViewModels
{
    public class ProductionsDateSelectionViewModel : TransactionsDateSelectionViewModel
    {
        public ProductionsDateSelectionViewModel(IFilterThemeService themeService) : base(themeService)
        {
            // Runs after the base constructor has built ValidationRules; rules of any other type
            // keep their text.
            ValidationRules.SelectMany(r => r.Value)
                .OfType<DateFutureValidationRule>()
                .ForEach(r =>
                {
                    r.ErrorMessage = Properties.Resources.DateFutureValidationMessage;
                });
        }
    }
}
