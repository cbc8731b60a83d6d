/*
 * Declares the callback types for download status changes and update progress.
 */
namespace Rallato.Updater.MiscClasses
{
    public delegate void FileStatusChanged(DownloadArgs da);
    public delegate void UpdateProgressPercentDone(UpdateProgressPercentDoneEventArgs ea);
}
