/*
 * Opens the print appointment book view through its static launcher.
 */
using Rallato.Shared;
using Rallato.ApptBook;
using Rallato.ApptBook.API.HelperForms;

public class PrintApptBookViewDlgWrap
{
    public void LaunchPrintApptBookViewDlg()
    {
        PrintApptBookView.Launch();
    }
}
