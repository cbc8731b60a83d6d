/*
 * Shows WPF message boxes while callers use Brivino's own button, icon and result types. The
 * converter classes map these to and from WPF values by numeric cast. The MessageDetails overloads
 * first merge the message and its action step into one text and use the title as caption. The
 * string overloads pass their text to WPF as given.
 */
using Brivino.Core.Entities;
using Brivino.Core.UI;
using System.Windows;

namespace Brivino.Core.Ui.Wpf
{
    public static class BrivinoMessageBox
    {
        /// <summary>
        /// The dialog result is discarded, and WPF's default OK button is shown with no icon.
        /// </summary>
        public static void Show(MessageDetails messageDetails)
            => MessageBox.Show(BuildMessage(messageDetails), messageDetails.Title);

        public static BrivinoDialogResult Show(MessageDetails messageDetails, BrivinoMessageBoxButtons buttons)
            => Show(BuildMessage(messageDetails), messageDetails.Title, buttons);

        public static BrivinoDialogResult Show(MessageDetails messageDetails, BrivinoMessageBoxButtons buttons, BrivinoMessageBoxIcon icon)
            => Show(BuildMessage(messageDetails), messageDetails.Title, buttons, icon);

        public static BrivinoDialogResult Show(string message, string caption, BrivinoMessageBoxButtons buttons, BrivinoMessageBoxIcon icon)
            => WpfToBrivinoConverter.Result(MessageBox.Show(message, caption, BrivinoToWpfConverter.Buttons(buttons), BrivinoToWpfConverter.Icon(icon)));

        public static BrivinoDialogResult Show(string message, string caption, BrivinoMessageBoxButtons buttons)
            => WpfToBrivinoConverter.Result(MessageBox.Show(message, caption, BrivinoToWpfConverter.Buttons(buttons)));

        public static BrivinoDialogResult Show(string message, string caption)
            => WpfToBrivinoConverter.Result(MessageBox.Show(message, caption));

        public static BrivinoDialogResult Show(string message)
            => WpfToBrivinoConverter.Result(MessageBox.Show(message));

        private static string BuildMessage(MessageDetails details)
        {
            // The action step is added below a blank line only when it has visible text. For
            // example, "Save failed" and "Retry" give "Save failed\r\n\r\nRetry".
            if(!string.IsNullOrWhiteSpace(details.ActionStep))
            {
                return $"{details.Message}\r\n\r\n{details.ActionStep}";
            }
            return details.Message;
        }
    }
}
