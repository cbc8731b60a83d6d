using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// The updater's messages. Shown in message boxes; in silent mode nothing is shown: each message
    /// goes to the log and is kept (product registry, Install\PendingMessagesText) with the flag
    /// Install\PendingMessages = 1, so that the next interactive run shows it once. A question asked
    /// in silent mode answers no.
    /// </summary>
    public class MessageService : IMessageService
    {
        private const string Caption = "Pelnero Update Manager";
        private readonly IIocContainer container;
        private readonly bool isSilentMode;

        public MessageService(IIocContainer container, bool isSilentMode)
        {
            this.container = container;
            this.isSilentMode = isSilentMode;
        }

        public void ShowError(string error) => Show(error, Caption, MessageBoxIcon.Error);

        public void ShowWarning(string messageText, string caption) => Show(messageText, caption, MessageBoxIcon.Warning);

        public void ShowInfo(string messageText, string caption) => Show(messageText, caption, MessageBoxIcon.Information);

        public void ShowInfo(string messageText) => Show(messageText, Caption, MessageBoxIcon.Information);

        public bool AskRetry(string messageText) => Ask(messageText, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry;

        public bool AskRetryCritical(string messageText) => Ask(messageText, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry;

        public void ShowMessage(string msg, MessageBoxIcon icon) => Show(msg, Caption, icon);

        public void ShowMessage(string messageText) => Show(messageText, Caption, MessageBoxIcon.None);

        public bool YesNo(string messageText, MessageBoxIcon icon) => Ask(messageText, MessageBoxButtons.YesNo, icon) == DialogResult.Yes;

        public void LogMessage(string msg)
        {
            container.ResolveDefaultLogger()?.LogThis(msg, false);
        }

        /// <summary>
        /// Shows what a silent run kept, with the support phone number, and clears it.
        /// </summary>
        public void AcknowledgeMessagesFromPreviousSilentRun(string phone)
        {
            var registry = container.ResolveRegistryHelper();
            var pending = registry.GetProductRegistryValue("Install", "PendingMessagesText", string.Empty, true);
            if (!string.IsNullOrEmpty(pending))
            {
                MessageBox.Show("The last automatic update run reported:\n\n" + pending + "\n\nIf this problem persists contact Support at " + phone + ".",
                    Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            registry.DeleteProductRegistryObject(Registry.LocalMachine, "Install", "PendingMessagesText");
        }

        private void Show(string text, string caption, MessageBoxIcon icon)
        {
            if (isSilentMode)
            {
                KeepForNextRun(text);
                return;
            }
            MessageBox.Show(text, caption ?? Caption, MessageBoxButtons.OK, icon);
        }

        private DialogResult Ask(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (isSilentMode)
            {
                KeepForNextRun(text);
                return DialogResult.No;
            }
            return MessageBox.Show(text, Caption, buttons, icon);
        }

        private void KeepForNextRun(string text)
        {
            LogMessage(text);
            var registry = container.ResolveRegistryHelper();
            var pending = registry.GetProductRegistryValue("Install", "PendingMessagesText", string.Empty, true);
            registry.SetProductRegistryObject(Registry.LocalMachine, "Install", "PendingMessagesText", string.IsNullOrEmpty(pending) ? text : pending + "\n" + text);
            registry.SetProductRegistryObject(Registry.LocalMachine, "Install", "PendingMessages", "1");
        }
    }
}
