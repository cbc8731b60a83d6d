namespace Rallato.Common.Claims
{
    /// <summary>
    /// There is no member at 0, so a default EClaimType matches neither Preauthorize nor Claim.
    /// </summary>
    public enum EClaimType:short
    {
        Preauthorize=1,
        Claim = 2,

        // The names that Rallato.PORep's record classes use.
        Preauth = Preauthorize,

        // The names that ClaimsApi (266) uses.
        Predetermination = Preauthorize
    }
}
