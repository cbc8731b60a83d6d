/*
 * Code-behind for the filter view; the constructor only loads the XAML layout.
 */
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using System.Windows.Controls;

namespace Report.InsuranceTransactionAnalysis.Views
{
    public partial class FilterView
    {
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
