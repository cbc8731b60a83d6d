/*
 * Download outcomes, including separate failures to start and to resume.
 */
namespace Rallato.Updater.Enums
{
    public enum DownloadStatus
    {
        NotAbleToStart,
        NotAbleToResume,
        Failed,
        Success
    }
}
