using System.Windows.Forms;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Asks before the warning about missed automatic database exports is turned off (086's
    /// maintenance tab): Yes turns it off.
    /// </summary>
    public static class DisableExportWarning
    {
        public static DialogResult ShowDisableExportWarningDialog()
        {
            return MessageBox.Show(
                "Without this warning, no one is told when the automatic database export has not run, and the practice may be left without a recent copy of its data.\r\n\r\nDo you want to turn the warning off?",
                "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }
    }
}
