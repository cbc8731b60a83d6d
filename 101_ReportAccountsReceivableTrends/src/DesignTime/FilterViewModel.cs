/*
 * Design-time filter view model with no theme service, wired to the design-time theme, provider
 * and includes view models.
 */
using Report.Common.DesignTime;

namespace Report.AccountsReceivableTrends.DesignTime
{
    public class FilterViewModel : ViewModels.FilterViewModel
    {
        public FilterViewModel()
            : base(null, new ThemeSelectionViewModel(), new SelectProviderViewModel(), new IncludesViewModel())
        {
        }
    }
}
