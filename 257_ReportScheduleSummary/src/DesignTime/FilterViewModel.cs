using Report.Common.DesignTime;
using Report.ScheduleSummary.Models;
using Report.ScheduleSummary.ViewModels;

namespace Report.ScheduleSummary.DesignTime
{
	public class FilterViewModel : ViewModels.FilterViewModel
	{
		/// <summary>
		/// Passes null for the theme service and plain sub-view models, for use by the designer.
		/// </summary>
		public FilterViewModel() : base(null, new ThemeSelectionViewModel(), new SelectProviderViewModel(), new DateRangeSelectionViewModel(), new TransactionsByViewModel(), new IncludesViewModel())
		{
		}
	}
}
