using Rallato.Common.Documents;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Files a text (a receipt, a report) in the Document Center under the named category and entity.
    /// </summary>
    public class DocumentCreator
    {
        /// <summary>
        /// Creates the document "description - postfix" and returns its attachment id, or 0 when the
        /// category does not exist or the document could not be written.
        /// </summary>
        public int SaveStringToDocCenter(string source, string description, string categoryName, string postfix,
            EDocumentFormat format, DocumentAttachmentKey key, Connection connection)
        {
            var manager = new DocumentManager();
            DCDocumentCategory category = manager.GetCategoryByName(categoryName, connection);
            if (category == null)
                return 0;
            string title = string.IsNullOrEmpty(postfix) ? description : description + " - " + postfix;
            DCDocumentAttachment attachment;
            DBOpResult result = manager.CreateNewOLEDocumentFromString(source, format, key, out attachment, category, title, connection);
            return result.Result == EDBResult.Success && attachment != null ? attachment.AttachmentKey : 0;
        }
    }
}
