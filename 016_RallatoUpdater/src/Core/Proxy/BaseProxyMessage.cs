/*
 * Routes user-facing messages to a modal message box, to subscribers of MessageShowFired, or to
 * both, depending on the shared proxy's ShowOldForm flag.
 */
using System.Windows.Forms;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater.Core.Proxy
{
    public class BaseProxyMessage
    {
        /// <summary>
        /// Errors always reach subscribers. When ShowOldForm is set, the message box is shown first
        /// and blocks until it is dismissed, and the event still fires afterwards.
        /// </summary>
        public virtual void ShowMessageProxy(string error, string caption, MessageBoxIcon icon, EMessageTypes type)
        {
            if (CoreUpdateManagerProxy.Inst.ShowOldForm)
                MessageBox.Show(error, caption, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
            OnMessageShowFired(new UpdateManagerMessageEventArgs(error, caption, type));
        }

        /// <summary>
        /// Notifications fire only when ShowOldForm is off. In message-box mode they are dropped
        /// entirely.
        /// </summary>
        public virtual void NotifyMessageProxy(string title, string caption)
        {
            if (!CoreUpdateManagerProxy.Inst.ShowOldForm)
                OnMessageShowFired(new UpdateManagerMessageEventArgs(title, caption, EMessageTypes.Notification));
        }

        public virtual void NotifyMessageProxy(string title)
        {
            NotifyMessageProxy(title, string.Empty);
        }

        public delegate void UpdateManagerMessageEventHandler(object sender, UpdateManagerMessageEventArgs e);

        public event UpdateManagerMessageEventHandler MessageShowFired;

        protected virtual void OnMessageShowFired(UpdateManagerMessageEventArgs e)
        {
            MessageShowFired?.Invoke(this, e);
        }
    }
}
