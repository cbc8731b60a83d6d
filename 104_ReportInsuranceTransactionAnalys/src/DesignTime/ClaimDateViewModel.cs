/*
 * Design-time claim date view model that passes null to the base constructor and preselects the
 * SentReceived range.
 */
using Report.InsuranceTransactionAnalysis.Models;
using Report.InsuranceTransactionAnalysis.ViewModels;

namespace Report.InsuranceTransactionAnalysis.DesignTime
{
    public class ClaimDateViewModel : Report.InsuranceTransactionAnalysis.ViewModels.ClaimDateViewModel
    {
        public ClaimDateViewModel() : base(null)
        {
            ClaimDateRange = ClaimDateRange.SentReceived;
        }
    }
}
