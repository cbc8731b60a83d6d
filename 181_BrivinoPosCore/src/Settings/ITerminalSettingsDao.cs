/*
 * Declares a parameterless load and a save of TerminalSettings.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface ITerminalSettingsDao
    {
        TerminalSettings Load();
        void Save(TerminalSettings settings);
    }
}
