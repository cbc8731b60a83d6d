using System.Windows.Forms;
using BlastASAP.Core.Dialogs;
using Rallato.Shared;

public class LaunchFillAppointmentWrap
{
    public void LaunchFillAppointmentDlg()
    {
        // Opens the fill-appointment view with no arguments.
        BlastAsapMainView.LaunchBlastAsapMainView();
    }
}
