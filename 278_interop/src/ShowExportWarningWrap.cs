/*
 * Shows the export warning dialog; it takes no input and returns no result.
 */
using System.Windows.Forms;
using Rallato.Shared;
using Rallato.Shared.Forms;

public class ShowExportWarningWrap
{
    public void ShowExportWarning()
    {
        ExportWarning.ShowExportWarningDialog();
    }
}
