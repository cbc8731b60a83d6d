/*
 * Builds the adjustment summary filter view model with no arguments for design-time use, passing a
 * null theme service and new design-time child view models to the real constructor.
 */
using Report.Common.DesignTime;

namespace Report.AdjustmentSummary.DesignTime
{
    internal class FilterViewModel : ViewModels.FilterViewModel
    {
        public FilterViewModel() : base(
            null,
            new ThemeSelectionViewModel(),
            new DateRangeFiscalSelectionViewModel(),
            new SelectProviderViewModel(),
            new SelectBillingTypeViewModel(),
            new TransactionsByViewModel(),
            new IncludesViewModel())
        { }
    }
}
