using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Ledger Colors Setup" dialog.
    /// </summary>
    public partial class LedgerColorsSetupPageView : UserControl
    {
        public LedgerColorsSetupPageView()
        {
            InitializeComponent();
            Tag = "Ledger Colors Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
