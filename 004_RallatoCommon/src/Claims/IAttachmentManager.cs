/*
 * Deletes a document by integer key and reports the outcome as a bool.
 */
namespace Rallato.Common.Claims
{
    public interface IAttachmentManager
    {
        bool DeleteDocument(int key);
    }
}
