using System.Configuration;
using System.Runtime.CompilerServices;
using Automator.Utility;

namespace Automator.SurroundMedicalConnector
{
	/// <summary>
	/// Stores connector settings, providing methods to read and write them.
	/// </summary>
	public static class ConnectorSettings
	{
		#region General
		/// <summary>
		/// If true, event logging is turned on. When off, no logfiles are created.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False"), SettingSection("General")]
		public static bool EnableLogging
		{
			// The value is read through the INI file each time and keyed by this property's name
			// through CallerMemberName. Renaming the property changes the stored key.
			get { return (bool)ReadPropertyValue(); }
			set { WritePropertyValue(value); }
		}
		#endregion

		/// <summary>
		/// Returns the name to associate to this app's INI file for storing its settings.
		/// </summary>
		private static string IniFilename => "Surround Connector.ini";

		/// <summary>
		/// Reads connector setting.
		/// </summary>
		static object ReadPropertyValue([CallerMemberName] string propertyName = null)
        {
			// The settings type is passed so the utility can read the attributes on the property,
			// such as the default value and section.
			return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

		/// <summary>
		/// Writes connector setting.
		/// </summary>
		static void WritePropertyValue(object value, [CallerMemberName] string propertyName = null)
        {
			IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }
	}
}
