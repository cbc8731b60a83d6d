namespace Rallato.PORep
{
    public partial class ApptHistRecord
    {
        /// <summary>
        /// What Deletedflag says of a history row: 0 a live row; the patient archive (175) marks the history of the
        /// appointments it deletes so that the archived list no longer shows them.
        /// </summary>
        public enum EApptTypes : byte
        {
            None = 0,
            DeleteApptFromArchivedList = 1
        }
    }
}
