/*
 * Reports which known plugins are installed on this machine. Execute first asks the broker for the
 * full plugin list through a nested GetAllPlugins command whose parameters are the parent of this
 * broker's address. It then keeps only the entries whose MSI product code PluginRegistryManagement
 * finds in the registry view chosen by the process bitness. The kept entries are returned
 * XML-serialized inside a CommandResponse.
 */
using System;
using BRIVINO.Common.EntityFramework.DataTransferObjects;
using BRIVINO.Common;
using System.Collections.Generic;
using Microsoft.Win32;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class GetInstalledPlugins : Interfaces.ICommand
	{
		#region ICommand Members

		public string Execute(string parameters, Interfaces.IBroker broker, string transactionId)
		{
			Brokering.CommandResponse response = new Brokering.CommandResponse();
			response.Type = this.GetType().ToString();

			// get list of plugins
			AllPluginsDTO allPlugins = GetListOfAllPlugins(broker);

			// check if plugins exist in registry
			List<InstallDTO> listOfAllInstalls = allPlugins.InstallList;
			List<InstallDTO> listOfInstalledPlugins = GetListOfInstalledPlugins(listOfAllInstalls);
			
			response.Result = Utilities.Serialization.XmlSerialize<List<InstallDTO>>(listOfInstalledPlugins);

			return Utilities.Serialization.XmlSerialize<Brokering.CommandResponse>(response);
		}

		private List<InstallDTO> GetListOfInstalledPlugins(List<InstallDTO> listOfAllInstalls)
		{
			PluginRegistryManagement registryManagement = new PluginRegistryManagement();
			List<InstallDTO> list = new List<InstallDTO>();

			// find out if OS is 32bit or 64bit
			bool is64bitOS = DetermineOSArchitecture();
			InstallDTO singlePlugin;

			// Both branches run the same loop; they differ only in whether the x64 or the x86
			// registry check is called.
			if (is64bitOS)
			{
				foreach (InstallDTO plugin in listOfAllInstalls)
				{
					singlePlugin = plugin;
					if (registryManagement.MSIVersionExistsForx64(singlePlugin.MSIProductCode))
						list.Add(singlePlugin);
				}
			}
			else if (!is64bitOS)
			{
				foreach (InstallDTO plugin in listOfAllInstalls)
				{
					singlePlugin = plugin;
					if (registryManagement.MSIVersionExistsForx86(singlePlugin.MSIProductCode))
						list.Add(singlePlugin);
				}
			}

			return list;
		}

		private bool DetermineOSArchitecture()
		{
			// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. Only 4 yields false, so
			// this reflects the process, and a 32-bit process on a 64-bit OS takes the x86 branch.
			int nointpr = IntPtr.Size;
			if (nointpr == 4)
				return false;
			else
				return true;
		}

		private AllPluginsDTO GetListOfAllPlugins(Interfaces.IBroker broker)
		{
			AllPluginsDTO temp = null;

			Brokering.CommandRequest pluginRequest = new Brokering.CommandRequest();
			pluginRequest.Type = "BRIVINO.eServices.DigitalHighway.RootNode.GetAllPlugins, " + 
				"BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, " +
				"PublicKeyToken=c99984fdbc439680";

			string parentAddress = GetParentBrokerAddress(broker.Address);
			pluginRequest.Parameters = parentAddress;
			
			// Nothing here catches exceptions, so a failure in this nested call or in either
			// deserialization below propagates out of Execute.
			string xmlRawResult = broker.ExecuteCommand(Utilities.Serialization.XmlSerialize<Brokering.CommandRequest>(pluginRequest));

			Brokering.CommandResponse pluginResponse = Utilities.Serialization.XmlDeserialize<Brokering.CommandResponse>(xmlRawResult);
			temp = Utilities.Serialization.XmlDeserialize<AllPluginsDTO>(pluginResponse.Result);

			return temp;
		}

		private string GetParentBrokerAddress(string brokerAddress)
		{
			// Drops the last dot-separated segment, so "a.b.c" gives "a.b". An address with no dot
			// is returned unchanged.
			int index = brokerAddress.LastIndexOf('.');

			if (index < 0)
				return brokerAddress;
			else
				return brokerAddress.Substring(0, index);
		}
		#endregion
	}
}
