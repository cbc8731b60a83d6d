/*
 * Keeps the global Moneris store ID, API token and terminal IDs as one JSON string in an options
 * section, keyed by the machine name. Load and Save both first move any legacy XML global settings
 * file into that options value and delete the file, and only then read the stored JSON. Load
 * copies the stored fields into a new GlobalMonerisSettings. Save merges the incoming fields into
 * the stored object and writes the whole object back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Pelnero.DataAccess.File;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using Newtonsoft.Json;

namespace Pelnero.DorroRix.DataAccess.Moneris
{
    public class GlobalMonerisSettingsDao : IGlobalMonerisSettingsDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(GlobalMonerisSettingsDao));
        private readonly XmlDao<DorroRixGlobalSettings> xmlDao;
        private const string DorroRixGlobalSettingsSection = "DorroRixGlobalSettings";
        private readonly IOptionsRecordWrapper optionsRecordWrapper;

        public GlobalMonerisSettingsDao(ISettingsLocator settings, IOptionsRecordWrapper optionsRecordWrapper)
        {
            // The XML reader is used only for migration: its file location is checked for a legacy
            // file, which is read once and then deleted.
            xmlDao = new XmlDao<DorroRixGlobalSettings>(settings.GetGlobalSettingsLocation());
            this.optionsRecordWrapper = optionsRecordWrapper;
        }

        public GlobalMonerisSettings Load()
        {
            try
            {
                // Migration runs before the read, so a legacy file still on disk overwrites
                // whatever this machine's options value held.
                TryMigrateDorroRixGlobalSettingsFileToOptions();

                Log.Info($"Loading Moneris global settings from options section: [{DorroRixGlobalSettingsSection}]");

                var globalSettings = LoadDorroRixGlobalSettings();

                return new GlobalMonerisSettings
                {
                    StoreId = globalSettings.StoreId,
                    ApiToken = globalSettings.ApiToken,
                    TerminalIds = TerminalIds.Copy(globalSettings.TerminalIds)
                };
            }
            catch
            {
                Log.Warn("Moneris global settings failed to load. This may result in a major loss of functionality.");
                // The warning is logged and the original exception is rethrown unchanged to the
                // caller.
                throw;
            }
        }

        public void Save(GlobalMonerisSettings settings)
        {
            TryMigrateDorroRixGlobalSettingsFileToOptions();

            Log.Info($"Saving Moneris global settings to options section: [{DorroRixGlobalSettingsSection}]");

            // Starting from the stored object keeps any stored fields that this method does not
            // copy.
            var global_settings = LoadDorroRixGlobalSettings();
            global_settings.StoreId = settings.StoreId;
            global_settings.ApiToken = settings.ApiToken;
            global_settings.TerminalIds = TerminalIds.Copy(settings.TerminalIds);

            // The key is the machine name, so each machine keeps its own global settings under the
            // same section.
            optionsRecordWrapper.SetOptionsValue(DorroRixGlobalSettingsSection,
                Environment.MachineName,
                JsonConvert.SerializeObject(global_settings));

            Log.Info($"Saved Moneris global settings to options section: {DorroRixGlobalSettingsSection}");
        }

        [ExcludeFromCodeCoverage]
        private DorroRixGlobalSettings LoadDorroRixGlobalSettings()
        {
            try
            {
                var serializedSettings = optionsRecordWrapper.GetOptionsValue(DorroRixGlobalSettingsSection,
                    Environment.MachineName,
                    string.Empty);

                // An empty stored value means nothing has been saved yet, and it yields default
                // settings; any failure to read or deserialize also yields defaults.
                return serializedSettings.Equals(string.Empty)
                    ? new DorroRixGlobalSettings()
                    : JsonConvert.DeserializeObject<DorroRixGlobalSettings>(serializedSettings);
            }
            catch (Exception)
            {
                return new DorroRixGlobalSettings();
            }
        }

        [ExcludeFromCodeCoverage]
        private void TryMigrateDorroRixGlobalSettingsFileToOptions()
        {
            // The options value is written before the file is deleted, so if the write throws, the
            // file stays and migration is tried again on the next call.
            if (System.IO.File.Exists(xmlDao.FileLocation))
            {
                Log.Info($"Migrated global settings from file [{xmlDao.FileLocation}] to options section: [{DorroRixGlobalSettingsSection}]");

                optionsRecordWrapper.SetOptionsValue(DorroRixGlobalSettingsSection,
                    Environment.MachineName,
                    JsonConvert.SerializeObject(xmlDao.Load()));

                System.IO.File.Delete(xmlDao.FileLocation);
            }
        }
    }
}
