/*
 * Downloads a file from a stream server into a local directory and then hands it on for routing.
 * Execute checks the deserialized StreamInformation, picks the target path, starts
 * DownloadFileStream on a BackgroundWorker and returns at once with that path, so the caller
 * learns the location before the bytes arrive. The worker runs GetFile, which copies the remote
 * stream in chunks and sends a progress command through the broker after each chunk. It then runs
 * ExecuteHandlingInstructions, which sends the request carried in HandlingInstructions with the
 * downloaded file as its routing source. TemporaryFile is the state these steps share.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Streaming;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class GetFileStream : ICommand
    {
        #region Variable Definitions

        /// <summary>
        /// Stream service client; when it is null at download time, GetFile creates one from the
        /// request URL and stores it here, so later downloads through this instance reuse it.
        /// </summary>
        private IStreamService proxy = null;

        public IStreamService Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        /// <summary>
        /// Directory the file is written to; when left empty, Execute fills it with a new random
        /// folder under the system temp path.
        /// </summary>
        private string repositoryDirectory = null;

        public string RepositoryDirectory
        {
            get { return repositoryDirectory; }
            set { repositoryDirectory = value; }
        }

        /// <summary>
        /// Full path of the downloaded file, set by Execute before the worker starts and read by
        /// GetFile and ExecuteHandlingInstructions.
        /// </summary>
        private string temporaryFile = null;

        public string TemporaryFile
        {
            get { return temporaryFile; }
            private set { temporaryFile = value; }
        }

        #endregion

        #region Interface Implementations

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Sets the current directory for the whole process to the system temp path.
            SetupEnvironment();

            StreamInformation streamInformation = 
                Serialization.XmlDeserialize<StreamInformation>(parameters);

            if (string.IsNullOrEmpty(streamInformation.VirtualFilePath)) 
                throw new Exception("Virtual File Path of file to be downloaded was not specified.");

            if (string.IsNullOrEmpty(streamInformation.URL))
                throw new Exception("URL of file server to be downloaded from was not specified.");

            if (string.IsNullOrEmpty(this.RepositoryDirectory))
                this.RepositoryDirectory = GetTemporaryDirectory();
            
            // Only the file name part of the virtual path is kept, e.g. a VirtualFilePath of
            // "/updates/pkg.zip" becomes "pkg.zip" inside RepositoryDirectory.
            this.TemporaryFile = Path.Combine(this.RepositoryDirectory, Path.GetFileName(streamInformation.VirtualFilePath));

            CommandResponse commandResponse = new CommandResponse();
            commandResponse.Type = this.GetType().ToString();

            workerThread.DoWork += new DoWorkEventHandler(DownloadFileStream);

            // The worker receives its three inputs packed in this order, which DownloadFileStream
            // relies on when unpacking them by index: stream information, broker, transaction id.
            ArrayList parms = new ArrayList(new object[] {streamInformation, broker, transactionId});
            workerThread.RunWorkerAsync(parms);

            // Success here means the download was started, not finished; errors in the worker are
            // only logged and never reach this response.
            commandResponse.Status = CommandResponseStatus.Success;
            commandResponse.Result = this.TemporaryFile;

            return Serialization.XmlSerialize<CommandResponse>(commandResponse);
        }

        #endregion

        #region Private Methods

        private static void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }
        
        /// <summary>
        /// Runs DownloadFileStream off the calling thread so Execute can return before the transfer
        /// ends.
        /// </summary>
        private BackgroundWorker workerThread = new BackgroundWorker();

        /// <summary>
        /// Gets a temporary directory that can be used to 
        /// cache content of the File Stream Download.
        /// </summary>
        public string GetTemporaryDirectory()
        {
            // GetRandomFileName gives a fresh name on each call, so each call yields a separate
            // directory.
            string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }

        private void DownloadFileStream(object sender, DoWorkEventArgs e)
        {
            StreamInformation streamInformation =
                (StreamInformation)((ArrayList)e.Argument)[0];

            IBroker broker = (IBroker)((ArrayList)e.Argument)[1];

            string transactionid = (string)((ArrayList)e.Argument)[2];

            // Handling instructions are sent only after GetFile completes without throwing; an
            // exception from either step ends up only in the log.
            try
            {
                GetFile(streamInformation, broker, transactionid);

                ExecuteHandlingInstructions(streamInformation, broker);
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to download from Digital Highway Stream Server.", ex);
            }
        }

        private void GetFile(StreamInformation streamInformation, 
            IBroker broker, string transactionId)
        {
            if (Proxy == null)
            {
                // connect to the stream server.
                EndpointAddress ea = new EndpointAddress(streamInformation.URL);
                Proxy = new StreamBrokerClient(ea);
            }

            // gets the stream....
            Stream s = Proxy.GetStream(streamInformation);
            // FileMode.Create replaces any existing file at TemporaryFile.
            using (FileStream tempFileStream = new FileStream(this.TemporaryFile, FileMode.Create))
            {
                // read and write bytes of size bufferLength
                int bufferLength = 40960;
                long totalBytesRead = 0; // keep track of progress

                byte[] byteArray = new byte[bufferLength];
                // Read may return fewer bytes than the buffer, and only a return of zero ends the
                // loop; a 100000-byte stream read in full chunks gives 40960, 40960 and 18080
                // bytes, with progress updates at 40960, 81920 and 100000.
                while (true)
                {
                    // read our buffer from the stream server
                    int numBytesRead = s.Read(byteArray, 0, bufferLength);
                    // end the loop when the stream server reaches end of stream
                    if (numBytesRead == 0)
                    {
                        // The byte count is logged against StreamSize, but a mismatch is not
                        // treated as an error.
                        Logger.Info("GetFileStream: Reached end of file after reading (" +
                            totalBytesRead + ") of (" + streamInformation.StreamSize + ") expected.");
                        break;
                    }

                    tempFileStream.Write(byteArray, 0, numBytesRead);

                    totalBytesRead += numBytesRead;

                    SendProgressUpdate(totalBytesRead, broker, transactionId, streamInformation);
                } // end while

                tempFileStream.Close();
            } // end using

            s.Dispose();
        }

        /// <summary>
        /// Sends a progress to the caller at the streaming server.
        /// </summary>
        private void SendProgressUpdate(long totalBytesRead, IBroker broker, 
            string transactionId, StreamInformation streamInformation)
        {

            // Progress is wrapped three levels deep: this status goes into a CommandResponse
            // Result, that response into the Parameters of an ExecuteEvent CommandRequest, and
            // that request goes through the broker to ProgressNotificationAddress.
            var status = new GetFileStreamStatus()
            {
                CurrentSize = totalBytesRead,
                TotalSize   = streamInformation.StreamSize
            };

            var commandResponse = new CommandResponse
            {
                Type = this.GetType().ToString(),
                TransactionId = transactionId,
                Result = Serialization.XmlSerialize<GetFileStreamStatus>(status)
            };

            var commandRequest = new CommandRequest
            {
                Type = "BRIVINO.eServices.DigitalHighway.Commands.ExecuteEvent, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680",
                TargetBrokerAddress = streamInformation.ProgressNotificationAddress,
                TransactionId = transactionId,
                Parameters = Serialization.XmlSerialize<CommandResponse>(commandResponse)
            };

            // There is one broker call per chunk read, so the number of progress messages grows
            // with file size.
            broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));

        } // end SendProgressUpdate

        private void ExecuteHandlingInstructions(StreamInformation streamInformation, IBroker broker)
        {
            // HandlingInstructions must hold a serialized CommandRequest; when its Parameters are
            // not empty they are read as RouteUpdateParameters, so a destination folder already
            // set there is kept.
            CommandRequest commandRequest = 
                Serialization.XmlDeserialize<CommandRequest>(streamInformation.HandlingInstructions);

            RouteUpdateParameters routeParameters = new RouteUpdateParameters();
            
            if (commandRequest.Parameters != string.Empty)
                routeParameters = Serialization.XmlDeserialize<RouteUpdateParameters>(commandRequest.Parameters);

            // The source is set to the downloaded file's path and replaces whatever the
            // instructions carried.
            routeParameters.RoutingSourceFolder = this.TemporaryFile;

            commandRequest.Parameters = Serialization.XmlSerialize<RouteUpdateParameters>(routeParameters);

            broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
        }        

        #endregion
    } // end GetFileStream class
} // end namespace BRIVINO.eServices.DigitalHighway.Commands
