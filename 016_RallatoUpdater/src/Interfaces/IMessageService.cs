/*
 * Shows errors, warnings, info and questions to the user, logs messages, and acknowledges messages
 * left by an earlier silent run.
 */
using System.Windows.Forms;

namespace Rallato.Updater.Interfaces
{
    public interface IMessageService
    {
        void ShowError(string error);
        void ShowWarning(string messageText, string caption);
        void ShowInfo(string messageText, string caption);
        void ShowInfo(string messageText);
        /// <summary>
        /// AskRetry and AskRetryCritical return the user's choice as a bool.
        /// </summary>
        bool AskRetry(string messageText);
        bool AskRetryCritical(string messageText);
        void ShowMessage(string msg, MessageBoxIcon icon);
        void ShowMessage(string messageText);
        bool YesNo(string messageText, MessageBoxIcon icon);
        void LogMessage(string msg);

        void AcknowledgeMessagesFromPreviousSilentRun(string phone);
    }
}
