// Missing from the tree: plain message boxes behind IMessageService.
namespace ClearDatabaseCorruptionWarning.BusinessLogic
{
    using System.Windows.Forms;
    using Interfaces;

    /// <summary>
    /// Message service class
    /// </summary>
    public class MessageService : IMessageService
    {
        private const string Caption = "Clear Database Corruption Warning";

        public void ShowWarningMessage(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowInformationMessage(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
