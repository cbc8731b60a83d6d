/*
 * Exposes the connector's options as static properties whose getters and setters hand the property
 * name, this type and the "DEXIS Connector.ini" filename to IniSettingsUtility, so every read and
 * write goes to that helper rather than to a field here. Properties are grouped by the
 * SettingSection attribute and carry their default as a string in DefaultSettingValue. KavoClient
 * reads the server and port to build its endpoint and may overwrite the port, and SettingsControl
 * loads and saves the port and the three view flags.
 */
using Automator.Connector;
using Automator.Utility;
using System.Configuration;

namespace Automator.DEXISConnector
{
	public static class ConnectorSettings
	{
		#region General

		/// <summary>
		/// The getter casts the helper's object result straight to bool, so the stored value must
		/// come back as a bool or the cast throws InvalidCastException.
		/// </summary>
		[SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
		public static bool EnableLogging
		{
			get
			{
				return (bool)ReadPropertyValue(nameof(EnableLogging));
			}
			set
			{
				WritePropertyValue(nameof(EnableLogging), value);
			}
		}

        [SettingSection("General")]
        [DefaultSettingValue("localhost")]
        [UserScopedSetting]
        public static string KavoServer
        {
            get
            {
                return (string)ReadPropertyValue(nameof(KavoServer));
            }
            set
            {
                WritePropertyValue(nameof(KavoServer), value);
            }
        }

        /// <summary>
        /// Kept as a string, so callers convert it: SettingsControl parses it with int.TryParse and
        /// KavoClient compares it against Uri.Port rendered with the invariant culture.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("8082")]
        [UserScopedSetting]
        public static string KavoPort
        {
            get
            {
                return (string)ReadPropertyValue(nameof(KavoPort));
            }
            set
            {
                WritePropertyValue(nameof(KavoPort), value);
            }
        }

        /// <summary>
        /// Unlike the first three General properties, this one and the two below carry no
        /// UserScopedSetting attribute.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("True")]
		public static bool EnableFilters
		{
			get
			{
				return (bool)ReadPropertyValue(nameof(EnableFilters));
			}
			set
			{
                WritePropertyValue(nameof(EnableFilters), value);
			}
		}

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool UseDexView
        {
            get
            {
                return (bool)ReadPropertyValue(nameof(UseDexView));
            }
            set
            {
                WritePropertyValue(nameof(UseDexView), value);
            }
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool UseFiveAnteriorPositioning
        {
            get
            {
                return (bool)ReadPropertyValue(nameof(UseFiveAnteriorPositioning));
            }
            set
            {
                WritePropertyValue(nameof(UseFiveAnteriorPositioning), value);
            }
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool UseFlippedViewPositioning
        {
            get
            {
                return (bool)ReadPropertyValue(nameof(UseFlippedViewPositioning));
            }
            set
            {
                WritePropertyValue(nameof(UseFlippedViewPositioning), value);
            }
        }

        #endregion General

        private static string IniFilename
		{
			get
			{
				return @"DEXIS Connector.ini";
			}
		}

		private static object ReadPropertyValue(string propertyName)
		{
			return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
		}

		private static void WritePropertyValue(string propertyName, object value)
		{
			IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
		}
	}
}
