/*
 * Loads and saves the terminal settings through the DAO. A failed load is logged and replaced by a
 * new default TerminalSettings.
 */
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class TerminalSettingsService : ILocalDorroRixSettingsService
    {
        private readonly ITerminalSettingsDao dao;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(TerminalSettingsService));

        public TerminalSettingsService(ITerminalSettingsDao dao)
        {
            this.dao = dao;
        }

        public TerminalSettings GetLocalDorroRixSettings()
        {
            try
            {
                log.Info("Retrieving terminal settings...");
                var entity = dao.Load();
                log.Info("Terminal settings retrieved successfully");
                return entity;
            }
            catch
            {
                log.Warn("Retrieving terminal settings failed, falling back on default settings");
                return new TerminalSettings();
            }
        }

        /// <summary>
        /// No catch here: save failures reach the caller, and SaveSettingsUseCase turns them into
        /// NotSaved.
        /// </summary>
        public void SaveLocalDorroRixSettings(TerminalSettings terminalSettings)
        {
            dao.Save(terminalSettings);
        }
    }
}
