namespace SolriTro.Interfaces
{
    /// <summary>
    /// Settings provider interface
    /// </summary>
    public interface ISettingsProvider
    {
        /// <summary>
        /// Gets a value indicating whether RALLATO server.
        /// </summary>
        bool IsRallatoServer { get; }

        /// <summary>
        /// Gets an EXE path.
        /// </summary>
        string EXEPath { get; }
    }
}
