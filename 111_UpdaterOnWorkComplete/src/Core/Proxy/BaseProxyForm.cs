/*
 * Form base whose ShowDialog returns OK without showing anything when ShowOldForm is off; because
 * it hides rather than overrides, only calls through this type get that.
 */
using System.Windows.Forms;

namespace Updater_OnWorkComplete.Core.Proxy
{
    public class BaseProxyForm : Form, IHasProxyForm
    {
        public EFormIDs FormID { get; protected set; }        
            
        public new DialogResult ShowDialog()
        {
            if (OnCloseCoreProxy.Inst.ShowOldForm)
                return base.ShowDialog();
            else
                return System.Windows.Forms.DialogResult.OK;
        }
    }
}
