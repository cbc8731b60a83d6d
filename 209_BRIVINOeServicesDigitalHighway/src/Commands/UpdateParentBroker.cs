/*
 * Rewrites the ParentBrokerAddresses entry in the service's XML configuration file and then asks
 * the broker to restart the Windows service so the new value takes effect. The configuration file
 * path and parsed document are either supplied or located through WMI by the service's display
 * name, and both are loaded once at construction. Execute deserializes the requested parent broker
 * and compares it with the stored value. It saves and restarts only when the two differ, and
 * returns an XML CommandResponse.
 */
using System;
using System.IO;
using log4net;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Xml.Linq;
using System.Management;
using System.Linq;


namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class UpdateParentBroker : ICommand
    {
        private const string SERVICENAME = "Digital Highway Server";
        private string configFilePath;
        private XDocument configFile;

        public UpdateParentBroker(String configFilePath, XDocument configFile)
        {
            this.configFilePath = configFilePath;
            this.configFile = configFile;
        }

        /// <summary>
        /// Finds the installed service by display name via WMI and expects its config file beside
        /// the executable; if no service matches or the file is absent, configFile stays null and
        /// every Execute call ends in its catch with GeneralError.
        /// </summary>
        public UpdateParentBroker()
        {
            var query = string.Format("SELECT PathName FROM Win32_Service WHERE DisplayName = \"{0}\"", SERVICENAME);

            var searcher = new ManagementObjectSearcher(query);

            var service = searcher.Get().Cast<ManagementObject>().Select(o => o).FirstOrDefault();

            if (service != null)
            {
                var myService = service["PathName"];
                // PathName may be wrapped in quotes, which are stripped before taking the
                // directory.
                var serviceFolder = Path.GetDirectoryName(myService.ToString().Replace("\"", ""));
                configFilePath = System.IO.Path.Combine(serviceFolder, "BRIVINO.eServices.DigitalHighway.Services.exe.config");
            }

            configFile = File.Exists(configFilePath) ? XDocument.Load(configFilePath) : null;
        }

        public String Execute(String parameters, IBroker broker, string transactionId)
        {
            UpdateParentBrokerParameters parentConfig = Serialization.XmlDeserialize<UpdateParentBrokerParameters>(parameters);

            var response = new CommandResponse();

            response.Type = GetType().ToString();
            try
            {
                // Scans every descendant of appSettings for the key ParentBrokerAddresses; two
                // matches make SingleOrDefault throw, which is reported as GeneralError.
                XElement parentKeyElementValue = configFile
                    .Element("configuration")
                    .Element("appSettings")
                    .Descendants()
                    .Where(e => e.Attribute("key").Value == "ParentBrokerAddresses")
                    .SingleOrDefault();

                // When the entry is missing, only an error is logged and the response keeps its
                // defaults.
                if (parentKeyElementValue == null)
                {
                    Logger.Error("unable to find parent broker addresses element in app config");
                }
                else
                {
                    // Equal values skip both the save and the restart, so repeating the same
                    // request has no side effects.
                    if (parentKeyElementValue.Attribute("value").Value == parentConfig.ParentBroker)
                    {
                        response.Result = "Parent broker has not changed, no need to update.";
                        response.Status = CommandResponseStatus.Success;
                    }
                    else
                    {
                        parentKeyElementValue.Attribute("value").Value = parentConfig.ParentBroker;

                        // Saved before the restart so the restarted service reads the new address;
                        // an exception from the restart still lands in the catch and overwrites
                        // the success result, although the file has already changed.
                        configFile.Save(configFilePath);

                        response.Result = "Successfully updated the the parent broker.";
                        response.Status = CommandResponseStatus.Success;

                        // Restart the windows service
                        PerformRestart(broker);
                    }
                }
            }
            catch (Exception ex)
            {
                response.Result = String.Format("Could not modify the eServices DigitalHighway Services configuration file. Error: {0}", ex.Message);
                response.Status = CommandResponseStatus.GeneralError;
                Logger.Error("Could not modify the eServices DigitalHighway Services configuration file. Error: {0}", ex);
            }

            string output = Serialization.XmlSerialize(response);
            return output;
        }

        /// <summary>
        /// Sends a RestartWindowsService request through the broker by its assembly-qualified type
        /// name and only logs the outcome; nothing is returned to Execute.
        /// </summary>
        private void PerformRestart(IBroker broker)
        {
            var commandRequest = new CommandRequest();

            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RestartWindowsService, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            
            var response = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));

            var restartResult = Serialization.XmlDeserialize<CommandResponse>(response);

            if (restartResult.Status == CommandResponseStatus.Success)
            {
                Logger.Info("UpdateParentBroker, RestartWindowsService successful.");
            }
            else
            {
                Logger.Info(string.Format("UpdateParentBroker, RestartWindowsService failed. {0}, {1}",
                    restartResult.Status == CommandResponseStatus.GeneralError ? "General Error" : "Rouring Error",
                    restartResult.Result));
            }
            
        }
    }
}
