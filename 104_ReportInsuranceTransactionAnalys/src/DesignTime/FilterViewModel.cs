/*
 * Design-time filter view model that passes null for all nine base constructor arguments. It then
 * fills every section property with its design-time child view model. CanClose and
 * CanSaveModifiedTheme are overridden to return true unconditionally.
 */
using Report.Common.DesignTime;
using Report.InsuranceTransactionAnalysis.ViewModels;

namespace Report.InsuranceTransactionAnalysis.DesignTime
{
    public class FilterViewModel : Report.InsuranceTransactionAnalysis.ViewModels.FilterViewModel
    {
        public FilterViewModel() : base(null, null, null, null, null, null, null, null, null)
        {
            BillingTypeData = new SelectBillingTypeViewModel();
            ProvidersData = new SelectProviderViewModel();
            ItemizeClaimsData = new ItemizeClaimsViewModel();
            SelectInsurancePlanTypeData = new SelectInsurancePlanTypeViewModel();
            InsuranceCarrierData = new SelectInsurancePlanViewModel();
            PaymentsDateData = new PaymentsDateSelectionViewModel();
            ClaimDateData = new ClaimDateViewModel();
        }

        public override bool CanClose => true;
        public override bool CanSaveModifiedTheme() => true;
    }
}
