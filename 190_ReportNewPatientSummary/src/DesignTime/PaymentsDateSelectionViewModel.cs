/*
 * Design-time date selection view model that only passes null to its base constructor.
 */
namespace Report.NewPatientSummary.DesignTime
{
    public class PaymentsDateSelectionViewModel : ViewModels.PaymentsDateSelectionViewModel
    {
        public PaymentsDateSelectionViewModel()
            : base(null)
        {
        }
    }
}
