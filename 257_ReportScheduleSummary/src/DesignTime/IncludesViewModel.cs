/*
 * Design-time includes panel with fixed check values and no theme service.
 */
using Report.Common.Services;
using Report.ScheduleSummary.Models;
using Report.ScheduleSummary.ViewModels;

namespace Report.ScheduleSummary.DesignTime
{
	public class IncludesViewModel : ViewModels.IncludesViewModel
	{
		public IncludesViewModel() : base(null)
		{
			// These run after the base constructor and its ApplyTheme, so they take precedence.
			IsProductionAdjustmentsIncluded = true;
			IsProviderSectionsIncluded = true;
			IsHelpTextIncluded = true;
			IsDoubleTimeIncluded = false;
		}
	}
}
