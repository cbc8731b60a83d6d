using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Preferences - Print Setup" dialog.
    /// </summary>
    public partial class PreferencesPrintSetupPageView : UserControl
    {
        public PreferencesPrintSetupPageView()
        {
            InitializeComponent();
            Tag = "Preferences - Print Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
