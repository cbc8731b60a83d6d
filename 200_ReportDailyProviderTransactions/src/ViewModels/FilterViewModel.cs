/*
 * Assembles the report's filter screen from five child view models: options, billing types,
 * providers, transaction grouping and transaction date. The theme service, theme selection and
 * help topic go to FilterBaseViewModel. The children arrive through the constructor and are stored
 * through private setters that call SetValue. GetOptionsData turns the built theme into the
 * ReportOptionsData that is passed on as the report options.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.DailyProviderTransactions.Models;

namespace Report.DailyProviderTransactions.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        public FilterViewModel(IFilterThemeService<DailyProviderTransactionsReportTheme> themeService,
                               ThemeSelectionViewModel themeSelectionData,
                               DailyProviderTransactionsOptionsViewModel optionsData,
                               SelectBillingTypeViewModel selectBillingTypeData,
                               SelectProviderViewModel providersData,
                               TransactionsByViewModel transactionsByData,
                               TransactionsDatedViewModel transactionsDatedData)
            : base(themeService, themeSelectionData, HelpTopic.DailyProviderTransactions)
        {
            OptionsData = optionsData;
            SelectBillingTypeData = selectBillingTypeData;
            ProvidersData = providersData;
            TransactionsByData = transactionsByData;
            TransactionsDatedData = transactionsDatedData;
        }


        /// <summary>
        /// The Canada and US properties return the same help page, so both regions open one topic.
        /// </summary>
        protected override string MainHelpCanadaURL => "pelnero.chm::/Pelnero_overview.htm";

        protected override string MainHelpUsUrl => "pelnero.chm::/Pelnero_overview.htm";

        private TransactionsDatedViewModel _transactionsDatedData;
        /// <summary>
        /// The setters are private, so the child view models can only be replaced from inside this
        /// class; the constructor sets them once.
        /// </summary>
        public TransactionsDatedViewModel TransactionsDatedData
        {
            get { return _transactionsDatedData; }
            private set { SetValue(ref _transactionsDatedData, value); }
        }

        private TransactionsByViewModel _transactionsByData;
        public TransactionsByViewModel TransactionsByData
        {
            get { return _transactionsByData; }
            private set { SetValue(ref _transactionsByData, value); }
        }

        private DailyProviderTransactionsOptionsViewModel _optionsData;
        public DailyProviderTransactionsOptionsViewModel OptionsData
        {
            get { return _optionsData; }
            private set { SetValue(ref _optionsData, value); }
        }

        private SelectBillingTypeViewModel _selectBillingTypeData;
        public SelectBillingTypeViewModel SelectBillingTypeData
        {
            get { return _selectBillingTypeData; }
            private set { SetValue(ref _selectBillingTypeData, value); }
        }


        private SelectProviderViewModel _providersData;
        public SelectProviderViewModel ProvidersData
        {
            get { return _providersData; }
            private set { SetValue(ref _providersData, value); }
        }

        public override object GetOptionsData()
        {
            // BuildTheme's result is cast with as, so a theme of any other type reaches
            // ReportOptionsData as null instead of throwing here.
            return new ReportOptionsData(BuildTheme() as DailyProviderTransactionsReportTheme);
        }
    }
}
