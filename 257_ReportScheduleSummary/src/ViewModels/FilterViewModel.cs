/*
 * The filter panel for this report. It holds the provider, date range, transactions-by and
 * includes sub-view models, and raises change notification through SetValue when one is replaced.
 * The theme service and help topic go to the base class. GetOptionsData builds a theme from the
 * current selections and copies it into a ReportOptionsData, which the data layer uses as its
 * query options.
 */
using Ninject;
using Report.Common.Models;
using Report.Common.Properties;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.ScheduleSummary.Models;

namespace Report.ScheduleSummary.ViewModels
{
	public class FilterViewModel : FilterBaseViewModel
	{
		private SelectProviderViewModel _selectProviderData;
		private DateRangeSelectionViewModel _dateRangeSelectionData;
		private TransactionsByViewModel _transactionsByData;
		private IncludesViewModel _includesData;

		public FilterViewModel(IFilterThemeService<ReportTheme> filterThemeService, ThemeSelectionViewModel themeSelectionViewModel, SelectProviderViewModel selectProviderViewModel, DateRangeSelectionViewModel dateRangeSelectionViewModel, TransactionsByViewModel transactionsByViewModel, IncludesViewModel includesViewModel) : base(filterThemeService, themeSelectionViewModel, Rallato.Common.Helpers.HelpTopic.ScheduleSummaryReport)
		{
			SelectProviderData = selectProviderViewModel;
			DateRangeSelectionData = dateRangeSelectionViewModel;
			TransactionsByData = transactionsByViewModel;
			IncludesData = includesViewModel;
		}

		public SelectProviderViewModel SelectProviderData
		{
			get { return _selectProviderData; }
			set { SetValue(ref _selectProviderData, value, nameof(SelectProviderData)); }
		}

		public DateRangeSelectionViewModel DateRangeSelectionData
		{
			get { return _dateRangeSelectionData; }
			set { SetValue(ref _dateRangeSelectionData, value, nameof(DateRangeSelectionData)); }
		}

		public TransactionsByViewModel TransactionsByData
		{
			get { return _transactionsByData; }
			set { SetValue(ref _transactionsByData, value, nameof(TransactionsByData)); }
		}

		public IncludesViewModel IncludesData
		{
			get { return _includesData; }
			set { SetValue(ref _includesData, value, nameof(IncludesData)); }
		}

		/// <summary>
		/// Both help URLs are empty strings.
		/// </summary>
		protected override string MainHelpCanadaURL => string.Empty;
		protected override string MainHelpUsUrl => string.Empty;

		public override object GetOptionsData()
		{
			// If the built theme is not a ReportTheme, the as cast passes null to the constructor.
			return new ReportOptionsData(ThemeService.BuildFromCurrent() as ReportTheme);
		}
	}
}
