/*
 * Contract for loading and saving global Moneris settings.
 */
namespace Brivino.Pos.Moneris.Core.Settings
{
    public interface IGlobalMonerisSettingsDao
    {
        GlobalMonerisSettings Load();

        void Save(GlobalMonerisSettings settings);
    }
}
