/*
 * Design-time filter view model: passes a null theme service and parameterless sub view models to
 * the real constructor.
 */
using Report.ContinuingCareStatistics.ViewModels;
using Report.Common.DesignTime;

namespace Report.ContinuingCareStatistics.DesignTime
{
    public class FilterViewModel : ViewModels.FilterViewModel
    {
        public FilterViewModel()
            :base(null, new ThemeSelectionViewModel(), new IncludesViewModel(), new SelectProviderViewModel(), new CCSelectionViewModel())
        {
        }
    }
}
