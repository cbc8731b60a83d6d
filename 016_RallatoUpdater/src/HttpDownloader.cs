using System;
using System.IO;
using System.Net;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// Downloads update packages over HTTP into a file, reporting the percentage done; a resumed
    /// download asks for the rest of a partly downloaded file (Range header).
    /// </summary>
    public class HttpDownloader : IHttpDownloader
    {
        private const int BufferSize = 81920;

        public event UpdateProgressPercentDone DownloadPercentDoneEvent;

        public bool IsUnlocked => true;
        public bool VerboseLogging { get; set; }
        public string SessionLogFilename { get; set; }
        public int LastStatus { get; private set; }
        public string LastErrorText { get; private set; } = string.Empty;

        public bool Download(string url, string filename) => Download(url, filename, out _) == DownloadStatus.Success;

        public DownloadStatus Download(string url, string filename, out string internalErrorMessage)
        {
            return Get(url, filename, false, out internalErrorMessage);
        }

        public bool ResumeDownload(string url, string filename) => ResumeDownload(url, filename, out _) == DownloadStatus.Success;

        public DownloadStatus ResumeDownload(string url, string filename, out string internalErrorMessage)
        {
            return Get(url, filename, true, out internalErrorMessage);
        }

        private DownloadStatus Get(string url, string filename, bool resume, out string internalErrorMessage)
        {
            internalErrorMessage = string.Empty;
            long existing = resume && File.Exists(filename) ? new FileInfo(filename).Length : 0;
            HttpWebResponse response;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                if (existing > 0)
                {
                    request.AddRange(existing);
                }
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception ex)
            {
                LastStatus = (int)(((ex as WebException)?.Response as HttpWebResponse)?.StatusCode ?? 0);
                LastErrorText = internalErrorMessage = ex.Message;
                Log(url + ": " + ex.Message);
                return resume ? DownloadStatus.NotAbleToResume : DownloadStatus.NotAbleToStart;
            }

            try
            {
                using (response)
                using (var input = response.GetResponseStream())
                using (var output = new FileStream(filename, response.StatusCode == HttpStatusCode.PartialContent ? FileMode.Append : FileMode.Create))
                {
                    LastStatus = (int)response.StatusCode;
                    long done = response.StatusCode == HttpStatusCode.PartialContent ? existing : 0;
                    long total = response.ContentLength > 0 ? response.ContentLength + done : -1;
                    var buffer = new byte[BufferSize];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        DownloadPercentDoneEvent?.Invoke(new UpdateProgressPercentDoneEventArgs
                        {
                            Sender = this,
                            ProgressUseMarqueeStyle = total <= 0,
                            PercentDone = total > 0 ? (int)(done * 100 / total) : 0
                        });
                    }
                }
                Log(url + ": downloaded to " + filename);
                return DownloadStatus.Success;
            }
            catch (Exception ex)
            {
                LastErrorText = internalErrorMessage = ex.Message;
                Log(url + ": " + ex.Message);
                return DownloadStatus.Failed;
            }
        }

        private void Log(string text)
        {
            if (VerboseLogging && !string.IsNullOrEmpty(SessionLogFilename))
            {
                try { File.AppendAllText(SessionLogFilename, DateTime.Now + " " + text + Environment.NewLine); } catch { }
            }
        }

        public void Dispose()
        {
        }
    }
}
