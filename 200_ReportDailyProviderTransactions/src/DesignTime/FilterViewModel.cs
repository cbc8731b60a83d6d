namespace Report.DailyProviderTransactions.DesignTime
{
    /// <summary>
    /// The String Filters design time view model.
    /// </summary>
    public class FilterViewModel : ViewModels.FilterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModel"/> class.
        /// </summary>
        public FilterViewModel() : base(null, null, null, null, null, null, null)
        {
        }

        /// <inheritdoc />
        public override bool CanClose => true;
    }
}
