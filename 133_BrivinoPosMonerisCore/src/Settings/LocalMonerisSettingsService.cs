/*
 * Reads and writes the terminal-local Moneris settings through the terminal settings DAO. After a
 * successful load, each timing still at zero is replaced with its default and a warning is logged;
 * nonzero values, negatives included, pass through unchanged. If loading or adjusting throws, a
 * fresh default object is returned, so callers get an object rather than an exception.
 */
using Brivino.Logging;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class LocalMonerisSettingsService : ILocalMonerisSettingsService
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(LocalMonerisSettingsService));
        private readonly ITerminalMonerisSettingsDao service;

        private const int DefaultCommandTimeout = 5000;
        private const int DefaultConnectionTimeout = 15000;
        private const int DefaultInitializeWaitTime = 1000;

        public LocalMonerisSettingsService(ITerminalMonerisSettingsDao service)
        {
            this.service = service;
        }

        public LocalMonerisSettings GetLocalMonerisSettings()
        {
            try
            {
                log.Info("Retrieving terminal settings...");
                var settings = service.Load();
                // The three adjustments change the loaded object in place and are not saved back,
                // so a stored zero is corrected again on every read.
                AdjustCommandTimeout(settings);
                AdjustConnecitonTimeout(settings);
                AdjustInitializeWaitTime(settings);
                log.Info("Terminal settings retrieved successfully");
                return settings;
                
            }
            catch
            {
                log.Warn("Retrieving terminal settings failed, falling back on default settings");
                return DefaultTerminalSettings();
            }
        }

        public void SaveLocalMonerisSettings(LocalMonerisSettings localMonerisSettings)
        {
            // Saved exactly as given: zero timings are not replaced here, only when the settings
            // are read back.
            service.Save(localMonerisSettings);
        }

        private void AdjustCommandTimeout(LocalMonerisSettings settings)
        {
            // Zero means unset; for example, a stored CommandTimeout of 0 comes back as 5000,
            // while a stored 3000 is kept.
            if (settings.CommandTimeout == 0)
            {
                log.Warn(string.Format("Adjusting command timeout from zero to the default value of [{0}]", DefaultCommandTimeout));
                settings.CommandTimeout = DefaultCommandTimeout;
            }
        }

        private void AdjustConnecitonTimeout(LocalMonerisSettings settings)
        {
            if (settings.ConnectionTimeout == 0)
            {
                log.Warn(string.Format("Adjusting connection timeout from zero to the default value of [{0}]", DefaultConnectionTimeout));
                settings.ConnectionTimeout = DefaultConnectionTimeout;
            }
        }

        private void AdjustInitializeWaitTime(LocalMonerisSettings settings)
        {
            if (settings.InitializeWaitTime == 0)
            {
                log.Warn(string.Format("Adjusting initialize wait time from zero to the default value of [{0}]", DefaultInitializeWaitTime));
                settings.InitializeWaitTime = DefaultInitializeWaitTime;
            }
        }

        private static LocalMonerisSettings DefaultTerminalSettings()
        {
            // Used when loading fails: every timing is set to its default and ComPort is empty.
            return new LocalMonerisSettings { ComPort = "", CommandTimeout = DefaultCommandTimeout,
                                              ConnectionTimeout = DefaultConnectionTimeout,
                                              InitializeWaitTime = DefaultInitializeWaitTime};
        }
    }
}
