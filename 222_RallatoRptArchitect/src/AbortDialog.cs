/*
 * Runs an AbortDlg on a new background STA thread with its own message loop, then forwards status,
 * abort checks, reset and close calls to it. RunAbortDialog must come first, because every other
 * method uses the dialog it creates.
 */
using System.Threading;
using System.Windows.Forms;

using Rallato.Shared.Nondb;

namespace Rallato.RptArchitect
{
public class AbortDialog : IAbortDlg
{ 

	AbortDlg _abortDlg;

	public AbortDialog() {}

	public void RunAbortDialog(int NumberOfCycles, string title)
	{
		_abortDlg = new AbortDlg(NumberOfCycles,title);
		Thread th = new Thread(new ThreadStart(_abortDlg.RunAbourtDlg));

		th.IsBackground = true;
   		th.SetApartmentState(ApartmentState.STA);
		th.Start();


	}
	public void UpdateStatus(string status)
	{
		_abortDlg.UpdateStatus(status);
	}
	public void CloseDialog()
	{
		_abortDlg.CloseDialog();
	}

	public bool UserAborted()
	{
		return _abortDlg.UserAborted();
	}
	public void ResetAbortDlg(int NumberOfCycles, string title)
	{
		_abortDlg.ResetAbortDlg(NumberOfCycles,title);
	}
}
}
