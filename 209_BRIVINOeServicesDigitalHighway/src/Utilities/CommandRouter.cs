/*
 * Sets up routing so that the listed command types reach the local service. It connects to the
 * local net.tcp endpoint with the developer key and, for each command, asks the parent node to add
 * a routing entry. On success it registers the command with the local service and sends it a
 * heartbeat. If the connection's key is not Valid, the commands are appended to
 * ReRouteQueueSettings.xml instead for later processing.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BRIVINO.Common;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Settings.Model;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
	public class CommandRouter
	{
		public static void ReRoutePracticeServerCommand(string moduleInstallPath, List<string> rerouteCommandList)
		{
			//Get the Connection to the local Service.
			//In the Unlikely Event that it return null Add the Commands to the ReRouteQueueSettings so that later they can be processed.
			var broker = ConnectToLocalService();
			// A null broker means key validation did not return Valid.
			if (broker != null)
			{
				var localServiceAddress = GetLocalServiceAddress(broker);
				SubmitReRouteRequests(broker, rerouteCommandList, localServiceAddress);
				// The connection is closed only after every command has been processed.
				broker.DisconnectFromDigitalHighway();
			}
			else
			{
				QueueReRouteForLater(moduleInstallPath, rerouteCommandList);
			}
		}

		/// <summary>
		/// Re Route the list of Commands later.
		/// If the Local Service is not running.
		/// </summary>
		/// <param name="moduleInstallPath"></param>
		/// <param name="rerouteCommandList"></param>
		private static void QueueReRouteForLater(string moduleInstallPath, List<string> rerouteCommandList)
		{
			// The settings file sits above the modules folder, e.g. C:\App\eSync\Open Interface
			// Client\Modules becomes C:\App\ReRouteQueueSettings.xml; Replace is case-sensitive.
			var reRouteSettings = new ReRouteQueueSettings(Path.Combine(moduleInstallPath.Replace(
				"\\eSync\\Open Interface Client\\Modules", ""), "ReRouteQueueSettings.xml"));
			var queuedCommands = reRouteSettings.Commands;
			// Existing queued commands are kept and new ones follow them, with duplicates
			// included.
			queuedCommands.AddRange(rerouteCommandList);

			reRouteSettings.Commands = queuedCommands;
		}

		private static IBroker ConnectToLocalService()
		{
			IBroker broker = new CommandBroker();
			var config = new CommandBrokerConfiguration();
			config.ClientEndpointAddresses.Add("net.tcp://localhost/BRIVINO/DigitalHighway.svc");
			var keyStatus = broker.ConnectToDigitalHighway(config, DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY);
			if (keyStatus == KeyValidationStatus.Valid) return broker;
			return null;
		}

		private static void SubmitReRouteRequests(IBroker broker, List<string> rerouteCommandList, string localServiceAddress)
		{
			// The parent is the first two dot-separated segments, so "A.B.C" routes to "A.B"; an
			// address with fewer than two segments throws.
			var name = localServiceAddress.Split('.');
			var localNodeParent = name[0] + "." + name[1];
			foreach (var rerouteCommand in rerouteCommandList)
			{
				var commandRequest = new CommandRequest();
				commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.AddUpdateCommandRoutingListItem, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
				commandRequest.LicenseKey = DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY;
				commandRequest.TargetBrokerAddress = localNodeParent;
				// Maps the command type to the local service address and travels as the request's
				// serialized parameters.
				var cr = new CommandRoutingNode { CommandType = rerouteCommand, TargetBrokerAddress = localServiceAddress };
				commandRequest.Parameters = Serialization.XmlSerialize(cr);

				var response = broker.ExecuteCommand(Serialization.XmlSerialize(commandRequest));
				var commandResponse = Serialization.XmlDeserialize<CommandResponse>(response);
				// A failed routing request is skipped without logging and without registering the
				// command.
				if (commandResponse.Status == CommandResponseStatus.Success)
				{
					AddAvailableCommand(broker, rerouteCommand, localServiceAddress);
				}
			}
		}

		private static string GetLocalServiceAddress(IBroker broker)
		{
			//Get the Local Service Address from the Current Broker
			//The current broker pipes you into the local service and as such we have to remove the id to get the address.
			return broker.Address.Replace("." + broker.Id, "");
		}

		/// <summary>
		/// Exceptions are logged and not rethrown, so one failing command does not stop the
		/// remaining ones in SubmitReRouteRequests.
		/// </summary>
		private static void AddAvailableCommand(IBroker broker, string command, string targetBrokerAddress)
		{
			try
			{
				var readyForHeartBeat = false;
				var request = new CommandRequest();
				request.Type = "BRIVINO.eServices.DigitalHighway.Commands.AddAvailableCommand, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
				request.Parameters = command;
				request.TargetBrokerAddress = targetBrokerAddress;

				var response = broker.ExecuteCommand(Serialization.XmlSerialize(request));
				var commandResponse = Serialization.XmlDeserialize<CommandResponse>(response);
				if (commandResponse.Status == CommandResponseStatus.Success) Logging.Logger.Info("Successfully registered the command.");
				else Logging.Logger.Error("Could not Register the command. " + commandResponse.Result);

				// A heartbeat that does not succeed only causes a three-second pause before
				// returning.
				readyForHeartBeat = WaitForHeartBeat(broker, targetBrokerAddress);
				if (!readyForHeartBeat)
				{
					System.Threading.Thread.Sleep(3000);
				}
			}
			catch (Exception ex)
			{
				Logging.Logger.Error("Error Registering the Command" + command + "Re-trying", ex);
			}
		}

		/// <summary>
		/// Returns true only when the HeartBeat reply has Success status; exceptions from the
		/// broker propagate to AddAvailableCommand's catch.
		/// </summary>
		private static bool WaitForHeartBeat(IBroker broker, string targetBrokerAddress)
		{
			var wasSuccessful = false;
			//Test if Heart beat Moves.
			var request = new CommandRequest();
			request.Type = "BRIVINO.eServices.DigitalHighway.Commands.HeartBeat, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
			request.TargetBrokerAddress = targetBrokerAddress;

			var response = broker.ExecuteCommand(Serialization.XmlSerialize(request));
			var commandResponse = Serialization.XmlDeserialize<CommandResponse>(response);
			if (commandResponse.Status == CommandResponseStatus.Success)
			{
				wasSuccessful = true;
			}

			return wasSuccessful;
		}

	}
}
