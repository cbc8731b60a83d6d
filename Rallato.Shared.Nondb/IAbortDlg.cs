namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// A progress dialog that a long job (printing, building a report) shows on its own thread and
    /// that the user can abort; implemented by 098's and 222's AbortDialog.
    /// </summary>
    public interface IAbortDlg
    {
        void RunAbortDialog(int NumberOfCycles, string title);
        void UpdateStatus(string status);
        void CloseDialog();
        bool UserAborted();
        void ResetAbortDlg(int NumberOfCycles, string title);
    }
}
