/*
 * Sends this program's log file to the broker address given as the request parameters, working on
 * a background thread so Execute can reply at once. The worker copies the log into a new temp
 * folder and asks the broker to run PackageFiles on it. It then asks for TransferFile with
 * RetrieveLogFileHandler as handling instructions. The outcome goes back to the same address
 * through ExecuteEvent commands tagged with the transaction id, and a second request while the
 * worker is busy is refused.
 */
using System;
using System.Collections;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.ComponentModel;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using System.Deployment.Internal.CodeSigning;
using System.IO;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Pushes log file to specified destination. 
    /// </summary>
    public class RetrieveLogFile : ICommand
    {
        #region Fields

        private const string LOG_FILE_NAME = "Log.txt";
        /// <summary>
        /// One worker per instance; its IsBusy flag is what keeps two retrievals from overlapping
        /// on this instance.
        /// </summary>
        BackgroundWorker workerThread = new BackgroundWorker();

        #endregion Fields

        #region Methods

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            CommandResponse response = new CommandResponse();
            response.Type = this.GetType().ToString();

            string retVal = string.Empty;
            // Removing before adding keeps exactly one handler subscribed when Execute runs
            // repeatedly on the same instance; without it each call would add another copy and the
            // work would run several times per start.
            workerThread.DoWork -= new DoWorkEventHandler(RetrieveLogFileThread);
            workerThread.DoWork += new DoWorkEventHandler(RetrieveLogFileThread);

            // The order parameters, broker, transactionId must match the indexes read back in
            // RetrieveLogFileThread.
            ArrayList argList = new ArrayList(new object[] { parameters, broker, transactionId });
            if(!workerThread.IsBusy)
            {
                workerThread.RunWorkerAsync(argList);
                // Success here only means the work was started; the real outcome arrives later as
                // an ExecuteEvent to the parameters address.
                response.Status = CommandResponseStatus.Success;
                response.Result = "Request received to retrieve Log file for parmaters = " + parameters;
                retVal = Serialization.XmlSerialize<CommandResponse>(response);
            }
            else
            {
                // Refused because a retrieval is still running; the request is not queued.
                response.Status = CommandResponseStatus.GeneralError;
                response.Result = "Log file request already in process = " + parameters;
                retVal = Serialization.XmlSerialize<CommandResponse>(response);
            }

            return retVal;
        }

        private void RetrieveLogFileThread(object sender, DoWorkEventArgs e)
        {
            // The raw parameters string serves as both the notification address and the transfer
            // destination.
            string notificationAddress = (string)((ArrayList)e.Argument)[0];
            IBroker broker = (IBroker)((ArrayList)e.Argument)[1];
            string transactionId = (string)((ArrayList)e.Argument)[2];

            try
            {
                // prepare files to send
                Environment.CurrentDirectory = Path.GetTempPath();
                // Changing the current directory affects the whole process; the GUID suffixes keep
                // each run's folder and package path apart from any earlier run's.
                DirectoryInfo di = Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "LogFileToZip" + Guid.NewGuid().ToString()));
                string folderToZip = di.FullName;
                string zipFilePath = Path.Combine(Environment.CurrentDirectory, "LogFileZipped" + Guid.NewGuid().ToString());
                CopyLogFileToFolderToZip(folderToZip);

                // package log files for transfer
                string packageResponse = PackageFiles(broker, folderToZip, zipFilePath);
                CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(packageResponse);

                // A packaging failure is forwarded as an ExecuteEvent carrying the failure text,
                // and the transfer is skipped; the prepared files stay in temp.
                if (response.Status != CommandResponseStatus.Success)
                {
                    CommandRequest notificationRequest = new CommandRequest();
                    notificationRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.ExecuteEvent, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                    notificationRequest.TargetBrokerAddress = notificationAddress;
                    notificationRequest.TransactionId = transactionId;
                    notificationRequest.Parameters = response.Result;
                    broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(notificationRequest));
                }
                else
                {
                    // transfer packaged log files to desired destination
                    string transferResponse = TransferFile(broker, notificationAddress, zipFilePath);
                    response = Serialization.XmlDeserialize<CommandResponse>(transferResponse);

                    // The transfer's own result text is what gets sent as event data, on failure
                    // here or on success through NotifyPushIsComplete.
                    if (response.Status != CommandResponseStatus.Success)
                    {
                        CommandRequest notificationRequest = new CommandRequest();
                        notificationRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.ExecuteEvent, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                        notificationRequest.TargetBrokerAddress = notificationAddress;
                        notificationRequest.TransactionId = transactionId;
                        notificationRequest.Parameters = response.Result;
                        broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(notificationRequest));
                    }
                    else
                    {
                        // Cleanup runs only on this fully successful path, after the notification
                        // is sent.
                        NotifyPushIsComplete(notificationAddress, broker, transactionId, response.Result);
                        // cleanup
                        DeletePrepFiles(folderToZip, zipFilePath);
                    }
                }
            }
            catch(Exception ex)
            {
                // Only the message is logged and no event is sent, so the requester gets no reply
                // for exceptions such as a missing log file.
                Logger.Error("Error in RetrieveLogFileThread, exception = " + ex.Message);
            }
        }

        private void CopyLogFileToFolderToZip(string folderToZip)
        {
            string pathUsedWhenRecording = string.Empty;
            try
            {
                // GetEntryAssembly returns null when no managed executable started the process;
                // reading Location then throws and the catch falls back to this class's own
                // assembly folder.
                pathUsedWhenRecording = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + LOG_FILE_NAME;
            }
            catch
            {
                pathUsedWhenRecording = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + LOG_FILE_NAME;
            }

            // File.Copy throws if the log is missing; the destination is in a folder created just
            // before, so it does not already exist.
            File.Copy(pathUsedWhenRecording, folderToZip + "\\" + LOG_FILE_NAME);
        }

        private string PackageFiles(IBroker broker, string folderToZip, string zipFilePath)
        {
            CommandRequest zipCmd = new CommandRequest();
            zipCmd.Type = "BRIVINO.eServices.DigitalHighway.Commands.PackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            // create file parameters
            PackagingParameters zipFileParameters = new PackagingParameters();
            zipFileParameters.Input = folderToZip;
            zipFileParameters.Output = zipFilePath;
            zipCmd.Parameters = Serialization.XmlSerialize<PackagingParameters>(zipFileParameters);

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(zipCmd));
        }

        /// <summary>
        /// The destination receives the package together with a request for RetrieveLogFileHandler,
        /// serialized as its handling instructions.
        /// </summary>
        private string TransferFile(IBroker broker, string destinationAddress, string zipFilePath)
        {
            CommandRequest sendSystemLogCmd = new CommandRequest();
            sendSystemLogCmd.Type = "BRIVINO.eServices.DigitalHighway.Commands.TransferFile, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            TransferFileParameters sendSystemLogParams = new TransferFileParameters();
            sendSystemLogParams.DestinationAddress = destinationAddress;
            sendSystemLogParams.FilePath = zipFilePath;

            // build handler instructions
            CommandRequest handleInstructions = new CommandRequest();
            handleInstructions.Type = "BRIVINO.eServices.DigitalHighway.Commands.RetrieveLogFileHandler, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            sendSystemLogParams.HandlingInstructions = Serialization.XmlSerialize<CommandRequest>(handleInstructions);
            sendSystemLogCmd.Parameters = Serialization.XmlSerialize<TransferFileParameters>(sendSystemLogParams);

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(sendSystemLogCmd));
        }

        /// <summary>
        /// eventData is the TransferFile result text, passed on unchanged as the event parameters.
        /// </summary>
        private void NotifyPushIsComplete(string notificationAddress, IBroker broker, string transactionId, string eventData)
        {
            CommandRequest eventCmdRequest = new CommandRequest();
            eventCmdRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.ExecuteEvent, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            eventCmdRequest.TargetBrokerAddress = notificationAddress;
            eventCmdRequest.TransactionId = transactionId;
            eventCmdRequest.Parameters = eventData;

            broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(eventCmdRequest));
        }

        /// <summary>
        /// Both checks let this run even when one of the paths was never created.
        /// </summary>
        private void DeletePrepFiles(string folderToZip, string zipFilePath)
        {
            if (Directory.Exists(folderToZip))
                Directory.Delete(folderToZip, true);
            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);
        }

        #endregion Methods
    }
}
