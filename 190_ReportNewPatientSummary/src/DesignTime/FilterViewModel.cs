/*
 * Builds the filter view model with all seven base constructor arguments null, then assigns a
 * design-time sub view model to each section.
 */
using Report.Common.DesignTime;
using Report.NewPatientSummary.ViewModels;

namespace Report.NewPatientSummary.DesignTime
{
	class FilterViewModel : Report.NewPatientSummary.ViewModels.FilterViewModel
	{
		public FilterViewModel() : base(null, null, null, null, null, null, null)
		{
			ProvidersData = new SelectProviderViewModel();
			BillingTypesData = new SelectBillingTypeViewModel();
            IncludedData = new IncludedViewModel();
			FirstVisitDateData = new PaymentsDateSelectionViewModel();
			// This design-time version starts with all three referral flags on.
			IncludeNewPatientsData = new IncludeNewPatientsViewModel();
		}
	}
}
