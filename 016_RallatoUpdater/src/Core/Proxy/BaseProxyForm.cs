/*
 * Makes a Windows Forms dialog either show itself or defer to a subscriber. Each instance
 * registers with the shared CoreUpdateManagerProxy when it is constructed. ShowDialog shows the
 * real form only when the proxy's ShowOldForm flag is set; otherwise it raises FormShowDialogFired
 * with the form's ID.
 */
using Rallato.Updater.MiscClasses;
using System.Windows.Forms;

namespace Rallato.Updater.Core.Proxy
{
    public class BaseProxyForm : Form, IHasProxyForm
    {
        public BaseProxyForm()
        {
            CoreUpdateManagerProxy.Inst.AddForm(this);
        }

        public InstallationInfo InfoObj { get; protected set; }
        public EFormIDs FormID { get; protected set; }

        public event UpdateManagerFormsEventHandler FormShowDialogFired;

        /// <summary>
        /// This hides Form.ShowDialog with `new` rather than overriding it, so the redirect applies
        /// only when the call is made through a BaseProxyForm-typed reference. In the event path it
        /// returns OK at once, without any user choice.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (CoreUpdateManagerProxy.Inst.ShowOldForm)
                return base.ShowDialog();
            OnFormShowDialogFired(new UpdateManagerFormsEventArgs(FormID));
            return DialogResult.OK;
        }

        protected virtual void OnFormShowDialogFired(UpdateManagerFormsEventArgs e)
        {
            FormShowDialogFired?.Invoke(this, e);
        }
    }
}
