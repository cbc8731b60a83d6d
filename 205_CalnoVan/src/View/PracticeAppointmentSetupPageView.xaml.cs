using System.Windows.Controls;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page hosting the native "Practice Appointment Setup" dialog.
    /// </summary>
    public partial class PracticeAppointmentSetupPageView : UserControl
    {
        public PracticeAppointmentSetupPageView()
        {
            InitializeComponent();
            Tag = "Practice Appointment Setup";
            ((EmbeddedPageViewModelBase)DataContext).SetupNativeWindow(WfHost);
        }
    }
}
