/*
 * Stores DorroRix global settings as one JSON string in the options store, under section
 * DorroRixGlobalSettings and key DorroRix. Before every load or save, a legacy XML settings file,
 * if present, is read, written into that option and deleted, so later calls go straight to the
 * options store. Loads deserialize the JSON into DorroRixGlobalSettings and copy selected fields
 * into a GlobalSettings. Saves serialize the GlobalSettings object directly, so the two types
 * share property names in the stored JSON.
 */
using System.Collections.Generic;
using Pelnero.DataAccess.File;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Newtonsoft.Json;
using File = System.IO.File;

namespace Pelnero.DorroRix.DataAccess
{
    public class DorroRixGlobalSettings
    {
        /// <summary>
        /// Stays -1 when no stored value supplies it.
        /// </summary>
        public short PaymentAgreementPaymentType { get; set; } = -1;

        /// <summary>
        /// A freshly constructed instance has no null strings or lists; it is also the fallback
        /// when stored JSON is missing or unreadable.
        /// </summary>
        public DorroRixGlobalSettings()
        {
            StoreId = string.Empty;
            ApiToken = string.Empty;
            PrintCustomReceiptFooter = false;
            CustomReceiptFooter = string.Empty;
            PrintReceiptOption = default(PrintReceiptOption);
            PaymentTypeIDs = new List<byte>();
            TerminalIds = new TerminalIds();
        }

        public string CustomReceiptFooter { get; set; }

        public bool PrintCustomReceiptFooter { get; set; }

        public string StoreId { get; set; }

        public string ApiToken { get; set; }

        public PrintReceiptOption PrintReceiptOption { get; set; }

        public List<byte> PaymentTypeIDs { get; set; }

        public TerminalIds TerminalIds { get; set; }
    }

    public class GlobalSettingsDao : IGlobalSettingsDao
    {
        private readonly XmlDao<DorroRixGlobalSettings> xmlDao;
        private const string DorroRixGlobalSettingsSection = "DorroRixGlobalSettings";
        private const string DorroRixGlobalSettingKey = "DorroRix";
        private static readonly ILog Log = Brivino.Logging.Logging.MakeLogger(typeof(GlobalSettingsDao));
        private readonly IOptionsRecordWrapper optionsRecordWrapper;

        public GlobalSettingsDao(ISettingsLocator settings, IOptionsRecordWrapper optionsRecordWrapper)
        {
            xmlDao = new XmlDao<DorroRixGlobalSettings>(settings.GetGlobalSettingsLocation());
            this.optionsRecordWrapper = optionsRecordWrapper;
        }

        /// <summary>
        /// Exceptions from migration or mapping are logged as a warning and rethrown; read and
        /// parse failures never reach here because LoadDorroRixGlobalSettings replaces them with
        /// defaults.
        /// </summary>
        public GlobalSettings Load(IDataId dataId)
        {
            try
            {
                // Migration runs before the read, so a leftover legacy file's contents are what
                // gets loaded.
                TryMigrateDorroRixGlobalSettingsFileToOptions();
                Log.Info($"Loading global settings from options section: [{DorroRixGlobalSettingsSection}]");
                return LoadGlobalSettings();
            }
            catch
            {
                Log.Warn("Global settings failed to load. This may result in a major loss of functionality.");
                throw;
            }
        }

        /// <summary>
        /// Serializes the whole GlobalSettings object under the one DorroRix key, replacing the
        /// previous value.
        /// </summary>
        public void Save(IDataId dataId, GlobalSettings settings)
        {
            // Migration runs first, so the value written below replaces the migrated one instead
            // of being overwritten by a leftover file on the next call.
            TryMigrateDorroRixGlobalSettingsFileToOptions();
            Log.Info($"Saving global settings to options section: [{DorroRixGlobalSettingsSection}]");
            optionsRecordWrapper.SetOptionsValue(DorroRixGlobalSettingsSection, DorroRixGlobalSettingKey, JsonConvert.SerializeObject(settings));
            Log.Info("Global settings saved");
        }

        /// <summary>
        /// Copies five fields; PaymentTypeIDs goes into a new list, so the returned object does not
        /// share a list instance with the deserialized settings.
        /// </summary>
        private GlobalSettings LoadGlobalSettings()
        {
            DorroRixGlobalSettings dorroRixSettings = LoadDorroRixGlobalSettings();
            return new GlobalSettings
            {
                PaymentAgreementPaymentType = dorroRixSettings.PaymentAgreementPaymentType,
                PrintCustomReceiptFooter = dorroRixSettings.PrintCustomReceiptFooter,
                CustomReceiptFooter = dorroRixSettings.CustomReceiptFooter,
                PrintReceiptOption = dorroRixSettings.PrintReceiptOption,
                PaymentTypeIDs = new List<byte>(dorroRixSettings.PaymentTypeIDs),
            };
        }

        private DorroRixGlobalSettings LoadDorroRixGlobalSettings()
        {
            try
            {
                string settingsValueJson = optionsRecordWrapper.GetOptionsValue(DorroRixGlobalSettingsSection, DorroRixGlobalSettingKey, string.Empty);
                // The empty default passed above yields a default settings object instead of an
                // attempt to parse an empty string.
                return settingsValueJson == string.Empty ? new DorroRixGlobalSettings() : JsonConvert.DeserializeObject<DorroRixGlobalSettings>(settingsValueJson);
            }
            catch
            {
                // Any failure reading or parsing falls back silently to defaults, so bad JSON
                // loads as default settings rather than as an error.
                return new DorroRixGlobalSettings();
            }
        }

        private void TryMigrateDorroRixGlobalSettingsFileToOptions()
        {
            // If xmlDao.Load or SetOptionsValue throws, Delete is not reached and the file stays
            // for the next call to migrate again.
            if (File.Exists(xmlDao.FileLocation))
            {
                Log.Info($"Migrated global settings from file [{xmlDao.FileLocation}] to options section: [{DorroRixGlobalSettingsSection}]");
                optionsRecordWrapper.SetOptionsValue(DorroRixGlobalSettingsSection, DorroRixGlobalSettingKey, JsonConvert.SerializeObject(xmlDao.Load()));
                File.Delete(xmlDao.FileLocation);
            }
        }
    }
}
