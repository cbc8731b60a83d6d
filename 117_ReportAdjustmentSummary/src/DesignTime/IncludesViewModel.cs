/*
 * Lets the includes view model be created with no arguments and a null theme service.
 */
namespace Report.AdjustmentSummary.DesignTime
{
    internal class IncludesViewModel : ViewModels.IncludesViewModel
    {
        public IncludesViewModel() : base(null) { }
    }
}
