using Report.Common.Views;

namespace Report.ScheduleSummary.Views
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : FilterBaseView
    {
        /// <summary>
        /// Layout and behaviour come from the XAML and FilterBaseView.
        /// </summary>
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
