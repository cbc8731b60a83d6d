using System;
using System.IO;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class PushAssemblyUpdate : ICommand
    {
        /// <summary>Implements the ICommand interface used to
        ///          execute logic associated with this command</summary>
        /// <param name="parameters">The fully qualified assembly name to send</param>
        /// <param name="broker">The broker used to execute related commands to
        ///                      accomplish this command</param>
        /// <param name="transactionId">The transactionId of the command to use
        ///                             when responding</param>
        /// <returns>Serialized CommandResponse object</returns>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            SetupEnvironment();

            PushUpdateParameters updateParameters = Serialization.XmlDeserialize<PushUpdateParameters>(parameters);
            string folderToZip = Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString());

            // Copy the update to a temp directory
            string sourceFilePath = PrepareUpdateFile(updateParameters.UpdateFile);

            // Call PackageFiles to zip up assembly(ies) and package list
            string packagFilesResult = PackageFiles(broker, sourceFilePath, folderToZip);

            // Validate that the zip file was created
            CommandResponse packageFilesResponse = Serialization.XmlDeserialize<CommandResponse>(packagFilesResult);
            if (packageFilesResponse.Status != CommandResponseStatus.Success)
                return packagFilesResult;

            // Call TransferFile to transfer and initiate install process
            string transferResult = TransferFile(broker, updateParameters, folderToZip);

            // Validate that the transfer succeeded
            CommandResponse transferResponse = Serialization.XmlDeserialize<CommandResponse>(transferResult);
            if (transferResponse.Status != CommandResponseStatus.Success)
                return transferResult;

            if (updateParameters.DeletePreparationFiles)
                DeletePreparationFiles(sourceFilePath, folderToZip);

            // Return success
            return Serialization.XmlSerialize<CommandResponse>(
                    new CommandResponse { Type = GetType().ToString(), Status = CommandResponseStatus.Success });
        }

        /// <summary>Assignment for working directory</summary>
        private static void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }

        /// <summary>Prepare a directory for a file and copies the file to that directory</summary>
        /// <param name="parameters">The fully qualified file name</param>
        /// <returns>The temp path the file was copied to</returns>
        private string PrepareUpdateFile(string parameters)
        {
            DirectoryInfo assemblyDirectory = Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString()));

            FileInfo source = new FileInfo(parameters);

            string destinationFileName = Path.Combine(assemblyDirectory.FullName, source.Name);
            source.CopyTo(destinationFileName);

            return assemblyDirectory.FullName;
        }

        /// <summary>This method calls the command to package
        ///          the files into a zip file</summary>
        /// <param name="broker">The broker used to execute commands</param>
        /// <param name="folderToZip">The folder with the files to package</param>
        /// <param name="zipFilePath">The file path to pacakge the files in</param>
        /// <returns>The result of running the command</returns>
        private string PackageFiles(IBroker broker, string folderToZip, string zipFilePath)
        {
            // Execute command to securely zip up files
            CommandRequest packageRequest = new CommandRequest();
            packageRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.PackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            PackagingParameters packagingParameters = new PackagingParameters();
            packagingParameters.Input = folderToZip;
            packagingParameters.Output = zipFilePath;
            packageRequest.Parameters = Serialization.XmlSerialize<PackagingParameters>(packagingParameters);
            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(packageRequest));
        }

        /// <summary>This method calls the command to transfer file</summary>
        /// <param name="broker">The broker used to execute commands</param>
        /// <param name="updateParameters">The set of parameters to process this command</param>
        /// <param name="zipFilePath">The file path to transfer</param>
        /// <returns>The result of running the command</returns>
        private string TransferFile(IBroker broker, PushUpdateParameters updateParameters, string zipFilePath)
        {
            // Execute command to send files securely
            CommandRequest transferRequest = new CommandRequest();
            transferRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.TransferFile, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            TransferFileParameters transferParameters = new TransferFileParameters();
            transferParameters.DestinationAddress = updateParameters.DestinationAddress;
            transferParameters.FilePath = zipFilePath;
            CommandRequest request = new CommandRequest();
            request.Type = "BRIVINO.eServices.DigitalHighway.Commands.RouteAssemblyUpdate, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            transferParameters.HandlingInstructions = Serialization.XmlSerialize<CommandRequest>(request);
            transferRequest.Parameters = Serialization.XmlSerialize<TransferFileParameters>(transferParameters);

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(transferRequest));
        }

        /// <summary>Deletes any files and folders in the specified
        ///          paths</summary>
        /// <param name="folderToZip">The folder path to delete</param>
        /// <param name="zipFilePath">The file path to delete</param>
        private void DeletePreparationFiles(string folderToZip, string zipFilePath)
        {
            if (Directory.Exists(folderToZip))
                Directory.Delete(folderToZip, true);
            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);
        }
    }
}
