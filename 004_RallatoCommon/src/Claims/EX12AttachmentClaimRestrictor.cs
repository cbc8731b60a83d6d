/*
 * Claim kinds an X12 attachment type may be used with; Undefined is the zero default.
 */
namespace Rallato.Common.Claims
{
    public enum EX12AttachmentClaimRestrictor
    {
        Undefined,
        Dental,
        Medical,
        DentalOrMedical,
    }
}
