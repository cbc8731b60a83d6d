/*
 * Adds the command text passed as request parameters to the AvailableCommands.xml file kept beside
 * the running program, then replies with a serialized CommandResponse whose only set field is this
 * class's type name. The list is read through CommandSettings, changed in memory and assigned
 * back, so the file is opened anew on each call.
 */
using System;
using System.Reflection;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Model;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Command to add to current acceptable commands.
    /// </summary>
    public class AddAvailableCommand : ICommand
    {
        /// <summary>
        /// Execute adding to current acceptable commands.
        /// </summary>
        /// <param name="parameters">Commands to add</param>
        /// <param name="broker">Broker sending the command</param>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            UpdateAvailableCommands(parameters);

            return Serialization.XmlSerialize<CommandResponse>(new CommandResponse() { Type = this.GetType().ToString() });
        }

        private void UpdateAvailableCommands(string command)
        {
            // The entry assembly is null when no managed executable started the process, so the
            // path then falls back to the folder of the assembly that holds this class.
            string availableCommandsFileLocation = string.Empty;

            // Get the path of the .exe
            if (Assembly.GetEntryAssembly() != null)
                availableCommandsFileLocation = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\AvailableCommands.xml";
            else
                availableCommandsFileLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\AvailableCommands.xml";

            Logger.Info("AvailableCommands file being modified at the location: " + availableCommandsFileLocation);

            CommandSettings availableCommandsSettings = new CommandSettings(availableCommandsFileLocation, StorageType.Standard);
            // The getter yields the current list, which is extended and then assigned back whole.
            CommandList availableCommandsList = availableCommandsSettings.Commands;

            availableCommandsList.AddCommand(command);

            availableCommandsSettings.Commands = availableCommandsList;
        }
    }
}
