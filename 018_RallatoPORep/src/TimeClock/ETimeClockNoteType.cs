namespace Rallato.PORep.TimeClock
{
    /// <summary>
    /// Declares which, of any number of choices, were made when creating a timeclock note in our system
    /// </summary>
    public enum ETimeClockNoteType : byte
    {
        /// <summary>
        /// Values are stored as single bytes in the database, so the numbers must stay fixed; they
        /// are not sequential, so do not assume ordering.
        /// </summary>
        Undefined = 120,      //Basically means we have no clue which means bad news - only appears in error conditions

        /// <summary>
        /// default for system generated type
        /// </summary>
        SystemAdded = 115,

        /// <summary>
        /// Means that the note was added by the user
        /// </summary>
        UserAdded = 117,        //saved db state only

        /// <summary>
        /// The note has been edited
        /// </summary>
        UserModified = 109,       //saved db state only

        /// <summary>
        /// The note has been deleted
        /// </summary>
        UserDeleted = 100     //db state only  - linkage is removed from clock so it will be garbage collected by db later
    }
}
