/*
 * Code-behind that only loads the XAML layout of the inactive-filters control.
 */
using System.Windows.Controls;
using SignatureManager.Entities;

namespace SignatureManager.Views
{
    public partial class InactiveFiltersView : UserControl
    {
        public InactiveFiltersView()
        {
            InitializeComponent();
        }
    }
}
