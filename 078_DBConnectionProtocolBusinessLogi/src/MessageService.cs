using System.Windows.Forms;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    /// <summary>
    /// Shows the messages of the certificate renewal to the user in message boxes.
    /// </summary>
    public class MessageService : IMessageService
    {
        private const string CAPTION = "Database Connection Certificates";

        public void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowInfoMessage(string message)
        {
            MessageBox.Show(message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult ShowSslUacWarning()
        {
            return MessageBox.Show("OpenSSL could not be started: access was denied.\r\n\r\nAllow it to run with administrative rights, then press Retry.",
                                   CAPTION, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
        }
    }
}
