using OnReboot.Core.Proxy;
using System;
using System.Linq;
using System.Windows.Forms;
using Updater_ReplaceOnReboot.BL;
using Microsoft.Win32;
using System.Security.Principal;

namespace OnReboot.BL
{
    /// <summary>
    ///     Message serivce to show debug messages (if requested)
    ///     and message box prompts
    /// 
    /// /// This is a SINGLETON
    /// </summary>
    internal class MessageService : BaseProxyMessage
    {
        /// <summary>
        /// The constructor is private, so the only way to get an instance is the Instance property.
        /// </summary>
        private MessageService()
        {/*Protects creation.*/}

        static object syncRoot = new Object();
        private static volatile MessageService instance;

        public static MessageService Instance
        {
            get
            {
                // Double-checked locking: the volatile field together with the lock ensures only
                // one instance is ever created when threads race.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new MessageService();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Getter/Setter to decide if we should show a debug message
        /// </summary>
        public bool ShowDebugMsg { get; set; }

        /// <summary>
        /// Getter/Setter to decide if we need to supress messages from being presented
        /// </summary>
        public bool IsSilentMode { get; set; }

        /// <summary>
        ///     Brings up a debug message that is tagged with the word "DEBUG"
        ///     if the ShowDebugMsg flag has been set to true
        /// </summary>
        /// <param name="theMessage">Message to show</param>
        public void ShowDebugMessage(string theMessage)
        {
            //Just return if the user doesn't intend ton seeing debug messages.
            if (ShowDebugMsg == false) return;

            // The message is logged whenever debug is on, even in silent mode. Only the dialog is
            // suppressed in silent mode.
            LogExt.LogMessage(this, "DEBUG: " + theMessage);
            if (!IsSilentMode)
            {
                MessageBox.Show(theMessage, "DEBUG: Pelnero Update Manager");
            }
        }

        /// <summary>
        ///     A helper function that shows the exception details if
        ///     ShowDebugMessages is enabled.
        /// </summary>
        /// <param name="e">Exception to show</param>
        public void ShowDebugMessage(Exception e)
        {
            this.ShowDebugMessage(
                "Exception with message: " + e.Message +
                "\nOccurred with stack trace: " + e.StackTrace
                );
        }

        /// <summary>
        ///     Method that brings up a dialog
        /// </summary>
        /// <param name="theMessage">The message to display to the user</param>
        public void ShowMessage(string theMessage)
        {
            LogExt.LogMessage(this, "RUNTIME: " + theMessage);
            if (IsSilentMode == false)
            {
                MessageBox.Show(theMessage);
            }
        }

        /// <summary>
        ///     Brings up a simple error message dialog with the given message
        /// </summary>
        /// <param name="theMessage">The message to show</param>
        /// <param name="title">Title for the dialog box</param>
        /// <param name="flagPendingMessage">Determine if we wish to write an output to a registry to be displayed after the next launch of the PelneroLauncher.exe</param>
        public void ShowErrorMessage(string theMessage, string title, bool flagPendingMessage)
        {
            LogExt.LogMessage(this, "ERROR: " + theMessage);
            if (IsSilentMode == false)
            {
                MessageBox.Show(theMessage, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (flagPendingMessage)
            {
                RegistryHelper.Instance.WriteRegistryObject(Registry.LocalMachine, "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\Install", "PendingMessages", "1");
            }
        }

        /// <summary>
        ///     Shows a Yes/No type of dialog box with the given Message and Title
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public DialogResult ShowYesNoWarningMessage(string message, string title)
        {
            // Debug mode forces the prompt to show even in silent mode. With no prompt at all, the
            // answer defaults to Yes.
            if (IsSilentMode == false || ShowDebugMsg == true)
            {
                return MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            else
            {
                return DialogResult.Yes;
            }
        }

        /// <summary>
        /// Method that Shows the Retry/Cancel Warning.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public DialogResult ShowRetryCancelWarningMessage(string message, string title)
        {
            if (!IsSilentMode)
            {
                return (MessageBox.Show(message, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning));
            }
            else
            {
                // In silent mode Cancel is returned, so a retry loop stops instead of repeating
                // forever.
                return (DialogResult.Cancel);
            }
        }

        /// <summary>
        /// Method the checks if OnReboot Execution Context Identity is System.
        /// This is a special case before ViX is huge priority and OnReboot will mimic Pelnero Update Manager behavior,
        /// when it is running as SYSTEM under ViX and making changes with HKCU will change HKCU for SYSTEM user, this can
        /// be even wors than missing changes. That is way OnReboot will just skip write\change activity for HKCU mapped object.
        /// </summary>
        /// <returns></returns>
        public bool IsRunningAsSystem()
        {
            bool resultFlag = false;
            try
            {
                // Any failure while querying the identity is treated as not running as SYSTEM.
                resultFlag = WindowsIdentity.GetCurrent().IsSystem;
            }
            catch { }

            return resultFlag;
        }
    }
}
