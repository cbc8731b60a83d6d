namespace Rallato.Common.Claims
{
    /// <summary>
    /// The claim format (a claim format definition's id, admin.fulldef deftype 13) that a claim takes when
    /// no carrier gives one.
    /// </summary>
    public enum EDefaultClaimFormat : byte
    {
        ADA_1999 = 1,
    }
}
