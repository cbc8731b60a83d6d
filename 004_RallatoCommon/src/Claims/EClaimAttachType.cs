/*
 * Byte-backed choice of sending the claim, the attachment, or both; Unknown is zero.
 */
namespace Rallato.Common.Claims
{
    public enum EClaimAttachType : byte
    {
        Unknown = 0,
        ClaimOnly,
        AttachmentOnly,
        ClaimAndAttachment,
    }
}
