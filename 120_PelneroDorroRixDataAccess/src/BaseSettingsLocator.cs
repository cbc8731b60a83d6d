/*
 * Resolves the paths of settings, message and log files. Some sit in the application base
 * directory; others sit under the practice-management share or document folder, whose locations
 * are read from HKLM registry values. Pelnero keys are checked before Easy Dental ones. If neither
 * value is found, an empty root is used, so the combined paths turn relative. Subclasses supply
 * the merchant settings locations.
 */
using Brivino.Pos.Core.Settings;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Security;


namespace Pelnero.DorroRix.DataAccess
{
    public abstract class BaseSettingsLocator : IPowerpayLeSettingsLocator, ISettingsLocator
    {
        /// <summary>
        /// One static logger, named after this base class, is shared by every subclass.
        /// </summary>
        protected static readonly Brivino.Logging.ILog Log = Brivino.Logging.Logging.MakeLogger(typeof(BaseSettingsLocator));

        /// <summary>
        /// The same General subkey is used for the install check and for reading the Path and
        /// DocPath values.
        /// </summary>
        private const string PelneroRegistryGeneralKey = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private const string EasyDentalRegistryGeneralKey = @"Software\Easy Dental Systems, Inc.\Easy Dental\General";

        public string GetGlobalSettingsLocation()
        {
            Log.Info("Searching for global settings location...");

            // Lives in the PowerPay folder under the share, for example a share of \\srv\Data
            // gives \\srv\Data\PowerPay\DorroRix.EmvLite.GlobalSettings.xml.
            var settingsLocation = Path.Combine(GetPowerPayLocation(), "DorroRix.EmvLite.GlobalSettings.xml");

            LogFindSettingsResult("global settings", settingsLocation);
            return settingsLocation;
        }

        public string GetTerminalSettingsLocation()
        {
            Log.Info("Searching for terminal settings location...");
            // The machine name gives each workstation its own file, for example machine FRONT1
            // reads DorroRix.EmvLite.FRONT1.TerminalSettings.xml.
            var settingsLocation = Path.Combine(GetPowerPayLocation(), "DorroRix.EmvLite." + Environment.MachineName + ".TerminalSettings.xml");

            LogFindSettingsResult("terminal settings", settingsLocation);
            return settingsLocation;
        }

        public string GetResponseMessagesLocation()
        {
            // Read from the install directory, not the share, so each installation has its own
            // copy.
            return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "DorroRix.EmvLite.ResponseMessages.xml");
        }

        public string GetPowerPayLeSettingsLocation()
        {
            // Sits at the share root, not in the PowerPay subfolder.
            string fileNamePath = Path.Combine(FindPmsFileShareLocation(), "PowerPayLiteSettings.xml");
            LogFindSettingsResult("PowerPay LE settings", fileNamePath);
            return fileNamePath;
        }

        public string GetPmsSettingsLocation()
        {
            string fileNamePath = Path.Combine(FindPmsFileShareLocation(), "RallatoData.inf");
            LogFindSettingsResult("PMS settings (RallatoData.inf)", fileNamePath);
            return fileNamePath;
        }

        /// <summary>
        /// Subclasses decide where the merchant settings live.
        /// </summary>
        public abstract string GetGlobalMerchantSettingsLocation();
        public abstract string GetLocalMerchantSettingsLocation();

        /// <summary>
        /// Finds a payment gateway's settings file in the root app directory
        /// </summary>
        public virtual string GetSettingsLocation()
        {
            // Virtual, so a subclass can point at another gateway's file.
            return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "DorroRix.EmvLite.MonerisSettings.xml");
        }

        public string GetWebEndPointSettingsLocation()
        {
            return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Pelnero.WebEndPointSettings.xml");
        }

        public string GetLogfileLocation()
        {
            // Appends Exports\Logs to DocPath and then a trailing separator, so callers get a
            // directory path. For example C:\Docs gives C:\Docs\Exports\Logs\, and with no DocPath
            // the result is the relative Exports\Logs\.
            var filenameFromPmsDocPath = Path.Combine(FindPmsDocLocation(), @"Exports\Logs");
            var fileNamePath = filenameFromPmsDocPath + Path.DirectorySeparatorChar;

            LogFindSettingsResult("PowerPay LE log files", fileNamePath);

            return fileNamePath;
        }

        /// <summary>
        /// A null or empty location is logged as a warning, and any other location is logged at
        /// debug level.
        /// </summary>
        protected static void LogFindSettingsResult(string settingsName, string location)
        {
            if (string.IsNullOrEmpty(location))
            {
                Log.Warn(string.Format("Unable to locate {0}. This may result in a major loss of functionality",
                    settingsName));
            }
            else
            {
                Log.Debug(string.Format("Found {0} location at [{1}]", settingsName, location));
            }
        }

        protected static string GetPowerPayLocation()
        {
            return Path.Combine(FindPmsFileShareLocation(), "PowerPay");
        }

        /// <summary>
        /// Only the presence of the General subkey counts; whether a Path value exists is not
        /// checked.
        /// </summary>
        public static bool IsPmsPelnero()
        {
            return DoesLocalMachineRegistrySubKeyExist(PelneroRegistryGeneralKey);
        }

        public static bool IsPmsEasyDental()
        {
            return DoesLocalMachineRegistrySubKeyExist(EasyDentalRegistryGeneralKey);
        }

        private static bool DoesLocalMachineRegistrySubKeyExist(string subKey)
        {
            // Opens the key read-only, and OpenSubKey returns null when the key is missing.
            return Registry.LocalMachine.OpenSubKey(subKey, false) != null;
        }

        /// <summary>
        /// Pelnero is tried before Easy Dental, so if both are installed the Pelnero share wins.
        /// </summary>
        protected static string FindPmsFileShareLocation()
        {
            var commonShareLocation = FindPelneroShareLocation();

            if (commonShareLocation == null)
            {
                commonShareLocation = FindEasyDentalShareLocation();
            }

            // Falls back to an empty string instead of null, because Path.Combine throws on a null
            // argument.
            if (commonShareLocation == null)
            {
                commonShareLocation = string.Empty;
            }

            return commonShareLocation;
        }

        /// <summary>
        /// Uses the same Pelnero-then-Easy Dental order as the share lookup, but reads DocPath.
        /// </summary>
        private static string FindPmsDocLocation()
        {
            var commonShareLocation = FindPelneroDocLocation();

            if (commonShareLocation == null)
            {
                commonShareLocation = FindEasyDentalDocLocation();
            }

            if (commonShareLocation == null)
            {
                commonShareLocation = string.Empty;
            }

            return commonShareLocation;
        }

        private static string FindPelneroShareLocation()
        {
            Log.Info("Checking for Pelnero common path in the registry...");

            // Registry.GetValue needs the full key name with the hive, so the LocalMachine key's
            // name (HKEY_LOCAL_MACHINE) is put in front of the subkey.
            var key = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", Registry.LocalMachine, PelneroRegistryGeneralKey);
            // GetValue returns null when the key or value is missing, and the as-cast also turns a
            // non-string value into null; either way the next product is tried.
            var result = Registry.GetValue(key, "Path", null) as string;

            Log.Info("Retrieved [" + result + "] from registry key [" + key + "]");

            return result;
        }

        private static string FindEasyDentalShareLocation()
        {
            Log.Info("Checking for EasyDental common path in the registry...");

            var key = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", Registry.LocalMachine, EasyDentalRegistryGeneralKey);
            var result = Registry.GetValue(key, "Path", null) as string;

            Log.Info("Retrieved [" + result + "] from registry key [" + key + "]");

            return result;
        }

        private static string FindPelneroDocLocation()
        {
            Log.Info("Checking for Pelnero common path in the registry...");

            // Same key as PelneroRegistryGeneralKey, written out in full; keep the two in step.
            var key = string.Format(CultureInfo.InvariantCulture, @"{0}\Software\Pelnero Dental Systems, Inc.\Pelnero\General", Registry.LocalMachine);
            // Reads DocPath, not Path, from the same key.
            var result = Registry.GetValue(key, "DocPath", null) as string;

            Log.Info("Retrieved [" + result + "] from registry key [" + key + "]");

            return result;
        }

        private static string FindEasyDentalDocLocation()
        {
            Log.Info("Checking for EasyDental common path in the registry...");

            // The Easy Dental General key is written out in full here, so it must stay in step
            // with EasyDentalRegistryGeneralKey.
            var key = string.Format(CultureInfo.InvariantCulture, @"{0}\Software\Easy Dental Systems, Inc.\Easy Dental\General", Registry.LocalMachine);
            var result = Registry.GetValue(key, "DocPath", null) as string;

            Log.Info("Retrieved [" + result + "] from registry key [" + key + "]");

            return result;
        }
    }
}
