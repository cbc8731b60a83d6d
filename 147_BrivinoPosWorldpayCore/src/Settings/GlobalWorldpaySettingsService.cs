/*
 * Loads, saves and removes the global Worldpay settings through the DAO. AccountToken is passed
 * through the Crypto helpers with the options DAO's DatabaseGuid as the key argument: reads
 * decrypt the token after loading, and writes encrypt a copy before saving. Each read has two
 * fallbacks. A failed load yields a fresh default settings object, and a failed decryption reloads
 * the settings and returns the stored values without decrypting.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class GlobalWorldpaySettingsService : IGlobalWorldpaySettingsService
    {
        private readonly IGlobalWorldpaySettingsDao globalWorldpaySettingsDao;
        private readonly IOptionsDao optionsDao;
        private readonly ILog Log = Brivino.Logging.Logging.MakeLogger(typeof(GlobalWorldpaySettingsService));

        public GlobalWorldpaySettingsService(IGlobalWorldpaySettingsDao globalWorldpaySettingsDao, IOptionsDao optionsDao)
        {
            this.globalWorldpaySettingsDao = globalWorldpaySettingsDao;
            this.optionsDao = optionsDao;
        }

        /// <summary>
        /// If decryption throws, the DAO is read a second time and the token is returned exactly as
        /// stored.
        /// </summary>
        public GlobalWorldpaySettings GetGlobalWorldpaySettings(IDataId dataId)
        {
            try
            {
                return DecryptSettings(GetSettingsUnEncrypted(dataId));
            }
            catch
            {
                Log.Warn("Unable to decrypt settings, falling back on default settings");
                return GetSettingsUnEncrypted(dataId);
            }            
        }

        /// <summary>
        /// Any load failure is swallowed and replaced by a new GlobalWorldpaySettings. Its Name and
        /// TerminalId carry their defaults, and its other fields are unset.
        /// </summary>
        private GlobalWorldpaySettings GetSettingsUnEncrypted(IDataId dataId)
        {
            try
            {
                Log.Info("Retrieving global settings...");
                var settings = globalWorldpaySettingsDao.Load(dataId);
                Log.Info("Global settings retrieved successfully");
                return settings;
            }
            catch
            {
                Log.Warn("Retrieving global settings failed, falling back on default settings");
                return new GlobalWorldpaySettings();
            }
        }

        public void SaveGlobalWorldpaySettings(IDataId dataId, GlobalWorldpaySettings globalWorldpaySettings)
        {
            globalWorldpaySettingsDao.Save(dataId, EncryptSettings(globalWorldpaySettings));
        }

        public void RemoveGlobalWorldpaySettings(IDataId dataId)
        {
            globalWorldpaySettingsDao.Remove(dataId);
        }

        /// <summary>
        /// Changes the passed object in place rather than copying it.
        /// </summary>
        private GlobalWorldpaySettings DecryptSettings(GlobalWorldpaySettings globalSettings)
        {
            globalSettings.AccountToken = Crypto.DecryptStringAes(globalSettings.AccountToken, optionsDao.DatabaseGuid);
            return globalSettings;
        }

        private GlobalWorldpaySettings EncryptSettings(GlobalWorldpaySettings globalSettings)
        {
            var globalSettingsCopy = GlobalWorldpaySettings.Copy(globalSettings);
            globalSettingsCopy.AccountToken = Crypto.EncryptStringAes(globalSettingsCopy.AccountToken, optionsDao.DatabaseGuid);
            return globalSettingsCopy;
        }


    }
}
