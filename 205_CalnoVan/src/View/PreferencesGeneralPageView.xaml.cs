using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Preferences - General" dialog.
    /// </summary>
    public partial class PreferencesGeneralPageView : UserControl
    {
        public PreferencesGeneralPageView()
        {
            InitializeComponent();
            Tag = "Preferences - General";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
