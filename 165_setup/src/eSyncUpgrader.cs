/*
 * Upgrades an installed 3.X setup by sending three commands through a CommandBroker. It first
 * makes sure the Windows service named "Digital Highway Server" is running, then connects with a
 * license key. Next it looks up the practice type modification parameters for the product name and
 * version, sends those parameters back as a modify command, and finally asks for a restart of the
 * service. The broker field is created at the start of UpgradeeSyncInstall, and every helper that
 * sends a command uses that field. Each step depends on the previous step's result text, and any
 * failure ends the run with false.
 */
using BRIVINO.Common;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;

namespace setup
{
    class eSyncUpgrader
    {
        private string product;
        private string productVersion;
        /// <summary>
        /// Assigned only in UpgradeeSyncInstall. ModifyPracticeType,
        /// RestartLocalDigitalHighwayService and GetPracticeTypeModificationParameters must
        /// therefore run after it.
        /// </summary>
        CommandBroker commandBroker;

        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section,
                 string key, string def, StringBuilder retVal,
            int size, string filePath);

        public eSyncUpgrader(string product, string productVersion)
        {
            this.product = product;
            this.productVersion = productVersion;
        }

        public eSyncUpgrader()
        {
        }

        public bool UpgradeeSyncInstall()
        {
            bool successful = false;
            string modifyPracticeResult = string.Empty;
            commandBroker = new CommandBroker();
            CommandBrokerConfiguration commandBrokerConfiguration = CreateCommandBrokerConfiguration();

            // Only the Stopped state causes a start. WaitForStatus is called without a timeout, so
            // the upgrade blocks until the service reports Running. Other states, such as
            // StartPending or Paused, pass through unchanged.
            ServiceControllerStatus digitalHighwayStatus = GetDigitalHighwayServiceStatus();
            if (digitalHighwayStatus == ServiceControllerStatus.Stopped)
            {
                ServiceController digitalHighwayService = new ServiceController("Digital Highway Server");
                digitalHighwayService.Start();
                digitalHighwayService.WaitForStatus(ServiceControllerStatus.Running);
            }

            // The connection must report Valid. Any other status skips the lookup, the modify and
            // the restart, and the method returns false.
            KeyValidationStatus validationStatus = commandBroker.ConnectToDigitalHighway(commandBrokerConfiguration, DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY);
            if (validationStatus == KeyValidationStatus.Valid)
            {
                // A null result means the lookup threw somewhere inside
                // GetPracticeTypeModificationParameters, so the method stops and returns false.
                PracticeTypeModificationParameters practiceTypeModificationParameters = GetPracticeTypeModificationParameters();
                if (practiceTypeModificationParameters != null)
                {
                    modifyPracticeResult = ModifyPracticeType(practiceTypeModificationParameters);
                }
                else
                {
                    return false;
                }
                // Success is judged from the result text: the modify result must contain
                // "Successfully", and the restart result must match the expected sentence exactly.
                // Any change in either message wording makes the upgrade report failure.
                if (modifyPracticeResult.Contains("Successfully"))
                {
                    string restartStatus = RestartLocalDigitalHighwayService();
                    if (restartStatus == "Started the Process to restart the Windows Service.") successful = true;
                }
            }
            return successful;
        }

        private ServiceControllerStatus GetDigitalHighwayServiceStatus()
        {
            // A new controller is created on each call, so Status is read fresh from the service
            // at that moment.
            ServiceController digitalHighwayService = new ServiceController("Digital Highway Server");
            return digitalHighwayService.Status;
        }

        private string RestartLocalDigitalHighwayService()
        {
            CommandRequest restartCommandRequest = new CommandRequest();
            restartCommandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RestartWindowsService, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            // Removes this broker's own Id segment from its address. For example, with Address
            // "P.Q.UPGRADEPROCESSg" and Id "UPGRADEPROCESSg", the target is "P.Q".
            string targetBrokerAddress = commandBroker.Address.Replace("." + commandBroker.Id, "");
            restartCommandRequest.TargetBrokerAddress = targetBrokerAddress;

            // The request is XML-serialized and sent through the broker. The response XML is
            // deserialized into a CommandResponse, and its Result text is returned unchanged for
            // the caller to compare.
            string serializedResponse = commandBroker.ExecuteCommand(Serialization.XmlSerialize(restartCommandRequest));
            var deserializedCommandResponse = Serialization.XmlDeserialize<CommandResponse>(serializedResponse);
            string restartResult = deserializedCommandResponse.Result;
            return restartResult;
        }
        
        private string ModifyPracticeType(PracticeTypeModificationParameters practiceTypeModificationParameters)
        {
            CommandRequest modifyPracticeTypeCommandRequest = new CommandRequest();
            modifyPracticeTypeCommandRequest.Type = "BRIVINO.eServices.DigitalHighway.RootNode.ModifyPracticeType, BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            // The parameters travel as an XML string inside Parameters, and the whole request is
            // then serialized again when it is sent.
            modifyPracticeTypeCommandRequest.Parameters = Serialization.XmlSerialize(practiceTypeModificationParameters);

            string serializedResponse = commandBroker.ExecuteCommand(Serialization.XmlSerialize(modifyPracticeTypeCommandRequest));
            var deserializedCommandResponse = Serialization.XmlDeserialize<CommandResponse>(serializedResponse);
            string modifyResult = deserializedCommandResponse.Result;
            return modifyResult;            
        }

        private PracticeTypeModificationParameters GetPracticeTypeModificationParameters()
        {
            // This default object is replaced by the deserialized lookup result on success. Any
            // exception in the try block returns null instead.
            PracticeTypeModificationParameters practiceTypeModificationLookupParameters = new PracticeTypeModificationParameters();
            try
            {
                CommandRequest getPracticeTypeModificationParametersCommandRequest = new CommandRequest();
                getPracticeTypeModificationParametersCommandRequest.Type = "BRIVINO.eServices.DigitalHighway.RootNode.GetPracticeTypeModificationParameters, BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                PracticeTypeModificationLookupParameters practiceTypeModificationParameters = new PracticeTypeModificationLookupParameters();

                // The practice type name is product and version joined by one space, for example
                // "Pelnero 6.2".
                string practiceTypeName = product + " " + productVersion;
                practiceTypeModificationParameters.PracticeTypeName = practiceTypeName;
                // BrokerID is the second dot-separated segment of the address; for example,
                // "a.b.c" gives "b". An address with no dot throws an index error here, which the
                // catch turns into null.
                string[] address = commandBroker.Address.Split('.');

                practiceTypeModificationParameters.BrokerID = address[1];
                getPracticeTypeModificationParametersCommandRequest.Parameters = Serialization.XmlSerialize(practiceTypeModificationParameters);

                string serializedResponse = commandBroker.ExecuteCommand(Serialization.XmlSerialize(getPracticeTypeModificationParametersCommandRequest));
                var deserializedCommandResponse = Serialization.XmlDeserialize<CommandResponse>(serializedResponse);
                // The command's Result is itself XML, and it is deserialized into the parameters
                // object that ModifyPracticeType later sends back.
                practiceTypeModificationLookupParameters = Serialization.XmlDeserialize<PracticeTypeModificationParameters>(deserializedCommandResponse.Result);
            }
            catch (Exception)
            {
                return null;
            }
            return practiceTypeModificationLookupParameters;
        }

        private CommandBrokerConfiguration CreateCommandBrokerConfiguration()
        {
            CommandBrokerConfiguration commandBrokerConfiguration = new CommandBrokerConfiguration();
            // Only a present, non-empty ParentBrokerAddresses setting changes the endpoints. In
            // that case the list is cleared and left with the single local net.tcp endpoint;
            // otherwise the defaults of CommandBrokerConfiguration remain.
            if (ConfigurationManager.AppSettings["ParentBrokerAddresses"] != null && ConfigurationManager.AppSettings["ParentBrokerAddresses"] != String.Empty)
            {
                String parentBroker = ConfigurationManager.AppSettings["ParentBrokerAddresses"];
                String[] parentBrokerList = parentBroker.Split(',');

                commandBrokerConfiguration.ClientEndpointAddresses.Clear();
                commandBrokerConfiguration.ClientEndpointAddresses.Add("net.tcp://localhost/BRIVINO/DigitalHighway.svc");
            }
            // A new Guid gives each run a distinct broker Id, for example "UPGRADEPROCESS"
            // followed by a 36-character hyphenated Guid. RestartLocalDigitalHighwayService later
            // strips this Id from the broker address.
            commandBrokerConfiguration.Id = "UPGRADEPROCESS" + Guid.NewGuid().ToString();
            return commandBrokerConfiguration;
        }
       
    }
}
