/*
 * Code-behind that hands a list of update items to the view by wrapping it in an
 * UpdatesNotificationViewModel set as the DataContext. The parameterless constructor loads the
 * XAML with no DataContext.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Notification.Shell.ViewModel;

namespace UpdateManager.Notification.Shell.View
{
    /// <summary>
    ///     Interaction logic for UpdatesNotification.xaml
    /// </summary>
    public partial class UpdatesNotification : UserControl
    {
        public UpdatesNotification()
        {
            InitializeComponent();
        }

        public UpdatesNotification(List<UpdateItem> updates)
        {
            InitializeComponent();
            DataContext = new UpdatesNotificationViewModel(updates);
        }
    }
}
