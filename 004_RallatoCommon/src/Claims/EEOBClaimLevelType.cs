/*
 * Byte flag telling whether an EOB adjustment is at claim or service level.
 */
namespace Rallato.Common.Claims
{
    public enum EEOBClaimLevelType:byte
    {
        EOBClaimLevelAdjustment=0,
        EOBServiceLevelAdjustment
    }
}
