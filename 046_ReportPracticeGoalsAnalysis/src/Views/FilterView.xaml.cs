using System.Windows;
using System.Windows.Controls;

namespace Report.PracticeGoalsAnalysis.Views
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView
    {
        /// <summary>
        /// All layout and behaviour come from the shared filter base view.
        /// </summary>
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
