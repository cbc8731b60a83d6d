/*
 * Code-behind for the includes options control; it only loads its markup.
 */
using System.Windows.Controls;

namespace Report.ScheduledProductionForecast.Views
{
    public partial class IncludesView : UserControl
    {
        public IncludesView()
        {
            InitializeComponent();
        }
    }
}
