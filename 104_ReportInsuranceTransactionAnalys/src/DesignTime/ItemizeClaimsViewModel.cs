/*
 * Design-time itemize-claims view model that only passes null to the base constructor.
 */
using Report.InsuranceTransactionAnalysis.ViewModels;

namespace Report.InsuranceTransactionAnalysis.DesignTime
{
    public class ItemizeClaimsViewModel : Report.InsuranceTransactionAnalysis.ViewModels.ItemizeClaimsViewModel
    {
        public ItemizeClaimsViewModel() : base(null)
        {
            
        }
    }
}
