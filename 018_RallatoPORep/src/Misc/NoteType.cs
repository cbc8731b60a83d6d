namespace Rallato.PORep.Misc
{
    /// <summary>
    /// FullNotes note type of the billing statement notes.
    /// </summary>
    public enum NoteType : byte
    {
        billingStatementNote = 37
    }
}
