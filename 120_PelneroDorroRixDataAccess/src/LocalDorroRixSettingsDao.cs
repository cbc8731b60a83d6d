/*
 * Keeps per-machine terminal settings as JSON in the TerminalSettings options section, keyed by
 * the machine name, so each workstation reads and writes its own record. As with the global
 * settings, a legacy XML file is migrated into the options store and deleted before every load or
 * save. Load exposes only the receipt printer and signature flag. Save reads the stored record,
 * changes those two fields and writes it back, so the other stored fields keep their values.
 */
using System;
using Pelnero.DataAccess.File;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Newtonsoft.Json;
using File = System.IO.File;

namespace Pelnero.DorroRix.DataAccess
{
    /// <summary>
    /// Sets the root element name TerminalSettings for XML serialization of this type.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(ElementName = "TerminalSettings")]
    public class LocalDorroRixSettings
    {
        /// <summary>
        /// String fields start empty, while numeric and bool fields keep their defaults of zero and
        /// false.
        /// </summary>
        public LocalDorroRixSettings()
        {
            ComPort = string.Empty;
            ReceiptPrinter = string.Empty;
        }

        public string ComPort { get; set; }

        public int CommandTimeout { get; set; }

        public int ConnectionTimeout { get; set; }

        public string ReceiptPrinter { get; set; }

        public bool SignTransaction { get; set; }

        public int InitializeWaitTime { get; set; }
    }

    public class LocalDorroRixSettingsDao : ITerminalSettingsDao
    {
        private readonly XmlDao<LocalDorroRixSettings> xmlDao;
        private const string TerminalSettingsSection = "TerminalSettings";
        private static readonly ILog Log = Brivino.Logging.Logging.MakeLogger(typeof(LocalDorroRixSettingsDao));
        private IOptionsRecordWrapper optionsRecordWrapper;

        public LocalDorroRixSettingsDao(ISettingsLocator settings, IOptionsRecordWrapper optionsRecordWrapper)
        {
            xmlDao = new XmlDao<LocalDorroRixSettings>(settings.GetTerminalSettingsLocation());
            this.optionsRecordWrapper = optionsRecordWrapper;
        }

        /// <summary>
        /// Migration errors are logged and rethrown; read and parse errors are already replaced
        /// with defaults below.
        /// </summary>
        public TerminalSettings Load()
        {
            try
            {
                TryMigrateTerminalSettingsFileToOptions();
                Log.Info($"Loading Terminal settings to options section: [{TerminalSettingsSection}]");
                var settings = LoadLocalDorroRixSettings();
                return new TerminalSettings
                {
                    ReceiptPrinter = settings.ReceiptPrinter,
                    SignTransaction = settings.SignTransaction
                };
            }
            catch
            {
                Log.Warn("Terminal settings failed to load. This may result in a major loss of functionality.");
                throw;
            }
        }

        public void Save(TerminalSettings settings)
        {
            TryMigrateTerminalSettingsFileToOptions();
            Log.Info($"Saving Terminal settings to options section: [{TerminalSettingsSection}]");
            // Starting from the stored record keeps ComPort, the timeouts and InitializeWaitTime.
            // If the stored JSON is unreadable, those fields come back as defaults and are saved
            // that way.
            LocalDorroRixSettings localDorroRixSettings = LoadLocalDorroRixSettings();
            localDorroRixSettings.ReceiptPrinter = settings.ReceiptPrinter;
            localDorroRixSettings.SignTransaction = settings.SignTransaction;
            Save(localDorroRixSettings);
            Log.Info("Terminal settings saved");
        }

        private LocalDorroRixSettings LoadLocalDorroRixSettings()
        {
            try
            {
                // Keying by Environment.MachineName means a renamed machine starts from an empty,
                // default record.
                string settingsValueJson = optionsRecordWrapper.GetOptionsValue(TerminalSettingsSection, Environment.MachineName, string.Empty);
                return settingsValueJson == string.Empty ? new LocalDorroRixSettings() : JsonConvert.DeserializeObject<LocalDorroRixSettings>(settingsValueJson);
            }
            catch
            {
                return new LocalDorroRixSettings();
            }
        }

        private void TryMigrateTerminalSettingsFileToOptions()
        {
            // The same one-time migration as the global settings, written under this machine's
            // key.
            if (File.Exists(xmlDao.FileLocation))
            {
                Log.Info($"Migrated terminal settings from file [{xmlDao.FileLocation}] to options section: [{TerminalSettingsSection}]");
                optionsRecordWrapper.SetOptionsValue(TerminalSettingsSection, Environment.MachineName, JsonConvert.SerializeObject(xmlDao.Load()));
                File.Delete(xmlDao.FileLocation);
            }
        }

        /// <summary>
        /// Overload taking the full record; it writes every field, unlike the public Save.
        /// </summary>
        private void Save(LocalDorroRixSettings localDorroRixSettings)
        {
            optionsRecordWrapper.SetOptionsValue(TerminalSettingsSection, Environment.MachineName, JsonConvert.SerializeObject(localDorroRixSettings));
        }
    }
}
