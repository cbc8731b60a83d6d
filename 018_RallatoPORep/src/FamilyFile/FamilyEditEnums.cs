namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// Chart statuses of procedure log rows that a family edit checks for pending items.
    /// </summary>
    public enum PORecordStatus : byte
    {
        Request = (byte)'_',
        Diag = (byte)'b',
        ClaimSent = (byte)'r',
        ClaimFiled = (byte)'s',
        ClaimIncomplete1 = (byte)'t',
        ClaimIncomplete2 = (byte)'u'
    }

    public enum ProcLogClass : byte
    {
        FullLog = 12
    }

    /// <summary>
    /// Claim status that a family edit leaves aside.
    /// </summary>
    public enum eClmStatus : short
    {
        Registered = 0
    }
}
