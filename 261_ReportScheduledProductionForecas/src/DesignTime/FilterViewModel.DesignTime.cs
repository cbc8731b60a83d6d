/*
 * Gives the filter view model a parameterless constructor that passes null first and new child
 * view models for theme, provider, future date range and includes.
 */
using Report.Common.DesignTime;

namespace Report.ScheduledProductionForecast.DesignTime
{
	public class FilterViewModel : Report.ScheduledProductionForecast.ViewModels.FilterViewModel
	{
		public FilterViewModel() :
			base(null, new ThemeSelectionViewModel(), new SelectProviderViewModel(), new DateRangeFutureSelectionViewModel(), new IncludesViewModel())
		{ }
	}
}
