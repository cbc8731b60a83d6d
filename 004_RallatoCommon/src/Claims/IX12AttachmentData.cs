/*
 * Editable X12 attachment id byte and its description text.
 */
namespace Rallato.Common.Claims
{
    public interface IX12AttachmentData
    {
        byte X12Id {get;set;}
        string Description {get;set;}
    }
}
