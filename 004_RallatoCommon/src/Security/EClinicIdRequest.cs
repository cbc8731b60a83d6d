namespace Rallato.Common.Security
{
    /// <summary>
    /// Enum representing various inner system identifiers for clinics and their users
    /// </summary>
    public enum EClinicIdRequest : int
    {
        /// <summary>
        /// Undefined is zero, so a default value means no identifier kind was chosen.
        /// </summary>
        Undefined,
        ClinicInternalId,
        ClinicInternalDbId,
        UserInternalDbId,
        UserInternalId,
        UserDefaultDbId,
    }
}
