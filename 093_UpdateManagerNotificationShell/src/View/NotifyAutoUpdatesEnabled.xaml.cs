using System.Windows.Controls;
using UpdateManager.Notification.Shell.ViewModel;

namespace UpdateManager.Notification.Shell.View
{
    /// <summary>
    /// Interaction logic for NotifyAutoUpdatesEnabled.xaml
    /// </summary>
    public partial class NotifyAutoUpdatesEnabled : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyAutoUpdatesEnabled"/> class.
        /// </summary>
        public NotifyAutoUpdatesEnabled()
        {
            InitializeComponent();
            // The view model runs its process check at construction, so it reflects the moment the
            // control was created.
            DataContext = new NotifyAutoUpdatesEnabledViewModel();
        }
    }
}
