using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    /// <summary>
    /// Loads settings for this payment provider.
    /// </summary>
    public interface IPowerPayLeSettingsDao
    {
        /// <summary>
        /// Takes no arguments and returns one settings object.
        /// </summary>
        PowerPayLeSettings Load();
    }
}
