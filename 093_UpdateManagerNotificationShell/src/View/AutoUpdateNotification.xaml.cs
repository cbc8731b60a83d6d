/*
 * Code-behind for a notification control. Each message-specific constructor loads the XAML and
 * sets an AutoUpdateNotificationViewModel built from that message as the DataContext. The
 * parameterless constructor only loads the XAML and leaves the DataContext unset.
 */
using System.Windows.Controls;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Utils;
using UpdateManager.Notification.Shell.ViewModel;

namespace UpdateManager.Notification.Shell.View
{
    /// <summary>
    /// Interaction logic for AutoUpdateNotification.xaml
    /// </summary>
    public partial class AutoUpdateNotification : UserControl
    {
        public AutoUpdateNotification()
        {
            InitializeComponent();
        }

        public AutoUpdateNotification(GenericMessage<UpdatingProcessInfo> message)
        {
            InitializeComponent();
            DataContext = new AutoUpdateNotificationViewModel(message);
        }
 
        public AutoUpdateNotification(GenericMessage<CloseModulesRequest> message)
        {
            InitializeComponent();
            DataContext = new AutoUpdateNotificationViewModel(message);
        }
    }
}
