/*
 * Attachment data plus how it is sent non-electronically and its control number.
 */
namespace Rallato.Common.Claims
{
    public interface INonElectornicData:IAttachmentData,IAttachmentInfo
    {
        ENonElectronicTransmissonCode NonElectronicTransCode { get; set; }
        string ControlNumber { get; set; }
    }
}
