namespace Report.DailyProviderTransactions.DesignTime
{
    using Report.DailyProviderTransactions.ViewModels;

    /// <summary>
    /// The design time view model to use for the <see cref="TransactionsDatedView"/> view for set of daily provider transactions report.
    /// </summary>
    public class TransactionsDatedViewModel : ViewModels.TransactionsDatedViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionsDatedViewModel"/> class.
        /// </summary>
        public TransactionsDatedViewModel()
            : base(null)
        {
        }
    }
}
