/*
 * Points the global merchant settings location at the global settings location, and the local
 * merchant location at the terminal settings location.
 */
using Brivino.Pos.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Moneris
{
    public class MonerisSettingsLocator : BaseSettingsLocator
    {
        public override string GetGlobalMerchantSettingsLocation()
        {
            return GetGlobalSettingsLocation();
        }

        public override string GetLocalMerchantSettingsLocation()
        {
            return GetTerminalSettingsLocation();
        }
    }
}
