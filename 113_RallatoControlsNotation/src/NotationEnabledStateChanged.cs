/*
 * Declares a callback that receives a Notation control and its new enabled state.
 */
using System.Windows.Forms;

namespace Rallato.Controls.Notation
{
    public delegate void NotationEnabledStateChanged(Notation control, bool enabled);
}
