/*
 * Reports the installed command types listed in AvailableCommands.xml, read from the entry
 * assembly's folder. Each listed type name is resolved with Type.GetType, and the class, assembly,
 * version, file version and public key token of each resolvable type are gathered into a list.
 * That list is XML-serialized into the Result of a CommandResponse. Entries that do not resolve
 * are skipped silently, and entries that throw while being inspected are logged and skipped, so
 * the list can be shorter than the file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class GetInstalledCommandList : ICommand
	{
		#region ICommand Members

		public string Execute(string parameters, Interfaces.IBroker broker, string transactionId)
		{
			string filePath;
			// GetEntryAssembly is null when the code runs without a managed entry point, so the
			// folder of this assembly is used instead.
			if (Assembly.GetEntryAssembly() != null)
				filePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\AvailableCommands.xml";
			else
				filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\AvailableCommands.xml";
			CommandSettings commandSettings = new CommandSettings(filePath, StorageType.Standard);
			CommandList commandList = commandSettings.Commands;
			// Gathering Command properites for return.
			List<CommandProperties> serializeThis = new List<CommandProperties>();
			foreach (CommandListEntry commandListEntry in commandList.Commands)
			{
				try
				{
					Type type = Type.GetType(commandListEntry.Command);
					if (type != null)
					{
						string[] typeInfo = type.AssemblyQualifiedName.Split(',');
						CommandProperties commandProperties = new CommandProperties();
						commandProperties.ClassName = typeInfo[0].Trim();
						commandProperties.Assembly = typeInfo[1].Trim();
						commandProperties.AssemblyVersion = typeInfo[2].Replace("Version=", "").Trim();
						// FileVersion is read from the assembly file on disk and can differ from
						// the AssemblyVersion taken from the type name.
						commandProperties.FileVersion = FileVersionInfo.GetVersionInfo(type.Assembly.Location).FileVersion;
						commandProperties.PublicKeyToken = typeInfo[4].Replace("PublicKeyToken=", "").Trim();
						serializeThis.Add(commandProperties);
					}
				}
				catch (Exception ex)
				{
					Logging.Logger.Error("Could not load command properties.", ex);
				}
			}
			CommandResponse response = new CommandResponse(){Result = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<List<CommandProperties>>(serializeThis)};
			return Serialization.XmlSerialize<CommandResponse>(response);
		}

		#endregion
	}
}
