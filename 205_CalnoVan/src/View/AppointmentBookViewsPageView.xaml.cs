using System.Windows.Controls;

namespace CalnoVan.View
{
    /// <summary>
    /// Wizard page listing the appointment book views (APPTBOOK View1 to View12).
    /// </summary>
    public partial class AppointmentBookViewsPageView : UserControl
    {
        public AppointmentBookViewsPageView()
        {
            InitializeComponent();
            Tag = "Appointment Book Views Setup";
        }
    }
}
