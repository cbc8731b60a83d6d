using Report.Common.Views;

namespace Report.AdjustmentSummary.View
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : FilterBaseView
    {
        /// <summary>
        /// Filter view hosting the date range selection.
        /// </summary>
        public FilterView()
        {
            this.InitializeComponent();
        }
    }
}
