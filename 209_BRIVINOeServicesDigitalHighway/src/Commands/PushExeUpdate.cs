/*
 * Sends an executable update to a destination broker by chaining three steps. First, the named
 * update file is copied into a new staging folder under the temp directory. Next, a PackageFiles
 * command is asked to package that folder to a fresh GUID path. Last, a TransferFile command is
 * asked to send the package, with handling instructions to run RouteExeUpdate at the far end. Each
 * step returns a serialized CommandResponse, and the first non-success reply is returned
 * unchanged. Staging files are removed only after both steps succeed and only when the parameters
 * ask for it.
 */
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System;
using System.IO;
using System.Collections.Generic;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Pushes exe update to appropriate practices 
    /// </summary>
    public class PushExeUpdate : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Sets the process-wide current directory to the temp folder, so both GUID paths below
            // are built under it.
            SetupEnvironment();
            
            PushUpdateParameters pushExeUpdateParameters 
                        = Serialization.XmlDeserialize<PushUpdateParameters>(parameters);

            //Prepare zip folder for transfer
            string folderToZip = Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString());
            // This holds the staging folder with the copied update, while folderToZip is where the
            // package is written; the calls below pass them in those roles.
            string zipFilePath = PrepareUpdateFile(pushExeUpdateParameters.UpdateFile);

            string result = PackageFiles(broker, zipFilePath, folderToZip);
            CommandResponse commandResponse = Serialization.XmlDeserialize<CommandResponse>(result);

            // On failure the staging folder and any package stay on disk.
            if (commandResponse.Status != CommandResponseStatus.Success)
                return result;

            //Transfer file
            result = TransferFile(broker, pushExeUpdateParameters, folderToZip);
            commandResponse = Serialization.XmlDeserialize<CommandResponse>(result);

            if (commandResponse.Status != CommandResponseStatus.Success)
                return result;

            // The arguments land so that the staging folder is deleted as a directory and the
            // package path as a file.
            if (pushExeUpdateParameters.DeletePreparationFiles) DeletePreparationFiles(zipFilePath, folderToZip);
            commandResponse = new CommandResponse();
            commandResponse.Type = this.GetType().ToString();
            commandResponse.Status = CommandResponseStatus.Success;

            return Serialization.XmlSerialize<CommandResponse>(commandResponse); ;
        }

        private void DeletePreparationFiles(string folderToZip, string zipFilePath)
        {
            if (Directory.Exists(folderToZip))
                Directory.Delete(folderToZip, true);
            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);
        }

        /// <summary>
        /// The last argument is the package path built in Execute; RouteExeUpdate is named only as
        /// the handling instructions travelling with the file.
        /// </summary>
        private string TransferFile(IBroker broker, PushUpdateParameters pushExeUpdateParameters, string zipFilePath)
        {
            CommandRequest sendUpdateCmdRequest = new CommandRequest();
            sendUpdateCmdRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.TransferFile, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            TransferFileParameters sendUpdateParams = new TransferFileParameters();
            sendUpdateParams.DestinationAddress = pushExeUpdateParameters.DestinationAddress;
            sendUpdateParams.FilePath = zipFilePath;

            // build handler instructions
            CommandRequest handleInstructions = new CommandRequest();
            handleInstructions.Type = "BRIVINO.eServices.DigitalHighway.Commands.RouteExeUpdate, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            sendUpdateParams.HandlingInstructions = Serialization.XmlSerialize<CommandRequest>(handleInstructions);
            sendUpdateCmdRequest.Parameters = Serialization.XmlSerialize<TransferFileParameters>(sendUpdateParams);

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(sendUpdateCmdRequest));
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
        /// The parameter is a file path; CopyTo throws if it does not exist, and the new folder's
        /// full path is returned, not the copied file's.
        /// </summary>
        private string PrepareUpdateFile(string parameters)
        {
            DirectoryInfo d = Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString()));
            var fileInfo = new FileInfo(parameters);
            fileInfo.CopyTo(Path.Combine(d.FullName, fileInfo.Name));
            return d.FullName;
        }

        private void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }
    }
}
