/*
 * Loads global settings for a data ID from the DAO, with a two-stage fallback when that load
 * throws. The first fallback builds a GlobalSettings from the PowerPayLeSettings, copying only the
 * custom receipt footer and its print flag. If that load also throws, it returns a new default
 * GlobalSettings, so GetGlobalSettings does not throw from either load. Saving goes straight to
 * the DAO with no catch or fallback.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class GlobalSettingsService : IGlobalSettingsService
    {
        private readonly IGlobalSettingsDao globalSettingsDao;
        private readonly IPowerPayLeSettingsDao powerPayLeSettingsDao;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(GlobalSettingsService));

        public GlobalSettingsService(IGlobalSettingsDao globalSettingsDao, IPowerPayLeSettingsDao powerPayLeSettingsDao)
        {
            this.globalSettingsDao = globalSettingsDao;
            this.powerPayLeSettingsDao = powerPayLeSettingsDao;
        }

        public GlobalSettings GetGlobalSettings(IDataId dataId)
        {
            try
            {
                log.Info("Retrieving global settings...");

                var globalSettings = globalSettingsDao.Load(dataId);

                log.Info("Global settings retrieved successfully");

                return globalSettings;
            }
            catch
            {
                // The first exception is discarded without being logged.
                return DetermineGlobalSettings();
            }
        }

        public void SaveGlobalSettings(IDataId dataId, GlobalSettings globalSettings)
        {
            globalSettingsDao.Save(dataId, globalSettings);
        }

        private GlobalSettings DetermineGlobalSettings()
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

                return new GlobalSettings();
            }
        }

        private static GlobalSettings CreateGlobalSettings(PowerPayLeSettings settings)
        {
            // All other GlobalSettings members keep their default values.
            return new GlobalSettings { CustomReceiptFooter = settings.CustomFooter, PrintCustomReceiptFooter = settings.PrintCustomReceiptFooter };
        }
    }
}
