/*
 * Keeps the serial number given at construction and passes it to the help-about form; the extended
 * dialog takes no arguments.
 */
using Rallato.Shared;
using Rallato.Controls;
using Rallato.Shared.Forms;

public class HelpAboutFormWrap
{
    private string serialNum;

    public HelpAboutFormWrap(string serialNum)
    {
        this.serialNum = serialNum;
    }

    public void ShowHelpAboutForm()
    {
        HelpAboutForm.Launch(serialNum);
    }

    public void ShowHelpAboutDocForm()
    {
        HelpAboutForm.LaunchExtendedDlg();
    }
}
