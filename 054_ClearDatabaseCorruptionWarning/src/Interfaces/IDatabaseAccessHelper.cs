namespace ClearDatabaseCorruptionWarning.Interfaces
{
    /// <summary>
    /// Database access helper interface
    /// </summary>
    internal interface IDatabaseAccessHelper
    {
        /// <summary>
        /// Reads the restore snapshot failed flag
        /// </summary>
        /// <param name="flag">output restore snapshot failed flag</param>
        /// <returns>True if successful</returns>
        bool ReadRestoreSnapshotFailedFlag(out string flag);

        /// <summary>
        /// Clears the corruption warning database option
        /// </summary>
        /// <returns>True if successful</returns>
        bool ClearDatabaseCorruptionWarning();
    }
}
