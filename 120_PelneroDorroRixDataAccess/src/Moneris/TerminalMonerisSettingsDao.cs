/*
 * Reads and writes the Moneris terminal connection values, meaning the COM port and three timing
 * values, in the XML terminal settings file. Load copies those four fields from the stored
 * LocalDorroRixSettings into a new LocalMonerisSettings. Save reads the stored object, overwrites
 * the same four fields and writes the whole object back. Both paths go through one read helper
 * that turns any load failure into default settings.
 */
using Pelnero.DataAccess.File;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Moneris.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Moneris
{
    public class TerminalMonerisSettingsDao : ITerminalMonerisSettingsDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(TerminalMonerisSettingsDao));
        private readonly XmlDao<LocalDorroRixSettings> xmlDao;

        public TerminalMonerisSettingsDao(ISettingsLocator settings)
        {
            xmlDao = new XmlDao<LocalDorroRixSettings>(settings.GetTerminalSettingsLocation());
        }

        public LocalMonerisSettings Load()
        {
            Log.Info("Loading Moneris terminal settings from [" + xmlDao.FileLocation + "]");

            try
            {
                return LoadLocalMonerisSettings();
            }
            catch
            {
                Log.Warn("Moneris terminal settings failed to load. This may result in a major loss of functionality.");
                // The warning is logged and the exception is rethrown unchanged.
                throw;
            }
        }

        public void Save(LocalMonerisSettings settings)
        {
            Log.Info("Saving Moneris terminal settings to [" + xmlDao.FileLocation + "]");

            // Reading the existing file first keeps any fields of LocalDorroRixSettings that
            // this method does not copy.
            var local_settings = LoadTerminalSettings();
            local_settings.CommandTimeout = settings.CommandTimeout;
            local_settings.ComPort = settings.ComPort;
            local_settings.ConnectionTimeout = settings.ConnectionTimeout;
            local_settings.InitializeWaitTime = settings.InitializeWaitTime;

            // The whole object is written, so if the earlier read fell back to defaults, the other
            // fields are saved with default values.
            xmlDao.Save(local_settings);
            Log.Info("Moneris terminal settings saved");
        }

        private LocalMonerisSettings LoadLocalMonerisSettings()
        {
            var terminalSettings = LoadTerminalSettings();

            Log.Info("Moneris terminal settings loaded");
            // Only these four fields are exposed, and any other stored fields stay out of the
            // returned settings.
            return new LocalMonerisSettings
            {
                CommandTimeout = terminalSettings.CommandTimeout,
                ComPort = terminalSettings.ComPort,
                ConnectionTimeout = terminalSettings.ConnectionTimeout,
                InitializeWaitTime = terminalSettings.InitializeWaitTime,
            };
        }

        private LocalDorroRixSettings LoadTerminalSettings()
        {
            // Any exception from the XML load is swallowed and a default-constructed object is
            // returned, so Load and Save go on with defaults instead of failing.
            try
            {
                return xmlDao.Load();
            }
            catch
            {
                return new LocalDorroRixSettings();
            }
        }
    }
}
