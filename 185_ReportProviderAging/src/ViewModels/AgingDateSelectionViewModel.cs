/*
 * Date selection view model for the aging report. It loads the future-date error text from
 * resources and pushes it into each DateFutureValidationRule registered under the "ManualDate"
 * key, so the message shown for a future manual date comes from this report.
 */
using System.Linq;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.MVVM;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;
using Report.ProviderAging.Properties;

namespace Report.ProviderAging.ViewModels
{
    public class AgingDateSelectionViewModel : DateSelectionViewModel
    {
        private string _futureDateErrorMessage;

        public AgingDateSelectionViewModel(IFilterThemeService filterThemeService)
            : base(filterThemeService)
        {
            FutureDateErrorMessage = Resources.FutureDateErrorMessage;
        }

        public string FutureDateErrorMessage
        {
            get { return _futureDateErrorMessage; }
            set
            {
                // The rules are updated before SetValue, so they receive the text even when the
                // stored value is unchanged; rules added later keep their own message.
                ValidationRules.Where(v => v.Key == "ManualDate")
                               .SelectMany(v => v.Value)
                               .OfType<DateFutureValidationRule>()
                               .ForEach(r => r.ErrorMessage = value);
                SetValue(ref _futureDateErrorMessage, value);
            }
        }
    }
}
