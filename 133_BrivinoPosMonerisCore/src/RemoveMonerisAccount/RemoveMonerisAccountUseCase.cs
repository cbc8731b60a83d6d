/*
 * Wipes the Moneris account from the global settings. It loads them, blanks the store ID and API
 * token, replaces the terminal ID collection with an empty one, and saves the result.
 */
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;

namespace Brivino.Pos.Moneris.Core.RemoveMonerisAccount
{
    public class RemoveMonerisAccountUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        public RemoveMonerisAccountUseCase(IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }


        public void RemoveMonerisAccount()
        {
            var monerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            RemoveMonerisAccount(monerisSettings);
            globalMonerisSettingsService.SaveGlobalMonerisSettings(monerisSettings);
        }

        /// <summary>
        /// Edits the loaded object in place; the changes persist only through the save the caller
        /// makes on that same object afterwards.
        /// </summary>
        private static void RemoveMonerisAccount(GlobalMonerisSettings monerisSettings)
        {
            monerisSettings.StoreId = string.Empty;
            monerisSettings.ApiToken = string.Empty;
            monerisSettings.TerminalIds = new TerminalIds();
        }
    }
}
