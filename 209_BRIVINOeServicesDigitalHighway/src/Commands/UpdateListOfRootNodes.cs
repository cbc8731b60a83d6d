/*
 * Asks the local broker for the available root nodes and joins their addresses into a comma list.
 * It compares that list with the ParentBrokerAddresses setting in the service's config file, which
 * it finds through WMI. When the two differ, it saves the file and sends the broker a command to
 * restart the service. Execute runs these steps in order: fetch, locate, load, compare, save,
 * restart. The reply is an XML-serialized CommandResponse whose status is GeneralError only when
 * an exception was caught, and Success otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Logging;
using System.Xml;
using System.Management;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Settings.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class UpdateListOfRootNodes : ICommand
	{

		public string Execute(string parameters, IBroker broker, string transactionId)
		{
			//Create Command Response From the Incoming Parameters
			var returnResponse = new CommandResponse();
			// Records this command's full type name so the caller can tell which command produced
			// the response.
			returnResponse.Type = this.GetType().ToString();
			// Set only when UpdateConfigFile changed the list; it decides both the
			// save-and-restart step and the final message.
			var restartWinService = false;
			var failed = false;

			var xmlConfigFile = new XmlDocument();
			try
			{
				//Get the list of Available Root Nodes.
				var listOfRootNodes = GetAvailableRootNodes(broker, transactionId);

				if (listOfRootNodes.Any())
				{
					//Get the Windows Service Path.
					string windowsServicePath = GetWindowsServicePath();

					// When WMI finds no matching service the path is empty, and the empty
					// XmlDocument created above is passed on.
					if (!string.IsNullOrEmpty(windowsServicePath))
					{
						//Get the Config file from the WIndows Service Path.
						xmlConfigFile = GetConfigFile(windowsServicePath);
					}

					//Update the Config File only if the List is Updated.
					restartWinService = UpdateConfigFile(xmlConfigFile, listOfRootNodes, broker);
					//Applies the update the Config file to the local machine

					var pathToConfigFile = System.IO.Path.Combine(windowsServicePath, "BRIVINO.eServices.DigitalHighway.Services.exe.config");
					// An unchanged list leaves both the file and the running service untouched.
					if (restartWinService)
					{
						// The file is written before the restart so that the restarted service
						// reads the new list.
						xmlConfigFile.Save(pathToConfigFile);
						
						//Restarts the Windows service using the Latest App.Config File.
						PerformRestart(broker);
					}
				}
				else
				{
					returnResponse.Result = "Could not get a list of Root Nodes from the Server.";
					returnResponse.Status = CommandResponseStatus.Success;
				}

			}
			catch (Exception ex)
			{
				returnResponse.Result = "Could not get the list of Available Root Nodes. " + ex.Message;
				returnResponse.Status = CommandResponseStatus.GeneralError;
				Logger.Error("Could not get the list of Available Root nodes.", ex);
				// Keeps the closing block below from replacing this error message with a success
				// text.
				failed = true;
			}

			// This final block overwrites any result set above, except the error from the
			// catch.
			if (restartWinService && !failed)
			{
				returnResponse.Result = "Successfully updated the local list of Root Nodes.";
				returnResponse.Status = CommandResponseStatus.Success;
			}
			else if (!failed)
			{
				returnResponse.Result = "Could not Update the List of Root Nodes.";
				returnResponse.Status = CommandResponseStatus.Success;
			}
			return Serialization.XmlSerialize(returnResponse);

		}

		/// <summary>
		/// Sends a RestartWindowsService request through the same broker; the reply is deserialized
		/// but does not affect Execute's response.
		/// </summary>
		private void PerformRestart(IBroker broker)
		{
			//Create the Command Request to Restart the Windows Service.
			var commandRequest = new CommandRequest();
			commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RestartWindowsService, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
			//Needs to Execute from the Local Broker.
			var dispatcherResponse = broker.ExecuteCommand(Serialization.XmlSerialize(commandRequest));
			var commandResponse = Serialization.XmlDeserialize<CommandResponse>(dispatcherResponse);
		}

		/// <summary>
		/// Returns true and edits the document in memory only when the new comma list differs from
		/// the stored one; saving is left to the caller.
		/// </summary>
		private bool UpdateConfigFile(XmlDocument windowsServiceConfigFile, List<RootNodeServer> listOfAvailableRootNodes, IBroker broker)
		{
			//Prepare the Xml Document.
			var appSettingsNode = windowsServiceConfigFile.SelectSingleNode("//appSettings");
			// Because the XPath starts with //, this selects every add element in the document,
			// not only those under appSettings; the loop keeps the last one whose markup mentions
			// ParentBrokerAddresses.
			var nodes = appSettingsNode.SelectNodes("//add");
			XmlAttributeCollection elementAttributes = null;
			foreach (XmlElement node in nodes)
			{
				if (node.OuterXml.Contains("ParentBrokerAddresses"))
				{
					elementAttributes = node.Attributes;
				}
			}

			// Index 1 is the element's second attribute, which in a key/value add element is the
			// value holding the current comma list.
			var oldParentBrokerList = elementAttributes[1].InnerText;
			Logger.Info("List of Root Nodes to Update " + oldParentBrokerList);

			//ServersListToCSV
			var serversListOfRootNodesCSV = string.Empty;
			// Empty addresses are skipped and order is kept, so the addresses "a", "", "b" produce
			// "a,b" with no leading or doubled comma.
			foreach (var theServer in listOfAvailableRootNodes)
			{
				if (string.IsNullOrEmpty(theServer.RootNodeServerAddress)) continue;
				if (serversListOfRootNodesCSV == string.Empty)
				{
					serversListOfRootNodesCSV += theServer.RootNodeServerAddress;
					continue;
				}
				serversListOfRootNodesCSV = serversListOfRootNodesCSV + "," + 
					theServer.RootNodeServerAddress;
			}
			// The comparison is an exact string match, so the same nodes in a different order
			// count as a change and trigger a restart.
			if (serversListOfRootNodesCSV == oldParentBrokerList)
			{
				Logger.Info("Lists of Root Nodes are the Same " +
					"Updated Node List= " + serversListOfRootNodesCSV +
					" List to Update " + oldParentBrokerList);
				return false;
			}
			//Apply the New List.
			elementAttributes[1].InnerText = serversListOfRootNodesCSV;

			return true;
		}

		/// <summary>
		/// Sends GetListOfAvailableRootNodes with the caller's transaction id and deserializes the
		/// reply's Result as a list. It returns null only when Result equals that exact failure
		/// text.
		/// </summary>
		private List<RootNodeServer> GetAvailableRootNodes(IBroker broker, string transactionID)
		{
			//Create the Command Request to Update the Local Root Node list.
			var requestListOfRootNodes = new CommandRequest();
			requestListOfRootNodes.Type = "BRIVINO.eServices.DigitalHighway.RootNode.GetListOfAvailableRootNodes, BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
			requestListOfRootNodes.TransactionId = transactionID;
			//Needs to execute from the Local Broker...
			var dispatcherResponse = broker.ExecuteCommand(Serialization.XmlSerialize(requestListOfRootNodes));

			var commandResponse = Serialization.XmlDeserialize<CommandResponse>(dispatcherResponse);
			if (commandResponse.Result != "Could not get the list of Root Nodes")
			{
				var listOfAvailableRootNodes = Serialization.XmlDeserialize<List<RootNodeServer>>(commandResponse.Result);
				return listOfAvailableRootNodes;
			}
			else return null;
		}

		private XmlDocument GetConfigFile(string windowsServicePath)
		{
			var configFile = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities referenced by the
			// file.
			configFile.XmlResolver = null;
			try
			{
				var windowsServiceConfigFile = System.IO.Path.Combine(windowsServicePath, "BRIVINO.eServices.DigitalHighway.Services.exe.config");
				// A missing file yields an empty document, while a load error is logged and yields
				// null.
				if (File.Exists(windowsServiceConfigFile))
				{
					configFile.Load(windowsServiceConfigFile);
				}
			}
			catch (Exception ex)
			{
				Logger.Error("Could not get the Config file.", ex);
				return null;
			}
			return configFile;
		}

		private string GetWindowsServicePath()
		{
			string serviceName = "Digital Highway Server";
			string installedPath = String.Empty;
			// If several services share the display name, the last one returned wins; if none
			// match, the empty string is returned.
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT PathName from Win32_Service where DisplayName =\"" + serviceName + "\""))
				foreach (ManagementObject svc in searcher.Get())
				{
					// PathName can be quoted, so quotes are stripped before taking the directory,
					// e.g. "C:\Program Files\DH\svc.exe" in quotes becomes C:\Program Files\DH.
					installedPath = Path.GetDirectoryName(svc["PathName"].ToString().Replace("\"", ""));
				}

			return installedPath;

		}

	}
}
