/*
 * Gives the designer a parameterless aging date view model by passing a null theme service to the
 * real constructor.
 */
using Report.ProviderAging.ViewModels;

namespace Report.ProviderAging.DesignTime
{
    public class AgingDateSelectionViewModel : ViewModels.AgingDateSelectionViewModel
    {
        public AgingDateSelectionViewModel()
            : base(null)
        {
        }
    }
}
