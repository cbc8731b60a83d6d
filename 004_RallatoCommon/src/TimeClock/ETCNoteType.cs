namespace Rallato.Common.TimeClock
{
    /// <summary>
    /// Enum representing various categories of notes that can be added for time clock entries
    /// </summary>
    public enum ETCNoteType : byte
    {
        /// <summary>
        /// The explicit values are spread out rather than consecutive, so never renumber them,
        /// because stored notes hold these bytes.
        /// </summary>
        Undefined = 0,
        SystemAdded = 115,
        UserAdded = 117,
        UserModified = 109,
        UserDeleted = 100
    }
}
