/*
 * Pulls the heartbeat interval and variance from the root node through the broker and compares
 * them with the values stored in HeartBeatCommandSettings.xml beside the running assembly. When
 * they differ or the file is missing, it rewrites that file and asks the broker to restart the
 * Windows service. Execute drives the whole path: GetUpdatedHeartbeatInformation sends a
 * GetHeartbeatInterval request, SaveNewHeartbeatSettings writes both values and saves them, and
 * RestartWindowsService sends a restart request through the same broker. Every outcome, including
 * failure, is returned as an XML-serialized CommandResponse whose Type is this class's full name.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class UpdateHeartbeatSettings : ICommand
    {
        /// <summary>
        /// Set from the restart request's status each time new settings are saved; it stays false
        /// until a save happens.
        /// </summary>
        bool windowsServiceRestarted;
        /// <summary>
        /// Resolved once per instance from the directory of the executing assembly, so the settings
        /// file is located beside this command's assembly rather than in the process working
        /// directory.
        /// </summary>
        string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "HeartBeatCommandSettings.xml");

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            CommandResponse response = new CommandResponse();
            response.Type = this.GetType().ToString();

            try
            {               
                HeartBeatInformation heartBeatInformation = new HeartBeatInformation();
                heartBeatInformation = GetUpdatedHeartbeatInformation(broker);

                // Both values must be present; if either is null or empty, nothing is written and
                // the command still reports Success.
                if (!String.IsNullOrEmpty(heartBeatInformation.HeartBeatInterval) && !String.IsNullOrEmpty(heartBeatInformation.HeartBeatVariance))
                {
                    HeartBeatCommandSettings heartBeatCommandSettings;

                    if (File.Exists(filePath))
                    {
                        heartBeatCommandSettings = new HeartBeatCommandSettings(filePath, StorageType.Standard);
                        var heartBeatTickCount = heartBeatCommandSettings.HeartBeatTickCount;
                        var heartBeatVariance = heartBeatCommandSettings.HeartBeatVariance;

                        // This is plain string equality, so a server value of "060" against a
                        // stored "60" counts as a change and triggers a save and restart. Only an
                        // exact match of both values skips the update.
                        if (heartBeatTickCount == heartBeatInformation.HeartBeatInterval && heartBeatVariance == heartBeatInformation.HeartBeatVariance)
                        {
                            response.Result = "There were no Heartbeat setting updates to Download";
                            response.Status = CommandResponseStatus.Success;
                        }
                        else
                        {
                            // The save happens before the restart request, so the file already
                            // holds the new values when the service is asked to restart. The
                            // restart status does not change the Success reported here.
                            SaveNewHeartbeatSettings(heartBeatInformation, heartBeatCommandSettings);
                            windowsServiceRestarted = RestartWindowsService(broker);
                            response.Result = "Successfully updated the Heartbeat settings.";
                            response.Status = CommandResponseStatus.Success;
                        }
                    }
                    else
                    {
                        // With no file yet, the settings object is built on the missing path and
                        // the save writes it out, followed by the same restart as for a change.
                        heartBeatCommandSettings = new HeartBeatCommandSettings(filePath, StorageType.Standard);
                        SaveNewHeartbeatSettings(heartBeatInformation, heartBeatCommandSettings);
                        windowsServiceRestarted = RestartWindowsService(broker);
                        response.Result = "Successfully created the Heartbeat settings file and updated the timer.";
                        response.Status = CommandResponseStatus.Success;
                    }
                }
                else
                {
                    response.Result = "There were no Heartbeat Settings to pull down from the server.";
                    response.Status = CommandResponseStatus.Success;
                }
            }
            catch (Exception exception)
            {
                // Any exception from the broker calls, the deserialization or the file save ends
                // here and is reported as GeneralError rather than rethrown.
                Logger.Error("Could not update the Local Heartbeat Settings.", exception);
                response.Result = "Could not update the local Hearbeat settings.";
                response.Status = CommandResponseStatus.GeneralError;
            }
            
            return Serialization.XmlSerialize<CommandResponse>(response);
        }

        /// <summary>
        /// Returns the root node's heartbeat values, or a HeartBeatInformation with both fields
        /// empty when the root node says there is no update; Execute reads the empty fields as
        /// nothing to pull.
        /// </summary>
        private HeartBeatInformation GetUpdatedHeartbeatInformation(IBroker broker)
        {
            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.RootNode.GetHeartbeatInterval, BRIVINO.eServices.DigitalHighway.RootNode, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            string commandResponseXml = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
            
            CommandResponse commandResponse = Serialization.XmlDeserialize<CommandResponse>(commandResponseXml);

            // This is an exact text match against the root node's no-update message. Any other
            // Result is deserialized as HeartBeatInformation XML, so this wording must match what
            // the root node sends word for word.
            if (commandResponse.Result == "There was no Update to the Heartbeat Interval to pull from the Root Node.")
            {
                HeartBeatInformation heartBeatInformation = new HeartBeatInformation();
                heartBeatInformation.HeartBeatInterval = string.Empty;
                heartBeatInformation.HeartBeatVariance = string.Empty;
                return heartBeatInformation;
            }
            else
            {
                HeartBeatInformation heartBeatInformation = Serialization.XmlDeserialize<HeartBeatInformation>(commandResponse.Result);
                return heartBeatInformation;
            }
        }

        /// <summary>
        /// Sends a RestartWindowsService command with no parameters and returns true only for
        /// Success; RoutingError and GeneralError both give false.
        /// </summary>
        private bool RestartWindowsService(IBroker broker)
        {
            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RestartWindowsService, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";           

            string commandResponseXml = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
            CommandResponse commandResponse = Serialization.XmlDeserialize<CommandResponse>(commandResponseXml);

            if (commandResponse.Status == CommandResponseStatus.Success)
                return true;
            else
                return false;
        }

        private static void SaveNewHeartbeatSettings(HeartBeatInformation heartBeatInformation, HeartBeatCommandSettings heartBeatCommandSettings)
        {
            heartBeatCommandSettings.HeartBeatTickCount = heartBeatInformation.HeartBeatInterval;
            heartBeatCommandSettings.HeartBeatVariance = heartBeatInformation.HeartBeatVariance;
            heartBeatCommandSettings.SaveSettings();
        }
    }
}
