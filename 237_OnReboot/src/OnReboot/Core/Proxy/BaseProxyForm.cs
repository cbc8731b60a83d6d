/*
 * Shows forms only when the proxy's ShowOldForm is set. Show and ShowDialog here hide the Form
 * methods rather than override them.
 */
using System.Windows.Forms;

namespace OnReboot.Core.Proxy
{
    public class BaseProxyForm : Form, IHasProxyForm
    {
        public EFormIDs FormID { get; protected set; }

        public new DialogResult ShowDialog()
        {
            if (OnRebootCoreProxy.Inst.ShowOldForm)
                return base.ShowDialog();

            return DialogResult.OK;
        }

        public new void Show()
        {
            if (OnRebootCoreProxy.Inst.ShowOldForm)
                base.Show();
        }
    }
}
