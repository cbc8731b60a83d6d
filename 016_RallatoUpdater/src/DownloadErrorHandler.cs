using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// After a failed package download: logs it and offers to retry; a retry resumes the download.
    /// The error counts as fixed once a resumed download succeeds.
    /// </summary>
    public class DownloadErrorHandler : IDownloadErrorHandler
    {
        private readonly InstallationInfo installationInfo;

        public DownloadErrorHandler(InstallationInfo installationInfo)
        {
            this.installationInfo = installationInfo;
        }

        public bool IsErrorFixed { get; set; }

        public void ProcessDownloadError(IHttpDownloader httpDownloader, string packageDisplayName, string downloadURL, string fileName, string internalErrorText)
        {
            var messageService = installationInfo.IocContainer.ResolveMessageService();
            messageService.LogMessage($"Download of {packageDisplayName} from {downloadURL} failed: {internalErrorText}");
            IsErrorFixed = false;
            while (!IsErrorFixed && messageService.AskRetry($"The download of \"{packageDisplayName}\" failed:\n{internalErrorText}\n\nRetry the download?"))
            {
                IsErrorFixed = httpDownloader.ResumeDownload(downloadURL, fileName, out internalErrorText) == DownloadStatus.Success;
            }
        }
    }
}
