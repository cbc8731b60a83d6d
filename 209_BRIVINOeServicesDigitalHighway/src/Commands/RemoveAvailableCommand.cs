/*
 * Removes one command entry from the AvailableCommands.xml file kept beside the running program.
 * The parameters are read as CommandProperties, the entry with the matching assembly-qualified
 * name is deleted, and the collection is handed back through CommandSettings.
 */
#region

using System;
using System.IO;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Model;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Utilities;

#endregion

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class RemoveAvailableCommand : ICommand
	{
		#region ICommand Members

		public string Execute(string parameters, IBroker broker, string transactionId)
		{
			UpdateAvailableCommands(parameters);

			// Only Type is filled in, and Status keeps whatever value CommandResponse starts with.
			return Serialization.XmlSerialize(new CommandResponse
			                                  	{
			                                  		Type = GetType().ToString(),
			                                  	});
		}

		#endregion

		#region Implementation

		private void UpdateAvailableCommands(string command)
		{
			string file;
			var properties = Serialization.XmlDeserialize<CommandProperties>(command);

			// GetEntryAssembly is null when the process was not started from a managed executable,
			// so the folder of this assembly is used instead.
			if (Assembly.GetEntryAssembly() != null)
			{
				file = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\AvailableCommands.xml";
			}
			else
			{
				file = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\AvailableCommands.xml";
			}

			Logger.Info("AvailableCommands file being modified at the location: " + file);
			var availableCommandsSettings = new CommandSettings(file, StorageType.Standard);
			var availableCommands = availableCommandsSettings.Commands;

			// Because of this check, removing a name that is not listed changes nothing.
			if (availableCommands.CommandExists(properties.AssemblyQualifiedName))
				availableCommands.DeleteCommand(properties.AssemblyQualifiedName);

			// The edited collection is handed back to the settings object through its Commands
			// property.
			availableCommandsSettings.Commands = availableCommands;
		}

		#endregion
	}
}
