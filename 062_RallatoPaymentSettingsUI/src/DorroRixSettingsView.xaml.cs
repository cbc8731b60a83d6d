/*
 * A user control whose only code-behind step loads its XAML layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Rallato.PaymentSettings.UI
{
    public partial class DorroRixSettingsView : UserControl
    {
        public DorroRixSettingsView()
        {
            InitializeComponent();
        }
    }
}
