/*
 * Service contract for getting and saving global Moneris settings.
 */
namespace Brivino.Pos.Moneris.Core.Settings
{
    public interface IGlobalMonerisSettingsService
    {
        GlobalMonerisSettings GetGlobalMonerisSettings();

        void SaveGlobalMonerisSettings(GlobalMonerisSettings settings);
    }
}
