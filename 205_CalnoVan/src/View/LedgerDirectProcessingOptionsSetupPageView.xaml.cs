using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Ledger Direct Processing Options Setup" dialog.
    /// </summary>
    public partial class LedgerDirectProcessingOptionsSetupPageView : UserControl
    {
        public LedgerDirectProcessingOptionsSetupPageView()
        {
            InitializeComponent();
            Tag = "Ledger Direct Processing Options Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
