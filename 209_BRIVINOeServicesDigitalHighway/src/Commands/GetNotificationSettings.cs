/*
 * Answers a broker command by loading notification settings from an XML file next to the executing
 * assembly and returning them inside a serialized command response. The settings list is
 * XML-serialized into the response's Result string, so a caller deserializes twice: first the
 * CommandResponse, then the list inside Result.
 */
using System;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using System.IO;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class GetNotificationSettings : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            CommandResponse commandResponse = new CommandResponse();
            commandResponse.Type = this.GetType().ToString();
            // The path is built by joining strings with a backslash, and the file is read again on
            // every call rather than cached.
            string notificationSettingsFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                    "\\NotificationSettings.xml";
            NotificationSettings notificationSettings = new NotificationSettings(notificationSettingsFilePath);

            commandResponse.Result = Serialization.XmlSerialize<List<NotificationSetting>>(notificationSettings.PluggableNotificationsSettings);
            commandResponse.Status = CommandResponseStatus.Success;

            return Serialization.XmlSerialize<CommandResponse>(commandResponse);
        }
    }
}
