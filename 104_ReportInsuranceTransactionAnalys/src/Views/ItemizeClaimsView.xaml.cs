/*
 * Code-behind for the itemize-claims control; its constructor only loads the XAML layout.
 */
using Report.Common.ViewModels;
using System.Windows.Controls;

namespace Report.InsuranceTransactionAnalysis.Views
{
    public partial class ItemizeClaimsView : UserControl
    {
        public ItemizeClaimsView()
        {
            InitializeComponent();
        }
    }
}
