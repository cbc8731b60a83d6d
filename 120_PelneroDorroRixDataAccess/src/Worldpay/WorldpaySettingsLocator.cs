/*
 * Supplies paths for the settings files. The global and per-machine merchant XML files sit under
 * the directory from GetPowerPayLocation, while the settings file and the supported-devices JSON
 * sit under the application base directory.
 */
using System;
using System.IO;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class WorldpaySettingsLocator : BaseSettingsLocator
    {
        public override string GetGlobalMerchantSettingsLocation()
        {
            Log.Debug("Searching for global Worldpay settings location...");

            string fileLocation = Path.Combine(GetPowerPayLocation(), "DorroRix.EmvLite.GlobalSettings.Worldpay.xml");
            LogFindSettingsResult("Global Worldpay settings", fileLocation);
            return fileLocation;
        }

        public override string GetLocalMerchantSettingsLocation()
        {
            Log.Debug("Searching for Local Worldpay settings location...");

            // The machine name is part of the file name, so each machine has its own file; a host
            // named PC1 gives DorroRix.EmvLite.LocalSettings.PC1.WorldPay.xml.
            string fileLocation = Path.Combine(GetPowerPayLocation(), "DorroRix.EmvLite.LocalSettings." + Environment.MachineName + ".WorldPay.xml");
            LogFindSettingsResult("Local Worldpay settings", fileLocation);
            return fileLocation;
        }
        
        public override string GetSettingsLocation()
        {
            // Unlike the merchant files, this path does not depend on GetPowerPayLocation.
            return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "DorroRix.EmvLite.WorldPaySettings.xml");
        }

        public string GetSupportedDevicesLocation()
        {
            Log.Debug("Searching for SupportedPinPads settings location...");

            string fileLocation = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "SupportedPinPads.json");
            LogFindSettingsResult("Local Worldpay settings", fileLocation);
            return fileLocation;
        }
    }
}
