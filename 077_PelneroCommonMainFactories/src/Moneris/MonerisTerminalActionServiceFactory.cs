/*
 * Builds one shared MonerisTerminalActionService for the process by wiring an Ipp320Terminal to
 * Moneris settings DAOs and services. Make returns a lazily created instance. The instance is
 * created on the first call under double-checked locking on SyncRoot, and once it is set, no shown
 * code replaces it. Every DAO in the graph reads through the same MonerisSettingsLocator.
 */
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Moneris;
using Rallato.Common;
using Rallato.OptionProvider.Services;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Terminal;
using Brivino.Pos.Moneris.Terminals;

namespace Pelnero.Common.Main.Factories.Moneris
{
    public static class MonerisTerminalActionServiceFactory
    {
        /// <summary>
        /// Volatile ensures a thread that skips the lock sees a fully published reference, not a
        /// stale null.
        /// </summary>
        private static volatile MonerisTerminalActionService _instance;
        private static readonly object SyncRoot = new object();

        public static MonerisTerminalActionService Make()
        {
            return Instance;
        }

        private static MonerisTerminalActionService Instance
        {
            get
            {
                // The first check avoids taking the lock once the instance exists. The second
                // check, inside the lock, stops two racing first callers from each building a
                // terminal graph.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = MakeTerminalService();
                        }
                    }
                }
                return _instance;
            }
        }

        private static MonerisTerminalActionService MakeTerminalService()
        {
            // One locator is shared by every settings DAO below, so they all resolve settings from
            // the same source.
            var settingsLocator = new MonerisSettingsLocator();
            var merchantHostSettingsDao = new MonerisMerchantHostSettingsDao(settingsLocator);
            var terminalMonerisSettingsDao = new TerminalMonerisSettingsDao(settingsLocator);
            var responseMessagesService = new ResponseMessagesService(new ResponseMessagesDao(settingsLocator));
            var localMonerisSettingsService = new LocalMonerisSettingsService(terminalMonerisSettingsDao);
            var globalMonerisSettingsDao = new GlobalMonerisSettingsDao(settingsLocator, new OptionsRecordWrapper());
            var optionsDao = new OptionsDao(new DBOptionsProviderService());
            var powerPayLeSettingsDao = new PowerPayLeSettingsDao(settingsLocator);

            // The global settings service combines three sources: global Moneris settings, the
            // database-backed options, and PowerPay settings.
            var terminal = new Ipp320Terminal(
                new GlobalMonerisSettingsService(
                    globalMonerisSettingsDao,
                    optionsDao,
                    powerPayLeSettingsDao),
                localMonerisSettingsService,
                new EvtedorTerminalWrapper(),
                responseMessagesService,
                merchantHostSettingsDao);

            return new MonerisTerminalActionService(terminal);
        }
    }
}
