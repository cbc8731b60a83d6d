/*
 * Shows a command message's Content in the DisplayText element. A null message leaves the text as
 * the XAML defines it, because the constructor returns right after InitializeComponent.
 */
using System.Windows.Controls;
using UpdateManager.Core.Communication.Messages;

namespace UpdateManager.Notification.Shell.View
{
    /// <summary>
    ///     Interaction logic for CommandMessageNotification.xaml
    /// </summary>
    public partial class CommandMessageNotification : UserControl
    {
        public CommandMessageNotification(CommandMessage message)
        {
            InitializeComponent();
            if (message == null) return;

            DisplayText.Text = message.Content;
        }
    }
}
