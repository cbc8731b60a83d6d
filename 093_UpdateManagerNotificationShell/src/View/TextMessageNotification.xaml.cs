/*
 * Shows a text message's Content in DisplayText. Both the parameterless constructor and a null
 * message leave the text as the XAML defines it, since InitializeComponent always runs first.
 */
using System.Windows.Controls;
using UpdateManager.Core.Communication.Messages;

namespace UpdateManager.Notification.Shell.View
{
    /// <summary>
    ///     Interaction logic for TextMessageNotification.xaml
    /// </summary>
    public partial class TextMessageNotification : UserControl
    {
        public TextMessageNotification()
        {
            InitializeComponent();
        }

        public TextMessageNotification(TextMessage message)
        {
            InitializeComponent();
            if (message == null) return;

            DisplayText.Text = message.Content;
        }
    }
}
