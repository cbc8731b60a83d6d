/*
 * Shows a message described by MessageDetails and returns the WinForms DialogResult.
 */
using System.Windows.Forms;

namespace Rallato.Common.Forms
{
    public interface IMessageProvider
    {
        DialogResult Show(MessageDetails details);
    }
}
