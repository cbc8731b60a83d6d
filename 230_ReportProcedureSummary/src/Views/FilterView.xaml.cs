using Report.ProcedureSummary.ViewModels;
using System.Windows;

namespace Report.ProcedureSummary.Views
{
    /// <summary>
    ///   Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView
    {
        /// <summary>
        /// Code-behind only loads the XAML.
        /// </summary>
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
