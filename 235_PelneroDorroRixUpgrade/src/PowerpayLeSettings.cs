/*
 * Copies PowerPayLiteSettings.xml from the directory of the Digital Highway Server service's
 * executable into the Pelnero common path. The source directory comes from the service's PathName,
 * queried through WMI. The copy is skipped when the source file or the common path is missing, and
 * every exception, including one from the copy itself, is swallowed.
 */
using System;
using System.IO;
using System.Management;
using Brivino.Logging;

namespace Pelnero.DorroRix.Upgrade
{
    public class PowerPayLeSettings
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(PowerPayLeSettings));
        private static readonly string PowerPayLeSettingsFilename = "PowerPayLiteSettings.xml";

        public static void CopyToPelneroCommonDirectory()
        {
            try
            {
               Log.Info("Looking for PowerPay Le settings...");
                var powerPayLeSettingsFile = GetPowerpayLiteSettingsFileName();
                if (!PowerPayLiteSettingsExists(powerPayLeSettingsFile))
                {
                    Log.Info("PowerPay Le settings does not exist");
                    return;
                }

                var pelneroCommonPath = Utility.GetPelneroCommonPath();
                if (string.IsNullOrEmpty(pelneroCommonPath))
                {
                     Log.Info("Unable to locate the Pelnero Common Path");
                    return;
                }

                var destinationFilePath = Path.Combine(pelneroCommonPath, PowerPayLeSettingsFilename);
                Log.Info("Copying PowerPay Le Settings file to [" + PowerPayLeSettingsFilename + "]");
                // File.Copy without overwrite throws when the destination already exists, so an
                // earlier copy is left untouched and the empty catch hides the error.
                File.Copy(powerPayLeSettingsFile, destinationFilePath);
            }
            catch (Exception)
            {
            }
        }

        private static string GetPowerpayLiteSettingsFileName()
        {
            return Path.Combine(GetDigitalHighwayExePath(), PowerPayLeSettingsFilename);
        }

        private static bool PowerPayLiteSettingsExists(string powerpayLiteSettingsFilePath)
        {
            Log.Info("Looking for PowerPay Le settings file [" + powerpayLiteSettingsFilePath + "]");
            return File.Exists(powerpayLiteSettingsFilePath);
        }

        private static string GetDigitalHighwayExePath()
        {
            var serviceName = "Digital Highway Server";
            // The service name is embedded in a WMI object path, and the path syntax requires the
            // single quotes around it.
            using (var serviceObject = new ManagementObject("Win32_Service.Name='" + serviceName + "'"))
            {
                try
                {
                    // Get throws when no service has this name, and the catch then returns an
                    // empty string instead of a directory.
                    serviceObject.Get();
                    var sPath = serviceObject["PathName"];
                    // PathName can be quoted; the quotes are removed before the directory is taken.
                    return Path.GetDirectoryName(sPath.ToString().Replace("\"", ""));
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
