using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Practice Definitions" dialog.
    /// </summary>
    public partial class PracticeDefinitionsPageView : UserControl
    {
        public PracticeDefinitionsPageView()
        {
            InitializeComponent();
            Tag = "Practice Definitions";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
