/*
 * Loads and saves the global Moneris settings, with the API token encrypted by AES keyed on the
 * database GUID from the options store. Reading follows a fallback chain: first the stored record,
 * decrypted; then settings built from the PowerPay LE record; then blank defaults. Each step's
 * exception is caught and logged as a warning. Saving encrypts a copy, so the caller's object
 * keeps its plain token and can still be used after the call.
 */
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class GlobalMonerisSettingsService : IGlobalMonerisSettingsService
    {
        private static readonly ILog log = Logging.Logging.MakeLogger(typeof(GlobalMonerisSettingsService));

        private readonly IGlobalMonerisSettingsDao globalMonerisSettingsDao;
        private readonly IOptionsDao optionsDao;
        private readonly IPowerPayLeSettingsDao powerPayLeSettingsDao;

        public GlobalMonerisSettingsService(IGlobalMonerisSettingsDao globalMonerisSettingsDao, IOptionsDao optionsDao, IPowerPayLeSettingsDao powerPayLeSettingsDao)
        {
            this.globalMonerisSettingsDao = globalMonerisSettingsDao;
            this.optionsDao = optionsDao;
            this.powerPayLeSettingsDao = powerPayLeSettingsDao;
        }

        public GlobalMonerisSettings GetGlobalMonerisSettings()
        {
            try
            {
                log.Info("Retrieving global settings...");
                // Any exception here, whether from the load or from decrypting with the database
                // GUID, drops into the catch and the fallback chain.
                var settings = DecryptSettings(globalMonerisSettingsDao.Load());
                log.Info("Global settings retrieved successfully");
                return settings;
                
            }
            catch
            {
                log.Warn("Retrieving global settings failed, falling back on default settings");
                return DetermineGlobalSettings();
            }
        }

        public void SaveGlobalMonerisSettings(GlobalMonerisSettings settings)
        {
            globalMonerisSettingsDao.Save(EncryptSettings(settings));
        }

        private GlobalMonerisSettings DecryptSettings(GlobalMonerisSettings globalSettings)
        {
            globalSettings.ApiToken = Crypto.DecryptStringAes(globalSettings.ApiToken, optionsDao.DatabaseGuid);
            return globalSettings;
        }

        private GlobalMonerisSettings EncryptSettings(GlobalMonerisSettings globalSettings)
        {
            // Copy first so that encrypting does not overwrite the token on the object the caller
            // still holds; DecryptSettings, by contrast, changes the freshly loaded object in
            // place.
            var copyOfGlobalSettings = GlobalMonerisSettings.Copy(globalSettings);
            copyOfGlobalSettings.ApiToken = Crypto.EncryptStringAes(copyOfGlobalSettings.ApiToken, optionsDao.DatabaseGuid);
            return copyOfGlobalSettings;
        }

        private GlobalMonerisSettings DetermineGlobalSettings()
        {
            try
            {
                log.Info("Retrieving PowerPay LE settings...");
                var settings = powerPayLeSettingsDao.Load();
                log.Info("PowerPay LE settings were found");
                return CreateGlobalSettings(settings);
            }
            catch
            {
                log.Warn("Reverting to default settings.");
                return new GlobalMonerisSettings();
            }
        }

        private static GlobalMonerisSettings CreateGlobalSettings(PowerPayLeSettings settings)
        {
            // Only the token and store id carry over; TerminalIds keeps the constructor's new
            // instance, and the token is used as read, without passing through DecryptSettings.
            return new GlobalMonerisSettings { ApiToken = settings.ApiToken, StoreId = settings.StoreId };
        }
    }
}
