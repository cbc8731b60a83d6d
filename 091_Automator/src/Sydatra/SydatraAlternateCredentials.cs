/*
 * Exposes read-only Sydatra connection settings from an INI file in the per-user application-data
 * folder. Each property passes this class's type, the file name and its own name to
 * IniSettingsUtility.ReadPropertyValue and casts the result to string, reading again on every
 * access. DoesAlternateCredentialsFileExist lets callers check for the file first, and it is also
 * recomputed each time.
 */
using Automator.Utility;

namespace Automator.Sydatra
{
    public static class SydatraAlternateCredentials
    {
        public static bool DoesAlternateCredentialsFileExist => System.IO.File.Exists(System.IO.Path.Combine(IniSettingsUtility.UserAppDataPath, IniFilename));

        /// <summary>
        /// Each getter looks its value up by a literal copy of the property name, so renaming a
        /// property means changing that string too.
        /// </summary>
        [SettingSection("Sydatra")]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting()]
        public static string SydatraEndpoint
        {
            get
            {
                return (string)ReadPropertyValue("SydatraEndpoint");
            }
        }

        [SettingSection("Sydatra")]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting()]
        public static string SydatraLaunchEndpoint
        {
            get
            {
                return (string)ReadPropertyValue("SydatraLaunchEndpoint");
            }
        }

        [SettingSection("Sydatra")]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting()]
        public static string SydatraPartnerIdentifier
        {
            get
            {
                return (string)ReadPropertyValue("SydatraPartnerIdentifier");
            }
        }

        [SettingSection("Sydatra")]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting()]
        public static string SydatraOrganizationId
        {
            get
            {
                return (string)ReadPropertyValue("SydatraOrganizationId");
            }
        }

        [SettingSection("Sydatra")]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting()]
        public static string SydatraLocationId
        {
            get
            {
                return (string)ReadPropertyValue("SydatraLocationId");
            }
        }

        [SettingSection("Sydatra")]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting()]
        public static string SydatraLocationSecret
        {
            get
            {
                return (string)ReadPropertyValue("SydatraLocationSecret");
            }
        }

        private static string IniFilename => "Sydatra Alternate Credentials.ini";

        /// <summary>
        /// Getters cast this result to string: a null result stays null, and a non-string value
        /// would throw InvalidCastException.
        /// </summary>
        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(SydatraAlternateCredentials), IniFilename, propertyName);
        }
    }
}
