/*
 * Stores per-machine local settings as JSON in the options table, in the LocalWorldPaySettings
 * section and keyed by the machine name. Before each Load and Save it checks for the older
 * per-machine XML file. If that file exists, its contents are copied into the options row and the
 * file is deleted, so the migration happens once per machine. Load hides every failure behind
 * default settings, while Save logs and rethrows.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Pelnero.DataAccess.File;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Newtonsoft.Json;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class LocalWorldpaySettingsDao : ILocalWorldpaySettingsDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(LocalWorldpaySettingsDao));
        private readonly XmlDao<LocalWorldpaySettings> xmlDao;

        private const string LocalWorldPaySettingsSection = "LocalWorldPaySettings";
        private IOptionsRecordWrapper optionsRecordWrapper;

        public LocalWorldpaySettingsDao(ISettingsLocator settings, IOptionsRecordWrapper optionsRecordWrapper)
        {
            xmlDao = new XmlDao<LocalWorldpaySettings>(settings.GetLocalMerchantSettingsLocation());
            this.optionsRecordWrapper = optionsRecordWrapper;
        }

        public LocalWorldpaySettings Load(IDataId dataId)
        {
            try
            {
                // Migration runs inside the try, so a failed migration makes Load return default
                // settings.
                TryMigrateLocaleWorldPaySettingsFileToOptions();

                Log.Info($"Loading Worldpay local settings from options section: [{LocalWorldPaySettingsSection}]");
                var settings = optionsRecordWrapper.GetOptionsValue(LocalWorldPaySettingsSection, Environment.MachineName, string.Empty);
                // An empty string is the default passed to GetOptionsValue, so a missing row gives
                // new default settings without calling the deserializer.
                return settings == string.Empty ? new LocalWorldpaySettings() : JsonConvert.DeserializeObject<LocalWorldpaySettings>(settings);
            }
            catch
            { 
                Log.Warn("Worldpay local settings failed to load. Returning default settings.");
                return new LocalWorldpaySettings();
            }
        }

        public void Save(LocalWorldpaySettings localWorldpaySettings)
        {
            try
            {
                // In Save, any migrated file values are written first and then overwritten by the
                // settings being saved.
                TryMigrateLocaleWorldPaySettingsFileToOptions();
                Log.Info($"Saving Worldpay local settings to options section [{LocalWorldPaySettingsSection}]");
                var serializedSettings = JsonConvert.SerializeObject(localWorldpaySettings);
                optionsRecordWrapper.SetOptionsValue(LocalWorldPaySettingsSection, Environment.MachineName, serializedSettings);
            }

            catch (Exception e)
            {
                Log.Warn($"Worldpay local settings failed to save. This may result in a major loss of functionality.", e);
                throw;
            }
        }

        private void TryMigrateLocaleWorldPaySettingsFileToOptions()
        {
            if (System.IO.File.Exists(xmlDao.FileLocation))
            {
                Log.Info($"Migrated  Worldpay local settings from file [{xmlDao.FileLocation}] to options section: [{LocalWorldPaySettingsSection}]");
                var serializedSettings = JsonConvert.SerializeObject(xmlDao.Load());
                optionsRecordWrapper.SetOptionsValue(LocalWorldPaySettingsSection, Environment.MachineName, serializedSettings);
                // Delete comes last, so if reading the file or writing the row fails, the file
                // stays and migration is tried again on the next call.
                System.IO.File.Delete(xmlDao.FileLocation);
            }
        }


    }
}
