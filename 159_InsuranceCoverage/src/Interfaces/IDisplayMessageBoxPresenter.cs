/*
 * Puts message box display behind an interface. The five overloads follow
 * System.Windows.Forms.MessageBox.Show argument sets, from message alone up to a default button,
 * and each returns the resulting DialogResult.
 */
using System.Windows.Forms;

namespace InsuranceCoverage.Interfaces
{
    public interface IDisplayMessageBoxPresenter
    {
        DialogResult Display(string message);
        DialogResult Display(string message, string caption);

        DialogResult Display(string message, string caption, MessageBoxButtons buttons);

        DialogResult Display(string message, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon);

        DialogResult Display(string message, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
    }
}
