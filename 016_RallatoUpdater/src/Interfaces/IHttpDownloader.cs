/*
 * Downloads files over HTTP, with resume support, progress events and status fields from the last
 * attempt; it must be disposed.
 */
using System;
using Rallato.Updater.Enums;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater.Interfaces
{
    public interface IHttpDownloader : IDisposable
    {
        event UpdateProgressPercentDone DownloadPercentDoneEvent;
        bool IsUnlocked { get; }
        bool VerboseLogging { get; set; }
        string SessionLogFilename { get; set; }
        int LastStatus { get; }
        string LastErrorText { get; }

        bool Download(string url, string filename);
        /// <summary>
        /// This overload returns a DownloadStatus and an error text instead of a plain success
        /// flag.
        /// </summary>
        DownloadStatus Download(string url, string filename, out string internalErrorMessage);
        bool ResumeDownload(string url, string filename);
        DownloadStatus ResumeDownload(string url, string filename, out string internalErrorMessage);
    }
}
