/*
 * Wraps a DocumentManager, created once per instance, for document-center storage. The first two
 * methods forward their calls unchanged. SaveHTMLToDocCenter chains them: it looks up a category
 * by name, creates an HTML document in it, then saves a note onto that document.
 */
using ERA.Interfaces;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.Persist.Common;

namespace ERA.DAL
{
    public class DocumentCenterMan : IDocumentCenterMan
    {
        readonly DocumentManager documentManager;

        public DocumentCenterMan()
        {
            documentManager = new DocumentManager();
        }

        public DBOpResult CreateNewOLEDocumentFromString(string sourceString, EDocumentFormat format,
            DocumentAttachmentKey key, out DCDocumentAttachment newAttachment,
            DCDocumentCategory category, string description, IConnection connection)
        {
            return documentManager.CreateNewOLEDocumentFromString(sourceString, format,
                key, out newAttachment, category, description, connection);
        }

        public DCDocumentCategory GetCategoryByName(string categoryName, IConnection connection)
        {
            return documentManager.GetCategoryByName(categoryName, connection);
        }

        /// <summary>
        /// Returns the new document id and sets DCAttachmentId only when both the create and the
        /// note update succeed; otherwise both are 0. The category name is also used as the
        /// document description. If the update fails after the create, the document already exists
        /// but 0 is still returned.
        /// </summary>
        public int SaveHTMLToDocCenter(string combinedHtmlPages,string documentNote,string categoryName,DocumentAttachmentKey key,IConnection connection, out int DCAttachmentId)
        {
            var documentId = 0;
            var docCenterCategory = documentManager.GetCategoryByName(categoryName, connection);
            var dbOpResult = documentManager.CreateNewOLEDocumentFromString(combinedHtmlPages,
                EDocumentFormat.HTML, key, out var dcDocumentAttachment, docCenterCategory, categoryName, connection);
            if (dbOpResult.OperationSuccessful)
            {
                dcDocumentAttachment.Document.Note = documentNote;
                dbOpResult = dcDocumentAttachment.Document.DbUpdate(connection);
                DCAttachmentId = 0;
                if (dbOpResult.OperationSuccessful)
                {
                    documentId = dcDocumentAttachment.Document.DocumentId;
                    DCAttachmentId = (int)dcDocumentAttachment.AttachmentKey;
                }
            }
            else
                DCAttachmentId = 0;
            return documentId;
        }
    }
}
