namespace Rallato.PORep
{
    /// <summary>
    /// Note types of the FullNotes table that records outside this namespace name.
    /// </summary>
    public static class NoteRecord
    {
        public enum ENoteType : byte
        {
            ProcLogNote = 1
        }
    }
}
