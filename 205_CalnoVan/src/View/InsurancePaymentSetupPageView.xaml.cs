using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Insurance Payment Setup" dialog.
    /// </summary>
    public partial class InsurancePaymentSetupPageView : UserControl
    {
        public InsurancePaymentSetupPageView()
        {
            InitializeComponent();
            Tag = "Insurance Payment Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
