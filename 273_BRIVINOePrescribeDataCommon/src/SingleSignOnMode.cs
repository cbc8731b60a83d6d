namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Single sign-on mode; None is the zero default.
    /// </summary>
    public enum SingleSignOnMode
    {
        None = 0,
        PatientLockdown = 1,
        Tasks = 2
    }
}
