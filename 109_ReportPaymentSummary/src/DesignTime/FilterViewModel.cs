using Report.Common.DesignTime;
using Report.PaymentSummary.ViewModels;

namespace Report.PaymentSummary.DesignTime
{
    /// <summary>
    /// This view model is used by the designer to display design time data in filter user interface
    /// </summary>
    internal class FilterViewModel : PaymentSummary.ViewModels.FilterViewModel
    {
        /// <summary>
        /// Passes null as the first dependency, so design-time code must not rely on it; the other
        /// child view models are the design-time versions with sample data.
        /// </summary>
        public FilterViewModel() 
            : base(null, new ThemeSelectionViewModel(), new DateRangeFiscalSelectionViewModel(),
                   new SelectProviderViewModel(), new SelectBillingTypeViewModel(), new TransactionsByViewModel(), 
                   new IncludesViewModel())
        {
        }
    }
}
