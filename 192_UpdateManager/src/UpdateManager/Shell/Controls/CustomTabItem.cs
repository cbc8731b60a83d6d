/*
 * Shows or hides a notification badge on a tab header when command messages arrive on the shared
 * internal message channel. The constructor subscribes to
 * MessageManager.Inst.InternalMessageReceived and starts with the badge collapsed. The handler
 * reacts only to "ShowTabNotification" and "HideTabNotification" commands, such as those sent by
 * UpdatesListViewModel.SendNotificationText. It sets the badge visibility from the command and
 * copies the message content into NotificationText.
 */
using System.Windows;
using System.Windows.Controls;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;

namespace UpdateManager.Shell.Controls
{
    public class CustomTabItem : TabItem
    {
        public CustomTabItem()
        {
            // Every instance subscribes to the same singleton, so each tab built from this control
            // gets the same notifications and shows the same badge.
            MessageManager.Inst.InternalMessageReceived += Inst_InternalMessageReceived;
            // Set locally because the registered default is Visible, which would show the badge
            // before any message arrives.
            NotificationTextVisibility = Visibility.Collapsed;
        }

        public static readonly DependencyProperty NotificationTextProperty = DependencyProperty.Register(
                                                                     "NotificationText", typeof (string),
                                                                     typeof (CustomTabItem),
                                                                     new PropertyMetadata(default(string)));
        
        public string NotificationText
        {
            get { return (string) GetValue(NotificationTextProperty); }
            set { SetValue(NotificationTextProperty, value); }
        }

        public static readonly DependencyProperty NotificationTextVisibilityProperty = DependencyProperty.Register(
                                                                     "NotificationTextVisibility", typeof(Visibility),
                                                                     typeof(CustomTabItem),
                                                                     new PropertyMetadata(Visibility.Visible));

        public Visibility NotificationTextVisibility
        {
            get { return (Visibility)GetValue(NotificationTextVisibilityProperty); }
            set { SetValue(NotificationTextVisibilityProperty, value); }
        }

        private void Inst_InternalMessageReceived(object sender, ChannelEventArgs e)
        {
            // Anything that is not an InternalMessageEnvelope with a CommandMessage body becomes
            // null here and is ignored.
            CommandMessage message = ((e.Message as InternalMessageEnvelope)?.Body as CommandMessage);
            if (message != null)
            {
                if (message.Command == "ShowTabNotification" || message.Command == "HideTabNotification")
                {
                    // A hide command still copies its Content, for example "0", so the text is
                    // updated even while it is collapsed.
                    NotificationTextVisibility = message.Command == "ShowTabNotification" ? Visibility.Visible : Visibility.Collapsed;
                    NotificationText = message.Content;
                }
            }
        }
    }
}
