using System.Windows.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The warning that the last automatic database export did not finish (RallatoData.inf [AutoDbCopy]
    /// Started is still set, as 086's Export tab reads it), unless the practice turned the warning off
    /// ([AutoDbCopy] DisableWarning = 1, see DisableExportWarning).
    /// </summary>
    public static class ExportWarning
    {
        /// <summary>Shows the warning where it applies; answers whether it was shown.</summary>
        public static bool ShowExportWarningDialog()
        {
            if (RegFuncs.GetInfString("AutoDbCopy", "Started", string.Empty).Length == 0 || RegFuncs.ReadInfInt("AutoDbCopy", "DisableWarning", 0) == 1)
                return false;
            MessageBox.Show("The last automatic database export did not finish, so the practice may be left without a recent copy of its data.\r\n\r\nCheck the export in Server Administration (Export/Restore).",
                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    }
}
