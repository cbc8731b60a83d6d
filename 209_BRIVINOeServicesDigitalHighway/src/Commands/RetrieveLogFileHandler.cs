/*
 * Unpacks a routed package into a DigitalHighway_LogFile folder under the temp directory by
 * running the UnpackageFiles command through the broker, then reports the path of Log.txt inside
 * that folder. Execute changes the process-wide current directory first, and the destination path
 * is built from it, so those two steps must stay in this order. A failed unpack response is passed
 * back unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class RetrieveLogFileHandler : ICommand
    {
        #region Execute Command
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // This must run before the destination is built, because that path comes from
            // Environment.CurrentDirectory, which this sets to the temp path for the whole
            // process.
            SetupEnvironment();
            RouteUpdateParameters routeUpdateParameters = Serialization.XmlDeserialize<RouteUpdateParameters>(parameters);
            string destinationFolder = Path.Combine(Environment.CurrentDirectory, "DigitalHighway_LogFile");
            string result = UnpackageFiles(routeUpdateParameters.RoutingSourceFolder, broker, destinationFolder);
            CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(result);

            // Returning the broker's own result keeps the failure status and message from the
            // unpack command.
            if (response.Status != CommandResponseStatus.Success)
                return result;

            CommandResponse outgoingResponse = new CommandResponse();
            outgoingResponse.Type = this.GetType().ToString();

            ExecuteEventData outgoingData = new ExecuteEventData();
            outgoingData.FromCommand = "RetrieveLogFileHandler";
            // The path is only composed here; nothing checks that Log.txt exists after unpacking.
            outgoingData.Data = destinationFolder + "\\Log.txt";

            outgoingResponse.Status = CommandResponseStatus.Success;
            outgoingResponse.Result = Serialization.XmlSerialize<ExecuteEventData>(outgoingData);

            return Serialization.XmlSerialize<CommandResponse>(outgoingResponse);

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies only the top-level files of source into destination, overwriting files with the
        /// same name; subfolders are not copied.
        /// </summary>
        private void CopyFiles(string source, string destination)
        {
            DirectoryInfo directory = new DirectoryInfo(source);
            FileInfo[] files = directory.GetFiles();
            foreach (FileInfo file in files)
            {
                file.CopyTo(Path.Combine(destination, file.Name), true);
            }
        }

        private static void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }

        private string UnpackageFiles(string parameters, IBroker broker, string tempWorkingFolder)
        {
            PackagingParameters packagingParameters = new PackagingParameters();
            packagingParameters.Input = parameters;
            packagingParameters.Output = tempWorkingFolder;

            CommandRequest request = new CommandRequest();
            request.Type = "BRIVINO.eServices.DigitalHighway.Commands.UnpackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            request.Parameters = Serialization.XmlSerialize<PackagingParameters>(packagingParameters);

            string result = broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request));
            return result;
        }

        #endregion Private Methods
    }
}
