/*
 * Top-level filter view model. It holds the provider, transactions-by, included-sections and
 * date-range child view models and passes the theme service, theme selection and help topic to
 * FilterBaseViewModel. GetOptionsData turns the resulting theme into the ReportOptionsData that
 * the report later reads.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.PracticeGoalsAnalysis.Models;

namespace Report.PracticeGoalsAnalysis.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        /// <summary>
        /// Every child arrives by constructor injection; the theme service type is one of the
        /// interfaces FilterModule binds to its shared instance.
        /// </summary>
        public FilterViewModel(IFilterThemeService<IThemeEngineTheme> themeService,
            SelectProviderViewModel providersData, ThemeSelectionViewModel themesData,
            TransactionsByViewModel transactionsByData, IncludedViewModel includedData, ProductionsDateSelectionViewModel productionsDateSelectionData) : base(themeService, themesData, HelpTopic.PracticeGoalsAnalysis)
        {
            ProvidersData = providersData;

            TransactionsByData = transactionsByData;

            IncludedData = includedData;

            ProductionsDateSelectionData = productionsDateSelectionData;
        }

        private SelectProviderViewModel _providersData;
        public SelectProviderViewModel ProvidersData
        {
            get => _providersData;
            set => SetValue(ref _providersData, value);
        }


        private TransactionsByViewModel _transactionsByData;
        public TransactionsByViewModel TransactionsByData
        {
            get => _transactionsByData;
            set => SetValue(ref _transactionsByData, value);
        }


        private IncludedViewModel _includedData;
        public IncludedViewModel IncludedData
        {
            get => _includedData;
            set => SetValue(ref _includedData, value);
        }

        /// <summary>
        /// The backing field name differs from the property it serves, so edit the two together.
        /// </summary>
        private ProductionsDateSelectionViewModel _transactionsDateSelectionData;
        public ProductionsDateSelectionViewModel ProductionsDateSelectionData
        {
            get => _transactionsDateSelectionData;
            set => SetValue(ref _transactionsDateSelectionData, value);
        }


        /// <summary>
        /// Both help URLs are empty strings; the screen's help topic is
        /// HelpTopic.PracticeGoalsAnalysis, passed to the base constructor.
        /// </summary>
        protected override string MainHelpCanadaURL => "";

        protected override string MainHelpUsUrl => "";

        /// <summary>
        /// Compiles the parameters selected on this filter view into a serializable ReportOptionsData object
        /// </summary>
        /// <returns></returns>
        public override object GetOptionsData()
        {
            // Options come only from the built theme, not from reading the children directly; the
            // as cast passes null if BuildTheme returns another type.
            return new ReportOptionsData(BuildTheme() as ReportTheme);
        }
    }
}
