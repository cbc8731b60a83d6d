namespace Brivino.Pos.Moneris.Core.Settings
{
    /// <summary>
    /// Service contract for getting and saving local Moneris settings.
    /// </summary>
    public interface ILocalMonerisSettingsService
    {
        LocalMonerisSettings GetLocalMonerisSettings();

        void SaveLocalMonerisSettings(LocalMonerisSettings localMonerisSettings);
    }
}
