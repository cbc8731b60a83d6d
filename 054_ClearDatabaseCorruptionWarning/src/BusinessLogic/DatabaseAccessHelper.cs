namespace ClearDatabaseCorruptionWarning.BusinessLogic
{
    using System.Runtime.ExceptionServices;
    using Rallato.InstallHelper.Classes;
    using Interfaces;

    /// <summary>
    /// Database access helper class
    /// </summary>
    public class DatabaseAccessHelper : IDatabaseAccessHelper
    {
        /// <summary>
        /// Clears the corruption warning database option
        /// </summary>
        /// <returns>True if successful</returns>
        [HandleProcessCorruptedStateExceptions]
        public bool ClearDatabaseCorruptionWarning()
        {
            bool success = false;
            try
            {
                // Any exception, including corrupted-state ones allowed by the attribute, leaves
                // success false, so callers only see a boolean.
                success = new DatabaseAccess().ResetRestoreSnapshotFailedFlagInOptionsTable();
            }
            catch 
            {
            }

            return success;
        }

        /// <summary>
        /// Reads the restore snapshot failed flag
        /// </summary>
        /// <param name="flag">output restore snapshot failed flag</param>
        /// <returns>True if successful</returns>
        [HandleProcessCorruptedStateExceptions]
        public bool ReadRestoreSnapshotFailedFlag(out string flag)
        {
            bool success = false;
            // Set before the call so the out value is an empty string, not null, whenever the read
            // throws.
            flag = string.Empty;
            try
            {
                success = new DatabaseAccess().ReadRestoreSnapshotFailedFlag(out flag);
            }
            catch
            {
            }

            // A true result can still carry an empty flag; the caller treats empty or whitespace
            // as the flag being clear.
            return success;
        }
    }
}
