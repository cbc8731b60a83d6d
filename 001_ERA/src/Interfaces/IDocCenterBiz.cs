/*
 * Stores combined HTML with a note for a carrier id, returning a bool and an attachment id.
 */
namespace ERA.Interfaces
{
    public interface IDocCenterBiz
    {
        bool SaveHTML_InsCarrierToDocCenter(int carrierId, string combinedHtmlPages, string documentNote, out int DCAttachmentId);
    }
}
