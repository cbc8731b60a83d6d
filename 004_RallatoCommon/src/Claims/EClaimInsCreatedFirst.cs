namespace Rallato.Common.Claims
{
    /// <summary>
    /// Create in the order of the enum
    /// </summary>
    public enum EClaimInsCreatedFirst : short
    {
        /// <summary>
        /// Dental and Medical are numbered in creation order, with None at 0 meaning neither comes
        /// first.
        /// </summary>
        None = 0,
        Dental = 1,
        Medical = 2
    }
}
