namespace Brivino.Pos.Moneris.Core.Settings
{
    /// <summary>
    /// Contract for loading and saving per-terminal local Moneris settings.
    /// </summary>
    public interface ITerminalMonerisSettingsDao
    {
        LocalMonerisSettings Load();

        void Save(LocalMonerisSettings settings);
    }
}
