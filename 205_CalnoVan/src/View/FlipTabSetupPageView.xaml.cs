using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Appointment Book Flip Tab Setup" dialog.
    /// </summary>
    public partial class FlipTabSetupPageView : UserControl
    {
        public FlipTabSetupPageView()
        {
            InitializeComponent();
            Tag = "Appointment Book Flip Tab Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
