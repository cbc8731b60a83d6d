namespace Rallato.Common.Claims
{
    /// <summary>
    /// Undefined is the implicit 0, so a default target matches no real target.
    /// </summary>
    public enum ElectronicAttachmentTarget
    {
        Undefined,
        Claim,
        Labcase,
        VALDETIALabcase,
        // A claim sent through VALDETIA (013's VALDETIA attachment plug).
        VALDETIA_Claim
    }
}
