/*
 * Byte EOB claim kind: 0 unknown, 1 dental, 2 medical.
 */
namespace Rallato.Common.Claims
{
    public enum EEOBClaimType : byte
    {
        EOBClaimUnknown = 0,
        EOBClaimDental = 1,
        EOBClaimMedical = 2
    }
}
