/*
 * Adds an X12 identifier and a claim-kind restriction to an X12 attachment id.
 */
namespace Rallato.Common.Claims
{
    public interface IElectronicAttachmentType:IX12AttachmentData
    {
        EX12AttachmentClaimRestrictor X12ClaimRestrictor { get; set; }
        string X12Identifier { get; set; }
    }
}
