using System.Configuration;
using Automator.Utility;

namespace Automator.RALLATOStudioConnector
{
	public static class ConnectorSettings
	{
		private const string IniFilename = "RALLATO Studio Connector.ini";

		/// <summary>
		/// Port of the RALLATO Studio service on this machine (http://localhost:port).
		/// </summary>
		[SettingSection("General")]
		[DefaultSettingValue("8080")]
		public static int RallatoPort
		{
			get => (int)IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, nameof(RallatoPort));
			set => IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, nameof(RallatoPort), value);
		}

		[SettingSection("General")]
		[DefaultSettingValue("False")]
		public static bool FixNumericalIds
		{
			get => (bool)IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, nameof(FixNumericalIds));
			set => IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, nameof(FixNumericalIds), value);
		}
	}
}
