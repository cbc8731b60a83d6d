namespace Rallato.PORep.CNSupport
{
    /// <summary>
    /// Kinds of rows in ClinicalNoteSup (its RecordType column).
    /// </summary>
    public enum RecordType : byte
    {
        Prompt = 1,
        Template = 2
    }
}
