namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Single sign-on mode; None is the zero default.
    /// </summary>
    public enum SingleSignOnMode
    {
        None = 0,
        PatientLockdown = 1,
        Tasks = 2,
        /// <summary>
        /// Names the presenters (180) use: patient sign-on, and site administration on the website
        /// </summary>
        Patient = PatientLockdown,
        Admin = 3
    }
}
