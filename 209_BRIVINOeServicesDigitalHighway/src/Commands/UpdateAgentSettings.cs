/*
 * Command that syncs this agent's AgentSettings.xml with the settings held by the root node.
 * Execute works out the local file path and a fresh temp file, then asks the broker to run the
 * root node's GetAgentSettings command. It parses the returned XML into an AgentSettings backed by
 * the temp file. If that differs from the local settings, it loads the remote values into the
 * local settings object and asks the broker to run RestartWindowsService. The three fields carry
 * state between these helpers, so Execute must set them before calling any of them; the temp file
 * is deleted at the end.
 */
using System;
using System.Linq;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using System.Xml.XPath;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Settings;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Reflection;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class UpdateAgentSettings : ICommand
    {
        /// <summary>
        /// Set only by UpdateLocalAgentSettings when a difference is found, and reset at the start
        /// of each Execute so an earlier run cannot trigger a restart.
        /// </summary>
        private bool serviceRestartRequired = false;
        private string localFilePath = string.Empty;
        private string tempFilePath = string.Empty;

        #region ICommand Members

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            serviceRestartRequired = false;
            try
            {
                // GetEntryAssembly may be null, which makes .Location throw; the catch then uses
                // this assembly's folder.
                localFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "AgentSettings.xml");
            }
            catch
            {
                localFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AgentSettings.xml");
            }
            // GetTempFileName creates an empty file and returns its path; that file backs the
            // remote settings object and is removed before returning.
            tempFilePath = Path.GetTempFileName();


            CommandResponse response = new CommandResponse();
            response.Type = this.GetType().ToString();
            response.Status = CommandResponseStatus.Success;
            // The response stays Success even when the restart command fails, because that failure
            // is only logged.
            response.Result = "Success";

            AgentSettings remoteAgentSettings = GetAgentSettings(broker);
            if (remoteAgentSettings != null)
            {
                //check for agent differences and apply update
                UpdateLocalAgentSettings(remoteAgentSettings);
                //(may also need to restart)
                if (serviceRestartRequired)
                    RestartEFSWindowsService(broker);
            }
            else
            {
                // When the root node cannot supply settings, the local settings are left as they
                // are and the caller gets GeneralError.
                response.Status = CommandResponseStatus.GeneralError;
                response.Result = "Error: Unable to get AgentSettings from root node.  Using existing AgentSettings.";
                Logger.Error("Error: Unable to get AgentSettings from root node.  Using existing AgentSettings.");
            }

            try
            {
                // Runs on both branches; a failed delete is only logged, so it cannot change the
                // response.
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to delete temporary agent settings file at: " + tempFilePath + " [" + ex.Message + "]");
            }


            return Serialization.XmlSerialize<CommandResponse>(response);
        }

        /// <summary>
        /// Compares the two objects with AgentSettings.Equals. When they differ, it copies all
        /// remote values into the object created over localFilePath by round-tripping through
        /// SerializeToXML and DeserializeFromXML, and flags a restart. Equal settings leave
        /// everything untouched.
        /// </summary>
        private void UpdateLocalAgentSettings(AgentSettings agentSettings)
        {
            // Load the local Agent Settings
            AgentSettings localAgentSettings = new AgentSettings(localFilePath, StorageType.Standard);
            //any differences between remote and local agentSettings?
            if (!agentSettings.Equals(localAgentSettings))
            {
                //we found differences so restart Efs windows service...
                serviceRestartRequired = true;

                //pull in all remote properties
                localAgentSettings.DeserializeFromXML(agentSettings.SerializeToXML());
            }
        }

        /// <summary>
        /// Calls the root node and executes the GetAgentSettings command on the root node and returns the results.
        /// </summary>
        /// <param name="broker"></param>
        /// <returns>null if unable to retrieve settings</returns>
        private AgentSettings GetAgentSettings(IBroker broker)
        {
            AgentSettings remoteAgentSettings = null;
            //call rootNode for its Agent Settings
            CommandRequest rootNodeRequest = new CommandRequest();
            rootNodeRequest.Type = "BRIVINO.eServices.DigitalHighway.RootNode.GetAgentSettings, BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            string rootNodeResult = broker.ExecuteCommand(Utilities.Serialization.XmlSerialize<CommandRequest>(rootNodeRequest));
            // This deserialization sits outside the try below, so a reply that is not a
            // CommandResponse throws out of Execute rather than yielding null.
            CommandResponse remoteSettingsResponse = Utilities.Serialization.XmlDeserialize<CommandResponse>(rootNodeResult);
            // Any status other than Success yields null, as does XML that AgentSettings cannot
            // parse, so Execute handles both the same way.
            if (remoteSettingsResponse.Status == CommandResponseStatus.Success)
            {
                //load the remote agent settings into an AgentSettings object 
                try
                {
                    remoteAgentSettings = new AgentSettings(tempFilePath, StorageType.Standard);
                    remoteAgentSettings.DeserializeFromXML(remoteSettingsResponse.Result);
                }
                catch (Exception ex)
                {
                    Logger.Error("Error: Unable to de-serialize result into valid agent settings: " + ex.Message);
                    remoteAgentSettings = null;
                }
            }
            return remoteAgentSettings;
        }

        /// <summary>
        /// Asks the broker to run RestartWindowsService by its assembly-qualified name; a
        /// non-Success status is logged and otherwise ignored.
        /// </summary>
        private void RestartEFSWindowsService(IBroker broker)
        {
            //restart the Windows service
            CommandRequest restartServiceRequest = new CommandRequest();
            restartServiceRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RestartWindowsService, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            
            string restartServiceResult = broker.ExecuteCommand(Utilities.Serialization.XmlSerialize<CommandRequest>(restartServiceRequest));
            CommandResponse restartServiceResponse = Utilities.Serialization.XmlDeserialize<CommandResponse>(restartServiceResult);
            if (restartServiceResponse.Status != CommandResponseStatus.Success)
            {
                Logger.Error("UpdateAgentSettings command encountered an error when calling RestartWindowsService command");
            }
        }

        #endregion
    }
}
