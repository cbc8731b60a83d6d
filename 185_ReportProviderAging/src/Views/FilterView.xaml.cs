/*
 * Code-behind whose constructor only loads the XAML-defined filter layout.
 */
using Report.Common.Views;
using System.Windows;

namespace Report.ProviderAging.Views
{
    public partial class FilterView : FilterBaseView
    {
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
