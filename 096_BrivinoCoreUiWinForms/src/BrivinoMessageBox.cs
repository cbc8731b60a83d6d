/*
 * Shows Windows Forms message boxes but speaks in the Brivino button, icon and result enums. The
 * MessageDetails overloads fold the action step into the text with BuildMessage, use Title as the
 * caption and hand off to the string overloads. Those cast the enums through
 * BrivinoToFormsConverter and cast the returned DialogResult back through FormsToBrivinoConverter.
 */
using System.Windows.Forms;
using Brivino.Core.Entities;
using BrivinoDialogResult = Brivino.Core.UI.BrivinoDialogResult;
using BrivinoMessageBoxButtons = Brivino.Core.UI.BrivinoMessageBoxButtons;
using BrivinoMessageBoxIcon = Brivino.Core.UI.BrivinoMessageBoxIcon;

namespace Brivino.Core.Ui.WinForms
{
    public static class BrivinoMessageBox
    {
        public static void Show(MessageDetails messageDetails)
        {
            // Shows only the default OK button and returns nothing, so use a buttons overload when
            // the caller needs the user's choice.
            MessageBox.Show(BuildMessage(messageDetails), messageDetails.Title);
        }

        public static BrivinoDialogResult Show(MessageDetails messageDetails, BrivinoMessageBoxButtons buttons)
        {
            return Show(BuildMessage(messageDetails), messageDetails.Title, buttons);
        }

        public static BrivinoDialogResult Show(MessageDetails messageDetails, BrivinoMessageBoxButtons buttons,
            BrivinoMessageBoxIcon icon)
        {
            return Show(BuildMessage(messageDetails), messageDetails.Title, buttons, icon);
        }

        public static BrivinoDialogResult Show(string message, string caption, BrivinoMessageBoxButtons buttons,
            BrivinoMessageBoxIcon icon)
        {
            var result = MessageBox.Show(message, caption, BrivinoToFormsConverter.Buttons(buttons),
                BrivinoToFormsConverter.Icon(icon));
            return FormsToBrivinoConverter.Result(result);
        }

        public static BrivinoDialogResult Show(string message, string caption, BrivinoMessageBoxButtons buttons)
        {
            var result = MessageBox.Show(message, caption, BrivinoToFormsConverter.Buttons(buttons));
            return FormsToBrivinoConverter.Result(result);
        }

        public static BrivinoDialogResult Show(string message, string caption)
        {
            var result = MessageBox.Show(message, caption);
            return FormsToBrivinoConverter.Result(result);
        }

        public static BrivinoDialogResult Show(string message)
        {
            var result = MessageBox.Show(message);
            return FormsToBrivinoConverter.Result(result);
        }

        private static string BuildMessage(MessageDetails details)
        {
            // details must not be null. With Message "Save failed" and ActionStep "Retry later",
            // the text is "Save failed", a blank line, then "Retry later". A null, empty or
            // whitespace-only step leaves Message as it is.
            return string.IsNullOrWhiteSpace(details.ActionStep)
                ? details.Message
                : string.Format("{0}\r\n\r\n{1}", details.Message, details.ActionStep);
        }
    }
}
