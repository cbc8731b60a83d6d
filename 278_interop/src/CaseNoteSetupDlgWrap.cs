/*
 * Opens the case note template setup by having the controller factory build a controller and then
 * running it.
 */
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Shared;
using Rallato.Controls.TxPresenter.Controllers;

public class CaseNoteSetupDlgWrap
{
    public void LaunchCaseNoteTemplateSetupDlg()
    {
        var controller = CaseNoteTemplateController.Factory.Make();
        controller.Execute();
    }
}
