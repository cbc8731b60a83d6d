using System.Windows;

using Report.Common.Views;

namespace Report.PaymentSummary.View
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : FilterBaseView
    {
        /// <summary>
        /// Filter panel view; its layout comes from the XAML.
        /// </summary>
        public FilterView()
        {
            this.InitializeComponent();
        }
    }
}
