/*
 * Design-time includes view model that passes a null theme service to the base.
 */
using Report.ContinuingCareStatistics.ViewModels;

namespace Report.ContinuingCareStatistics.DesignTime
{
    public class IncludesViewModel : ViewModels.IncludesViewModel
    {
        public IncludesViewModel()
            :base(null)
        {
        }
    }
}
