namespace Report.DailyProviderTransactions.DesignTime
{
    using ViewModels;

    /// <summary>
    /// The design time view model to use for the <see cref="DailyProviderTransactionsOptionsView"/> view for set of daily provider transactions report.
    /// </summary>
    public class DailyProviderTransactionsOptionsViewModel : ViewModels.DailyProviderTransactionsOptionsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DailyProviderTransactionsOptionsViewModel"/> class.
        /// </summary>
        public DailyProviderTransactionsOptionsViewModel()
            : base(null)
        {
        }
    }
}
