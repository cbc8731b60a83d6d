/*
 * Code-behind for the report's filter view; it only loads its markup.
 */
using Report.Common.Views;

namespace Report.ScheduledProductionForecast.Views
{
    public partial class FilterView : FilterBaseView
    {
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
