/*
 * The includes checkboxes of the filter. Each flag is a ThemeProperty, and its name matches a
 * ReportTheme option. The constructor calls ApplyTheme through the given theme service.
 */
using Report.Common.Properties;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.ScheduleSummary.ViewModels
{
	public class IncludesViewModel : SettingsSelectionBaseViewModel
	{
		private bool _isProductionAdjustmentsIncluded;
		private bool _isProviderSectionsIncluded;
		private bool _isHelpTextIncluded;
		private bool _isDoubleTimeIncluded;

		public IncludesViewModel(IFilterThemeService filterThemeService) : base(filterThemeService)
		{
			// ApplyTheme runs before any derived constructor body, so subclasses that set flags
			// afterwards override it.
			ApplyTheme();
		}

		[ThemeProperty]
		public bool IsProductionAdjustmentsIncluded
		{
			get { return _isProductionAdjustmentsIncluded; }
			set { SetValue(ref _isProductionAdjustmentsIncluded, value, nameof(IsProductionAdjustmentsIncluded)); }
		}

		[ThemeProperty]
		public bool IsProviderSectionsIncluded
		{
			get { return _isProviderSectionsIncluded; }
			set { SetValue(ref _isProviderSectionsIncluded, value, nameof(IsProviderSectionsIncluded)); }
		}

		[ThemeProperty]
		public bool IsHelpTextIncluded
		{
			get { return _isHelpTextIncluded; }
			set { SetValue(ref _isHelpTextIncluded, value, nameof(IsHelpTextIncluded)); }
		}

		[ThemeProperty]
		public bool IsDoubleTimeIncluded
		{
			get { return _isDoubleTimeIncluded; }
			set { SetValue(ref _isDoubleTimeIncluded, value, nameof(IsDoubleTimeIncluded)); }
		}
	}
}
