/*
 * Editable description of an attachment: X12 id byte, text, note and image orientation.
 */
using Rallato.Common.Documents;

namespace Rallato.Common.Claims
{
    public interface IAttachmentInfo
    {
        byte X12Id {get;set;}
        string Description{get;set;}
        string Note { get; set; }
        EImageOrientation Orientation { get; set; }
    }
}
