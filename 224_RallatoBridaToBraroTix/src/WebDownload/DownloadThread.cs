/*
 * Runs one blocking web download and reports the outcome through events. DownloadThread holds a
 * URL and a version string, and DownloadWebUpdate hands the URL to WebDownload.Download, then
 * passes the returned bytes and the version to CompleteCallback. DownloadInfo is the per-request
 * state that WebDownload threads through its asynchronous callbacks.
 */
using System.Collections;
using System.Net;
using System.Threading;
using Rallato.BridaTo.BraroTix;

namespace Rallato.BridaTo.BraroTix.WebDownload
{
    public class DownloadThread
    {
        // Event handlers
        public event DownloadCompleteHandler CompleteCallback = null;
        public event DownloadProgressHandler ProgressCallback = null;

        private string m_updateVersion = string.Empty;
        private string m_downloadUrl = string.Empty;

        public DownloadThread(string a_downloadURL, string a_updateVersion)
        {
            this.DownloadUrl = a_downloadURL;
            m_updateVersion = a_updateVersion;
        }

        // Thread Method needed for handling the download
        public void DownloadWebUpdate()
        {
            // With no completion handler or an empty URL, nothing is downloaded and no callback
            // fires. If the download fails, Download returns null, so the handler receives null
            // bytes.
            if ((CompleteCallback != null) && (this.DownloadUrl != ""))
            {
                WebDownload webDownload = new WebDownload();

                // It does all the major work!
                byte[] returnData = webDownload.Download(this.DownloadUrl, ProgressCallback);

                // Send the result back to the base class
                CompleteCallback.Invoke(returnData, m_updateVersion);
            }
        }

        public string DownloadUrl
        {
            get
            {
                return m_downloadUrl;
            }
            set
            {
                m_downloadUrl = value;
            }
        }


    }

    public class DownloadInfo
    {
        /// <summary>
        /// Each BeginRead in WebDownload asks for 1024 bytes into BufferRead, so this size must not
        /// be smaller than that.
        /// </summary>
        const int BufferSize = 1024;

        public byte[] BufferRead;
        public bool useFastBuffers;
        public byte[] dataBufferFast;
        public ArrayList dataBufferSlow;
        public int dataLength;
        public int bytesProcessed;
        public WebRequest Request;
        public System.IO.Stream ResponseStream;
        public DownloadProgressHandler ProgressCallback;

        public DownloadInfo()
        {
            this.BufferRead = new byte[BufferSize];
            this.Request = null;
            this.dataLength = -1;
            this.bytesProcessed = 0;
            // Data starts in the fixed-size array. WebDownload moves it to the growing
            // dataBufferSlow list when Content-Length is missing or the body outgrows it.
            this.useFastBuffers = true;
        }
    }

}
