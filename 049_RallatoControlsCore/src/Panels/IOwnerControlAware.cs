/*
 * Declares one call that hands an implementer its owning Control.
 */
using System.Windows.Forms;

namespace Rallato.Controls.Core.Panels
{
    internal interface IOwnerControlAware
    {

        void SetOwnerControl(Control control);

    }

}
