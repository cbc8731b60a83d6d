/*
 * Exposes the connector's INI-backed settings by passing this class's type, the file name and the
 * property name to IniSettingsUtility for every read and write.
 */
using Automator.Utility;
using System.Configuration;

namespace Automator.MivimexConnector
{
	public static class ConnectorSettings
	{
		private static string IniFilename => "Mivimex Connector.ini";

		private static object ReadPropertyValue(string propertyName) => IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);

		private static void WritePropertyValue(string propertyName, object value) => IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);

		[SettingSection("General")]
		[UserScopedSetting()]
		[DefaultSettingValue("False")]
		public static bool EnableLogging
		{
			// Read by each Connector constructor, so a change applies only to connectors created
			// afterwards, and loggers already added stay in place.
			get => (bool)ReadPropertyValue("EnableLogging");
			set => WritePropertyValue("EnableLogging", value);
		}
	}
}
