namespace Rallato.PORep.eDex
{
    /// <summary>
    /// What an eDex note (edex_notes.attachtotype) is attached to; the numbers are those of eDex's
    /// note sources (143's ENoteSource), which read the same rows.
    /// </summary>
    public enum eAttachType
    {
        Patient = 1,
        RawClaimStatus = 13,
        RawEob = 1001
    }
}
