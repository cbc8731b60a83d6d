/*
 * Parameterless design-time filter view model that calls the real constructor with a null theme
 * service and newly built design-time child view models.
 */
using Report.Common.DesignTime;
using Report.ProviderAging.Models;
using Report.ProviderAging.ViewModels;

namespace Report.ProviderAging.DesignTime
{
    public class FilterViewModel : ViewModels.FilterViewModel
    {
        public FilterViewModel()
            : base(null, new ThemeSelectionViewModel(), new SelectProviderViewModel(), new SelectBillingTypeViewModel(), new IncludesViewModel())
        {
        }
    }
}
