/*
 * Stores notification settings sent as the command parameters. The parameters are parsed as a list
 * of NotificationSetting, and both that list and the raw parameter string are written through
 * NotificationSettings to NotificationSettings.xml beside this assembly. After saving, a Success
 * response is returned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Settings.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class SaveNotificationSettings : ICommand
	{
		#region ICommand Members

		public string Execute(string parameters, Interfaces.IBroker broker, string transactionId)
		{
			CommandResponse response = new CommandResponse();
			response.Type = this.GetType().ToString();
			string filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\NotificationSettings.xml";
			NotificationSettings  notificationSettings = new NotificationSettings(filePath);

			// Malformed parameters make XmlDeserialize throw, so Execute exits without saving
			// anything and without returning a response.
			List<NotificationSetting> pluggableNotificaionsSettings = Serialization.XmlDeserialize<List<NotificationSetting>>(parameters);
			// The unparsed XML string is stored as well, alongside the parsed list.
			notificationSettings.NotificationDisplaySettings = parameters;
			notificationSettings.PluggableNotificationsSettings = pluggableNotificaionsSettings;
			notificationSettings.SaveSettings();
			response.Result = "Success";
			response.Status = CommandResponseStatus.Success;
			return Serialization.XmlSerialize<CommandResponse>(response);
		}

		#endregion
	}
}
