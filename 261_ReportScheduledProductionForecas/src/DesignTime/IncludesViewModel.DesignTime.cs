/*
 * Gives the includes view model a parameterless constructor that passes null to its base.
 */
namespace Report.ScheduledProductionForecast.DesignTime
{
	public class IncludesViewModel : Report.ScheduledProductionForecast.ViewModels.IncludesViewModel
	{
		public IncludesViewModel() : base(null) { }
	}
}
