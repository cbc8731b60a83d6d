/*
 * Takes a failed download's downloader and details, with a settable IsErrorFixed flag.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IDownloadErrorHandler
    {
        bool IsErrorFixed { get; set; }
        void ProcessDownloadError(IHttpDownloader httpDownloader, string packageDisplayName, string downloadURL, string fileName, string internalErrorText);
    }
}
