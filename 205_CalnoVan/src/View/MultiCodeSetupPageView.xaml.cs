/*
 * Names the Multi-Code setup page and passes its `WfHost` to the view model declared in XAML, then
 * sets that view model's frame.
 */
using System.Drawing.Printing;
using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for MultiCodeSetupPageView.xaml
    /// </summary>
    public partial class MultiCodeSetupPageView : UserControl
    {
        public MultiCodeSetupPageView()
        {
            InitializeComponent();

            // The casts rely on the XAML having already set DataContext to a
            // `MultiCodeSetupViewModel`, which is also used as an `EmbeddedPageViewModelBase`.
            Tag = "Multi-Code Setup";
            ((MultiCodeSetupViewModel) DataContext).SetupNativeWindow(WfHost);
            ((EmbeddedPageViewModelBase) DataContext).SetFrame(0, 605, new Margins(0,5,0,5));
        }
    }
}
