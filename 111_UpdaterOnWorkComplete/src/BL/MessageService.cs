/*
 * A shared singleton that routes user-facing messages: each message is logged, and a dialog is
 * shown only outside silent mode. Callers set the mode through IsSilentMode. In that mode, error
 * messages can set a pending-messages flag in the registry, and prompts return fixed answers
 * instead of waiting on the user.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using Updater_OnWorkComplete.Core.Proxy;

namespace Updater_OnWorkComplete.BL
{
    internal class MessageService : BaseProxyMessage
    {
        private static volatile MessageService instance;
        private static readonly object syncRoot = new object();

        private MessageService()
        {
        }

        /// <summary>
        /// Gets a singleton instance of the <see cref="MessageService"/>.
        /// </summary>
        public static MessageService Instance
        {
            get
            {
                // Double-checked locking: the volatile field plus the second null check under the
                // lock let concurrent first calls end up with one instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new MessageService();
                        }
                    }
                }

                return instance;
            }
        }

        public bool ShowDebugMsg { get; set; }

        public bool IsSilentMode { get; set; } // If false messages will be shown, if not messages will not be shown

        public void ShowDebugMessage(string theMessage)
        {
            // Does nothing unless ShowDebugMsg is set; then it logs, and shows a box only outside
            // silent mode.
            if (ShowDebugMsg)
            {
                this.LogMessage("DEBUG: " + theMessage);
                if (!IsSilentMode)
                {
                    MessageBox.Show(theMessage, "DEBUG: Pelnero Update Manager");
                }
            }
        }

        public void ShowDebugMessage(Exception e)
        {
            ShowDebugMessage("Exception with message: " + e.Message + "\nOccurred with stack trace: " + e.StackTrace);
        }

        public void ShowMessage(string theMessage)
        {
            this.LogMessage("RUNTIME: " + theMessage);
            if (!IsSilentMode)
            {
                MessageBox.Show(theMessage);
            }
        }

        public void ShowErrorMessage(string theMessage, string title, bool flagPendingMessage)
        {
            this.LogMessage("ERROR: " + theMessage);
            if (!IsSilentMode)
            {
                MessageBox.Show(theMessage, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // A silent error isn't seen, so the registry value "1" records that a message is
                // pending.
                if (flagPendingMessage)
                {
                    RegistryHelper.Instance.WriteRegistryObject(Registry.LocalMachine, "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\Install", "PendingMessages", "1");
                }
            }
        }

        public DialogResult ShowYesNoWarningMessage(string message, string title)
        {
            // With debug messages enabled, the dialog is shown even in silent mode.
            if (IsSilentMode && !ShowDebugMsg)
            {
                // This should never be called when in silent mode.
                // If it is it was probably accidental so just assume a Yes response.
                return DialogResult.Yes;
            }

            return MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        public DialogResult ShowRetryCancelWarningMessage(string message, string title)
        {
            // Silent mode always answers Cancel, which callers read as declining a retry.
            return IsSilentMode ? DialogResult.Cancel : MessageBox.Show(message, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
        }

        public bool IsRunningAsSystem()
        {
            bool result = false;

            try
            {
                // Any failure to read the current identity counts as not running as SYSTEM.
                result = WindowsIdentity.GetCurrent().IsSystem;
            }
            catch
            { }

            return result;
        }
    }
}
