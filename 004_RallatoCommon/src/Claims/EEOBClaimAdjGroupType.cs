namespace Rallato.Common.Claims
{
    /// <summary>
    /// Members are implicitly numbered from 0, so reordering changes the stored byte values.
    /// </summary>
    public enum EEOBClaimAdjGroupType:byte
    {
        EOBTransactionHandlingTypeCO=0,
        EOBTransactionHandlingTypeCR,
        EOBTransactionHandlingTypeOA,
        EOBTransactionHandlingTypePI,
        EOBTransactionHandlingTypePR,

        // A group code that none of the above names (001 ERA stores it so)
        Unknown
    }
}
