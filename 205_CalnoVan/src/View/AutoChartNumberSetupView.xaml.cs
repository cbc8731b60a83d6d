using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Auto Chart Number Setup" dialog.
    /// </summary>
    public partial class AutoChartNumberSetupView : UserControl
    {
        public AutoChartNumberSetupView()
        {
            InitializeComponent();
            Tag = "Auto Chart Number Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
