using Rallato.Persist;

namespace AccountAPI
{
    /// <summary>
    /// This enum is used to discriminate EOB Queries against the Claims ProcessStatus.
    /// </summary>
    public enum EOBComboBoxStatusType : byte
    {
        /// <summary>
        /// Values are positional for the combo box and queries; All must stay last.
        /// </summary>
        Processed = 0,
        Unprocessed = 1,
        Skipped = 2,
        AutoProcessed = 3,
        /// <summary>
        /// this returns all VISIBLE matching eobs on the DB.
        /// </summary>
        All = 4
    }
    /// <summary>
    /// Used to flag discrimination of the EobFileRecord update between batch and it's related claims.
    /// Batch level status updates are (Processed, Skipped, AutoProcessed)
    /// Claim-level status updates are (Unprocessed, User-Skipped)
    /// </summary>
    public enum EUpdateEobRecordType : int
    {
        /// <summary>
        /// Update the EobFileRecord tagged as a Batch record
        /// </summary>
        Batch = 0,
        /// <summary>
        /// Update the EobFileRecord(s) tagged as Claim records(s)
        /// </summary>
        Claim = 1
    }
}
