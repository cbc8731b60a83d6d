/*
 * Design-time includes view model that calls the real constructor with a null theme service and
 * newly built design-time child selections.
 */
using Report.ProviderAging.ViewModels;
using Report.Common.DesignTime;

namespace Report.ProviderAging.DesignTime
{
    public class IncludesViewModel : ViewModels.IncludesViewModel
    {
        public IncludesViewModel()
            : base(null, new PatientRangeSelectionViewModel(), new TransactionsByViewModel(), new AgingDateSelectionViewModel())
        {
        }
    }
}
