/*
 * Code-behind for a WPF options user control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Report.InsurancePaymentSummary.Views
{
    /// <summary>
    /// Interaction logic for InsurancePaymentSummaryOptionsView.xaml
    /// </summary>
    public partial class InsurancePaymentSummaryOptionsView : UserControl
    {
        public InsurancePaymentSummaryOptionsView()
        {
            InitializeComponent();
        }
    }
}
