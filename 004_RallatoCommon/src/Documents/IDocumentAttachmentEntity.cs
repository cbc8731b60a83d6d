/*
 * Something documents attach to: its key, validity, display names and email address.
 */
namespace Rallato.Common.Documents
{
    public interface IDocumentAttachmentEntity
    {
        DocumentAttachmentKey AttachmentKey { get; }
        bool IsValid { get; }
        string Name_AttachmentNode { get; }
        string Name_TitleBar { get; }
        string Email_Address { get; }  //5041
    }
}
