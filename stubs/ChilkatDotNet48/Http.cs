// Stand-in for Chilkat's Http (278's NETWRAP_Web_DownloadFile). Chilkat's components work only once
// unlocked with a purchased code; no code is valid for this stand-in, so UnlockComponent refuses and the
// caller downloads nothing, as with a locked component. Download and ResumeDownload hand on to WebClient.
using System;
using System.Net;

namespace Chilkat
{
    public class Http
    {
        private bool unlocked;

        public bool VerboseLogging { get; set; }

        public int LastStatus { get; private set; }

        public string LastErrorText { get; private set; } = string.Empty;

        public bool UnlockComponent(string unlockCode)
        {
            unlocked = false;
            LastErrorText = "Component is not unlocked.";
            return unlocked;
        }

        public bool Download(string url, string localFilePath)
        {
            if (!unlocked)
                return false;
            try
            {
                using (var client = new WebClient())
                    client.DownloadFile(url, localFilePath);
                LastStatus = 200;
                return true;
            }
            catch (WebException ex)
            {
                LastStatus = (int)((ex.Response as HttpWebResponse)?.StatusCode ?? 0);
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool ResumeDownload(string url, string localFilePath)
        {
            return Download(url, localFilePath);
        }
    }
}
