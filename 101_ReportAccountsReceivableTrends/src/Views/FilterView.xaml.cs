/*
 * Code-behind for the filter view; it only loads the XAML-defined components.
 */
using Report.Common.Views;

namespace Report.AccountsReceivableTrends.Views
{
    public partial class FilterView : FilterBaseView
    {
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
