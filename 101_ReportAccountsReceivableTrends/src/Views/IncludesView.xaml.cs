using System.Windows.Controls;

namespace Report.AccountsReceivableTrends.Views
{
    /// <summary>
    /// Interaction logic for IncludesView.xaml
    /// </summary>
    public partial class IncludesView : UserControl
    {
        /// <summary>
        /// The view has no code of its own; all state comes through bindings in the XAML to
        /// IncludesViewModel.
        /// </summary>
        public IncludesView()
        {
            InitializeComponent();
        }
    }
}
