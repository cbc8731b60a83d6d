/*
 * Packages an update file and sends it to another node by chaining broker commands. Execute copies
 * the update file into a fresh GUID-named folder under the temp directory. It then sends a
 * PackageFiles command that zips that folder into a second GUID-named path, and a TransferFile
 * command whose handling instructions name a RouteMSIUpdate command for the receiving side. The
 * response of each step is checked, and a failing response is returned unchanged, which stops the
 * sequence. The copy folder and the archive are deleted at the end only on success and only when
 * DeletePreparationFiles is set.
 */
using System;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Brokering;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    class PushMSIUpdate : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Makes the temp path the current directory, so the GUID paths built below from
            // Environment.CurrentDirectory are created there.
            SetupEnvironment();

            PushUpdateParameters pushMSIParameters = Serialization.XmlDeserialize<PushUpdateParameters>(parameters);

            // The archive is written to this path: PackageFiles takes it as its output, and
            // TransferFile takes it as the file to send.
            string folderToZip = Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString());

            // updateFile holds the folder containing the copied update, which is what gets zipped.
            string updateFile = PrepareUpdateFile(pushMSIParameters.UpdateFile);

            string commandResponse = PackageFiles(broker, updateFile, folderToZip);

            CommandResponse result = Serialization.XmlDeserialize<CommandResponse>(commandResponse);

            if (result.Status != CommandResponseStatus.Success)
                return commandResponse;

            // at this point, send a transfer request to the Destination Address
            // that will perform the necessary actions to decompress and apply the archive
            string transferFileResponse = TransferFile(broker, pushMSIParameters, folderToZip);
            CommandResponse response2 = Serialization.XmlDeserialize<CommandResponse>(transferFileResponse);
            if (response2.Status != CommandResponseStatus.Success)
                return transferFileResponse;

            // delete all tempoarary folder and files if needed
            if (pushMSIParameters.DeletePreparationFiles)
                DeletePreparationFiles(updateFile, folderToZip);

            return Serialization.XmlSerialize<CommandResponse>(new CommandResponse() { Type = this.GetType().ToString(), Status = CommandResponseStatus.Success });
        }

        /// <summary>
        /// Called with the copy folder first and the archive second; the folder is removed with its
        /// contents, and each item is skipped if it is already absent.
        /// </summary>
        private void DeletePreparationFiles(string folderToZip, string zipFilePath)
        {
            if (Directory.Exists(folderToZip))
                Directory.Delete(folderToZip, true);

            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);
        }

        private string TransferFile(IBroker broker, PushUpdateParameters pushMSIParameters, string zipFilePath)
        {
            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.TransferFile, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            TransferFileParameters transferFileParameters = new TransferFileParameters();
            transferFileParameters.DestinationAddress = pushMSIParameters.DestinationAddress;
            transferFileParameters.FilePath = zipFilePath;

            CommandRequest subCommandRequest = new CommandRequest();
            subCommandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RouteMSIUpdate, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            // The RouteMSIUpdate request travels as the transfer's handling instructions, for the
            // receiving side to run on the delivered archive.
            transferFileParameters.HandlingInstructions = Serialization.XmlSerialize<CommandRequest>(subCommandRequest);

            commandRequest.Parameters = Serialization.XmlSerialize<TransferFileParameters>(transferFileParameters);

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
        }

        /// <summary>
        /// Sends the zip work through the broker as a PackageFiles command and returns that
        /// command's serialized response for Execute to check.
        /// </summary>
        private string PackageFiles(IBroker broker, string folderToZip, string zipFilePath)
        {
            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.PackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            PackagingParameters packagingParameters = new PackagingParameters();
            packagingParameters.Input = folderToZip;
            packagingParameters.Output = zipFilePath;

            commandRequest.Parameters = Serialization.XmlSerialize<PackagingParameters>(packagingParameters);

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
        }

        private string PrepareUpdateFile(string parameters)
        {
            // A new GUID-named folder keeps the copy from each run apart; the file keeps its name,
            // so an UpdateFile path ending in "setup.msi" becomes setup.msi inside the new folder.
            DirectoryInfo di = Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString()));

             FileInfo fi = new FileInfo(parameters);
             fi.CopyTo(Path.Combine(di.FullName, fi.Name));

            return di.FullName;
        }

        private void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }
    }
}
