/*
 * Short-backed claim kind with no zero member, so default(EClaimType) names neither Preauthorize
 * nor Claim.
 */
namespace Rallato.Common.Claims
{
    public enum EClaimType:short
    {
        Preauthorize=1,
        Claim = 2,
    }
}
