/*
 * Design-time payments-date view model that only passes null to the base constructor.
 */
using Report.InsuranceTransactionAnalysis.ViewModels;

namespace Report.InsuranceTransactionAnalysis.DesignTime
{
    public class PaymentsDateSelectionViewModel : Report.InsuranceTransactionAnalysis.ViewModels.PaymentsDateSelectionViewModel
    {
        public PaymentsDateSelectionViewModel() : base(null)
        {
        }
    }
}
