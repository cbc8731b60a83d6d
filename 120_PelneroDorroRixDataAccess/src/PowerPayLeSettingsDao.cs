/*
 * Reads PowerPayLeSettings from a settings file whose path comes from the injected locator. The
 * outer Load first checks that the file exists, then hands the path to the nested
 * PowerPayLiteSettings, which reads it through SettingsBase and maps named entries onto the
 * result. A missing file and a file with no entries both end in an exception, so callers never get
 * partly filled settings.
 */
using System.IO;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace Pelnero.DorroRix.DataAccess
{
    public class PowerPayLeSettingsDao : IPowerPayLeSettingsDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(PowerPayLeSettingsDao));
        private readonly IPowerpayLeSettingsLocator powerpayLeSettingsLocator;

        internal class PowerPayLiteSettings : SettingsBase
        {
            /// <summary>
            /// Used only as the key for Security.Decrypt on the stored APIToken entry.
            /// </summary>
            private const string SettingsKey = "<settings-decryption-key>";

            public PowerPayLiteSettings(string filePath, StorageType storageType) : base(filePath, storageType)
            {
            }

            public PowerPayLeSettings Load()
            {
                LoadSettings();
                // An empty settingsList means nothing was read, and that is thrown as IOException
                // instead of returning empty settings.
                if (settingsList.Count < 1)
                {
                    Log.Warn("Unable to load PowerPay LE settings");
                    throw new IOException();
                }

                // Convert.ToBoolean accepts only "True" or "False" text in any letter case and
                // throws FormatException otherwise, so a malformed DisplayPracticeInfo entry fails
                // the whole load.
                return new PowerPayLeSettings
                {
                    ApiToken = Security.Decrypt(settingsList.GetValue("APIToken"), SettingsKey),
                    StoreId = settingsList.GetValue("StoreID"),
                    CustomFooter = settingsList.GetValue("PracticeInfo"),
                    PrintCustomReceiptFooter = System.Convert.ToBoolean(settingsList.GetValue("DisplayPracticeInfo")),
                };
            }
        }

        public PowerPayLeSettingsDao(IPowerpayLeSettingsLocator powerpayLeSettingsLocator)
        {
            this.powerpayLeSettingsLocator = powerpayLeSettingsLocator;
        }

        public PowerPayLeSettings Load()
        {
            Log.Info("Searching for PowerPay LE settings location...");
            string fileLocation = powerpayLeSettingsLocator.GetPowerPayLeSettingsLocation();
            if (File.Exists(fileLocation))
            {
                PowerPayLiteSettings powerPayLiteSettings = new PowerPayLiteSettings(fileLocation, StorageType.Standard);
                return powerPayLiteSettings.Load();
            }

            Log.Warn($"Unable to find the PowerPayLiteSettings at {fileLocation}.");
            throw new FileNotFoundException();
        }
    }
}
