using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix.WebDownload
{

    public class WebDownload
    {
       private const int BUFFER_SIZE = 1024;

        public ManualResetEvent allDone = new ManualResetEvent(false);

        public byte[] Download(string url, DownloadProgressHandler progressCB)
        {
            // download the file...
            // Reset the event so that we let the function know that we may not be done...
            allDone.Reset();

            // get a webrequest based on the url passed in...
            WebRequest webRequest = WebRequest.Create(new Uri(url));

            // and stuff it into an object...for the async routines...
            DownloadInfo di = new DownloadInfo();
            di.Request = webRequest;
            di.ProgressCallback += progressCB;

            // Start the asynchronous request.
            webRequest.BeginGetResponse(new AsyncCallback(ResponseCallback), di);
            // wait for the engine to call Set()...
            allDone.WaitOne();

            // turn the collected bytes into a byte array...
            if (di.useFastBuffers)
                return di.dataBufferFast;
            else
            {
                Byte[] temp = new Byte[di.dataBufferSlow.Count];
                for (int i = 0; i < di.dataBufferSlow.Count; i ++)
                    temp[i] = (byte)di.dataBufferSlow[i];
                return temp;
            }
        }
        private void ResponseCallback(IAsyncResult ar)
        {
            DownloadInfo di = (DownloadInfo)ar.AsyncState;
            WebResponse webResponse = null;
            try
            {

            // get the response object...
            webResponse = di.Request.EndGetResponse(ar);
            string tempstr = webResponse.Headers["Content-Length"];

            // if we know the length of the file we're getting, use it...
            int contentLength;
            if (tempstr != null && int.TryParse(tempstr, out contentLength) && contentLength >= 0)
            {
                di.dataLength = contentLength;
                try
                {
                    di.dataBufferFast = new byte[di.dataLength];
                }
                catch (OutOfMemoryException)
                {
                    di.dataBufferFast = null;
                }
            }
            if (di.dataBufferFast == null)
            {
                di.useFastBuffers = false;
                di.dataBufferSlow = new ArrayList(BUFFER_SIZE);
            }

            // get a download stream from the web response...
            Stream responseStream = webResponse.GetResponseStream();

            // save it to the instance...
            di.ResponseStream = responseStream;

            // and start reading....
            responseStream.BeginRead(di.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), di);
            }
            catch (Exception)
            {
                // the request failed, so release the response and let Download return null...
                if (webResponse != null) webResponse.Close();
                di.dataBufferFast = null;
                di.useFastBuffers = true;
                allDone.Set();
            }
        }
        private void ReadCallBack(IAsyncResult asyncResult)
        {
            DownloadInfo di = (DownloadInfo)asyncResult.AsyncState;
            Stream responseStream = di.ResponseStream;
            try
            {

            // end the asyn callback...
            int bytesRead = responseStream.EndRead(asyncResult);
            if (bytesRead > 0)
            {
                // the body is longer than the declared length, so keep collecting it in the growing buffer...
                if (di.useFastBuffers == true && (long)di.bytesProcessed + bytesRead > di.dataBufferFast.Length)
                {
                    di.dataBufferSlow = new ArrayList(BUFFER_SIZE);
                    for (int i = 0; i < di.bytesProcessed; i++)
                        di.dataBufferSlow.Add(di.dataBufferFast[i]);
                    di.dataBufferFast = null;
                    di.useFastBuffers = false;
                }

                if (di.useFastBuffers == true)
                    // append the data that came back into our recieved data....
                    System.Array.Copy(di.BufferRead, 0, di.dataBufferFast, di.bytesProcessed, bytesRead);
                else
                {
                    for (int i = 0; i < bytesRead; i++)
                        di.dataBufferSlow.Add(di.BufferRead[i]);
                }
                // store the stats...
                di.bytesProcessed += bytesRead;

                // Inform the interface of any progress changes...
                if (di.ProgressCallback != null) di.ProgressCallback(di.bytesProcessed, di.dataLength);

                // read again...
                responseStream.BeginRead(di.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), di);
            }
            else
            {
                // all done...
                responseStream.Close();
                allDone.Set();
            }
            }
            catch (Exception)
            {
                // the connection failed during the download, so release the stream and let Download return null...
                responseStream.Close();
                di.dataBufferFast = null;
                di.useFastBuffers = true;
                allDone.Set();
            }
        }
    }
}
