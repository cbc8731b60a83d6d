/*
 * Document-center operations that each take an IConnection: looking up a category by name,
 * creating an attachment from a string in a given format, and saving combined HTML under a named
 * category and key, which returns an int and the attachment id.
 */
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using Rallato.Persist.Common;

namespace ERA.Interfaces
{
    public interface IDocumentCenterMan
    {
        DCDocumentCategory GetCategoryByName(string categoryName, IConnection connection);
        DBOpResult CreateNewOLEDocumentFromString(string sourceString, EDocumentFormat format, DocumentAttachmentKey key, out DCDocumentAttachment newAttachment, DCDocumentCategory category, string description, IConnection connection);
        int SaveHTMLToDocCenter(string combinedHtmlPages, string documentNote, string categoryName, DocumentAttachmentKey key, IConnection connection, out int DCAttachmentId);
    }
}
