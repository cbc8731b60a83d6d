/*
 * Stores a single ParentAddress value in a ParentAddressSettings.xml settings file. The two
 * factory methods choose where that file lives: the server variant passes the bare file name to
 * Settings, and the application variant a folder under local AppData. If creating either one
 * throws, both fall back to a folder under the temp path, and that fallback rethrows if it fails
 * too. Each read calls LoadSettings before GetSetting, and each write calls SaveSettings right
 * after SetSetting.
 */
using System;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class ParentAddressSettings
    {
        private readonly ISettings settings = null;

        private const string SETTINGS_FOLDER_NAME = "eSync Settings";
        private const string SETTINGS_NAME = @"ParentAddressSettings.xml";
        private const string PARENT_ADDRESS = "ParentAddress";

        public static ParentAddressSettings CreateServerSettings()
        {
            try
            {
                // The location Settings resolves for a bare file name is used as is; the fallback
                // applies only to exceptions thrown while constructing it.
                return new ParentAddressSettings(new Settings(SETTINGS_NAME, StorageType.Standard));
            }
            catch (Exception exception)
            {
                Logger.Info("Unable to write Parent Address Settings to application location, using temp", exception);

                return CreateSettingsUsingTemp();
            }
        }

        public static ParentAddressSettings CreateApplicationSettings()
        {
            try
            {
                var userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                         SETTINGS_FOLDER_NAME);

                if (!Directory.Exists(userFolder))
                {
                    Directory.CreateDirectory(userFolder);
                }

                return new ParentAddressSettings(new Settings(Path.Combine(userFolder, SETTINGS_NAME),StorageType.Standard));
            }
            catch(Exception exception)
            {
                Logger.Info("Unable to write Parent Address Settings to user AppData, using temp", exception);

                return CreateSettingsUsingTemp();
            }
         }   

        /// <summary>
        /// Temp folder should ALWAYS be available
        /// </summary>
        /// <returns></returns>
        private static ParentAddressSettings CreateSettingsUsingTemp()
        {
            try
            {
                var tempFolder = Path.Combine(Path.GetTempPath(),SETTINGS_FOLDER_NAME);

                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                return new ParentAddressSettings(new Settings(Path.Combine(tempFolder, SETTINGS_NAME), StorageType.Standard));
            }
            catch (Exception exception)
            {
                Logger.Error("Unable to write Parent Address Settings to temp folder", exception);
                // Rethrown because no further fallback exists, so the caller's construction fails
                // with it.
                throw;
            }
        }

        public ParentAddressSettings(ISettings settings)
        {
            this.settings = settings;
        }

        public string ParentAddress
        {
            get
            {
                // Loaded before every read rather than once at construction.
                settings.LoadSettings();
                return settings.GetSetting(PARENT_ADDRESS);
            }
            set
            {
                // Saved straight after each assignment; CommandBrokerClient writes this whenever
                // the broker's Address shows a parent.
                settings.SetSetting(PARENT_ADDRESS, value);
                settings.SaveSettings();
            }
        }
    }
}
