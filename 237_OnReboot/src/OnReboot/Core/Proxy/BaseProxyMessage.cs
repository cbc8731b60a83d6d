using System;
using System.Windows.Forms;

namespace OnReboot.Core.Proxy
{
    public class BaseProxyMessage
    {
        /// <summary>
        /// Shows the message proxy.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="opt">The opt.</param>
        protected virtual void ShowMessageProxy(string error, string caption, MessageBoxIcon icon, MessageBoxOptions opt, EMessageTypes type)
        {
            if (OnRebootCoreProxy.Inst.ShowOldForm)
                System.Windows.Forms.MessageBox.Show(error, caption, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, opt);

            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
        }

        /// <summary>
        /// Shows the message proxy.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="caption">The caption.</param>
        protected virtual void ShowMessageProxy(string error, string caption, EMessageTypes type)
        {
            if (OnRebootCoreProxy.Inst.ShowOldForm)
                System.Windows.Forms.MessageBox.Show(error, caption);

            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
        }

        /// <summary>
        /// Shows the message proxy.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        protected DialogResult ShowMessageProxy(string message, string title, MessageBoxButtons button, MessageBoxIcon icon, EMessageTypes type)
        {
            if (OnRebootCoreProxy.Inst.ShowOldForm)
                return MessageBox.Show(message, title, button, icon);

            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
            // Without old forms, every button choice reads as OK.
            return DialogResult.OK;
        }

        /// <summary>
        /// Shows the message proxy.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void ShowMessageProxy(string message, EMessageTypes type)
        {
            if (OnRebootCoreProxy.Inst.ShowOldForm)
                MessageBox.Show(message);

            OnMessageShowFired(new UpdateManagerMessageEventArgs(type));
        }


        protected event UpdateManagerMessageEventHandler MessageShowFired;
        protected virtual void OnMessageShowFired(UpdateManagerMessageEventArgs e)
        {
            MessageShowFired?.Invoke(this, e);
        }

        protected delegate void UpdateManagerMessageEventHandler(object sender, UpdateManagerMessageEventArgs e);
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
