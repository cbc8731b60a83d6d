/*
 * Packs message-box text, title, buttons, icon and default button into MessageDetails, which
 * MessageProvider hands to a WinForms MessageBox.
 */
using System.Windows.Forms;

namespace Rallato.Common.Forms
{
    public class MessageDetails
    {
        public string Text { get; set; }

        public string Title { get; set; }

        public MessageBoxButtons Buttons { get; set; }

        public MessageBoxDefaultButton DefaultButton { get; set; }

        public MessageBoxIcon Icon { get; set; }
    }

    public class MessageProvider : IMessageProvider
    {
        public DialogResult Show(MessageDetails details)
        {
            // Blocks until the box closes and returns the chosen button's result.
            return MessageBox.Show(details.Text, details.Title, details.Buttons, details.Icon, details.DefaultButton);
        }
    }
}
