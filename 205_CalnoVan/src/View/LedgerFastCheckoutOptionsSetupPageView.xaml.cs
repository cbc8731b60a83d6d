using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Ledger Fast Checkout Options Setup" dialog.
    /// </summary>
    public partial class LedgerFastCheckoutOptionsSetupPageView : UserControl
    {
        public LedgerFastCheckoutOptionsSetupPageView()
        {
            InitializeComponent();
            Tag = "Ledger Fast Checkout Options Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
