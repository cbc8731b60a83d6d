using Report.Common.Views;

namespace Report.ContinuingCareStatistics.Views
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : FilterBaseView
    {
        #region Constructor

        /// <summary>
        /// This constructor initializes the component.
        /// </summary>
        public FilterView()
        {
            // Loads the markup; the view adds no behaviour beyond FilterBaseView.
            InitializeComponent();
        }

        #endregion
    }
}
