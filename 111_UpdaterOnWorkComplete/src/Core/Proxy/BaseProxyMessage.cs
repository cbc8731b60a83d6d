/*
 * Message-box helpers that show a box only while ShowOldForm is on. They report each message
 * through MessageShowFired with its EMessageTypes value, so a subscriber can react even when no
 * box appears. The overloads differ in the MessageBox options they pass.
 */
using System;
using System.Windows.Forms;

namespace Updater_OnWorkComplete.Core.Proxy
{
    public class BaseProxyMessage
    {
        /// <summary>
        /// The box is modal, so the event follows its closing, or fires at once when the box is
        /// suppressed.
        /// </summary>
        protected virtual void ShowMessageProxy(string error, string caption, MessageBoxIcon icon, MessageBoxOptions opt, EMessageTypes type)
        {
            if (OnCloseCoreProxy.Inst.ShowOldForm)
                MessageBox.Show(error, caption, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, opt);

            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
        }

        protected virtual void ShowMessageProxy(string error, string caption, EMessageTypes type)
        {
            if (OnCloseCoreProxy.Inst.ShowOldForm)
                MessageBox.Show(error, caption);

            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
        }

        /// <summary>
        /// Unlike the other overloads, this one raises the event only when no box is shown, and
        /// then returns OK as if the user accepted. A shown box returns the user's real choice
        /// instead.
        /// </summary>
        protected DialogResult ShowMessageProxy(string message, string title, MessageBoxButtons button, MessageBoxIcon icon, EMessageTypes type)
        {
            if (OnCloseCoreProxy.Inst.ShowOldForm)
                return MessageBox.Show(message, title, button, icon);
            else
                OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
            return System.Windows.Forms.DialogResult.OK;
        }

        protected void ShowMessageProxy(string message, EMessageTypes type)
        {
            if (OnCloseCoreProxy.Inst.ShowOldForm)
                MessageBox.Show(message);
            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
        }

        protected delegate void UpdateManagerMessageEventHandler(object sender, UpdateManagerMessageEventArgs e);
        protected event UpdateManagerMessageEventHandler MessageShowFired;

        protected virtual void OnMessageShowFired(UpdateManagerMessageEventArgs e)
        {
            if (MessageShowFired != null)
                MessageShowFired(this, e);
        }
    }

    public class UpdateManagerMessageEventArgs : EventArgs
    {
        public UpdateManagerMessageEventArgs(EMessageTypes type)
        {
            MessageType = type;
        }

        public EMessageTypes MessageType { get; private set; }
    }
}
