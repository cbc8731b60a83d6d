/*
 * Declares a parameterless get and a save of TerminalSettings, with no IDataId key.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface ILocalDorroRixSettingsService
    {
        TerminalSettings GetLocalDorroRixSettings();
        void SaveLocalDorroRixSettings(TerminalSettings terminalSettings);
    }
}
