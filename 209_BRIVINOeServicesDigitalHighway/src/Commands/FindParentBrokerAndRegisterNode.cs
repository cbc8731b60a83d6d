using System;
using System.Linq;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.Common;
using BRIVINO.Common.Model;
using BRIVINO.eServices.DigitalHighway.Settings;
using System.Reflection;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Command that registers the Root Node and sets itself a parent.  
    /// Can only be used if the address scheme follows a standard hierarchy,
    /// only works with reference to WCF addressing scheme.
    /// </summary>
    public class FindParentBrokerAndRegisterNode : ICommand
    {
        private string parentBrokerId;
        private RegisterNodeParameters registerNodeParameters;

        /// <summary>
        /// Executes the command.
        /// </summary>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // The parent id must be set before the lookup and the registration, since both send
            // it.
            this.registerNodeParameters = Utilities.Serialization.XmlDeserialize<RegisterNodeParameters>(parameters);

            //Get the Parent Broker Id from the Address.
            //
            this.parentBrokerId = GetParentBrokerID(broker.Address);
            // Runs before RegisterNode because it may replace BrokerID with an id already on
            // record.
            CheckForMachineAlreadyInDatabase(broker);
            string result = RegisterNode(broker);
            CommandResponse response = Utilities.Serialization.XmlDeserialize<CommandResponse>(result);

            if (response.Status != CommandResponseStatus.Success)
            {
                Logging.Logger.Warn(string.Format("FindParentBrokerAndRegisterNode execution failed: {0}", response.Result));
            }

            return result;
        }

        /// <summary>
        /// Parses the parent broker ID from the address
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private string GetParentBrokerID(string address)
        {
            // Takes the second-to-last dot segment: "root.parent.node" gives "parent"; an address
            // with no dot gives an empty string.
            string[] splitAddress = address.Split('.');
            return splitAddress.Count() > 1 ? splitAddress[splitAddress.Count() - 2] : string.Empty;
        }

        /// <summary>
        /// Check if this machine has already registered in the database.  If so
        /// add the guid to the broker id.
        /// </summary>
        /// <param name="broker">Broker reference</param>
        private void CheckForMachineAlreadyInDatabase(IBroker broker)
        {
            DHNSLookupByMachineNameParameters arguments = new DHNSLookupByMachineNameParameters
                                                              {
                                                                  ParentBrokerID = this.parentBrokerId,
                                                                  MachineName = this.registerNodeParameters.MachineName
                                                              };

            CommandRequest request = new CommandRequest 
                                         {Type = "BRIVINO.eServices.DigitalHighway.DHNS.DHNSBrokerAddressLookupByMachineName, BRIVINO.eServices.DigitalHighway.DHNS, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680",
                                         LicenseKey = DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY,
                                         Parameters = Serialization.XmlSerialize<DHNSLookupByMachineNameParameters>(arguments)};

            string response = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
            CommandResponse requestResponse = Serialization.XmlDeserialize<CommandResponse>(response);

            // An empty Result means no record was found, so the supplied BrokerID is kept.
            if (requestResponse.Status == CommandResponseStatus.Success && requestResponse.Result != string.Empty)
            {
                Logging.Logger.Info(string.Format("MachineLookup found one: {0}", requestResponse.Result.Substring(requestResponse.Result.LastIndexOf('.') + 1)));
                // Keeps the text after the last dot; with no dot the whole result is used.
                this.registerNodeParameters.BrokerID = requestResponse.Result.Substring(requestResponse.Result.LastIndexOf('.') + 1);
            }

            // Persist the BrokerId in settings in case it changes
            FileInfo commandBrokerAssemblyFileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            // Written to the same settings file that CommandBrokerIdentification reads, whether or
            // not the lookup found a match.
            CommandBrokerIdentificationSettings settings = new CommandBrokerIdentificationSettings(new Settings.Settings(Path.Combine(commandBrokerAssemblyFileInfo.DirectoryName, "CommandBrokerIdentificationSettings.xml"),StorageType.Standard));
            settings.CommandBrokerId = this.registerNodeParameters.BrokerID;
            settings.IsWindowsServiceInstall = true;
        }

        /// <summary>
        /// Executes the Node Registration command on the Digital Highway
        /// </summary>
        /// <param name="broker">Digital Highway reference</param>
        /// <returns>String- result of call to the brokers Execute method</returns>
        private string RegisterNode(IBroker broker)
        {
            // Set again here so the registration always carries the id parsed from the broker
            // address.
            this.registerNodeParameters.ParentBrokerID = this.parentBrokerId;

            CommandRequest request = new CommandRequest 
                                        {Type = "BRIVINO.eServices.DigitalHighway.RootNode.RegisterNode, BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680",
                                         LicenseKey = DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY,
                                         Parameters = Serialization.XmlSerialize<RegisterNodeParameters>(this.registerNodeParameters)};

            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));

        }

   }
}
