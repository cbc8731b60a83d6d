using System.Windows.Controls;

namespace Report.ContinuingCareStatistics.Views
{
    /// <summary>
    /// Interaction logic for IncludesView.xaml
    /// </summary>
    public partial class IncludesView : UserControl
    {
        #region Constructor
        /// <summary>
        /// This constructor initializes the component.
        /// </summary>
        public IncludesView()
        {
            // Loads the markup, which holds only the month-count numeric input.
            InitializeComponent();
        }
        #endregion


    }
}
