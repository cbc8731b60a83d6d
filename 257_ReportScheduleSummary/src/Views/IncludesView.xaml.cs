using System.Windows.Controls;

namespace Report.ScheduleSummary.Views
{
    /// <summary>
    /// Interaction logic for IncludesView.xaml
    /// </summary>
    public partial class IncludesView : UserControl
    {
        /// <summary>
        /// All behaviour is defined in the XAML markup.
        /// </summary>
        public IncludesView()
        {
            InitializeComponent();
        }
    }
}
