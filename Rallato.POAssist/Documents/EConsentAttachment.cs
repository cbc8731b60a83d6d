using Rallato.PORep.Documents;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// The attachment of a signed electronic consent form (a document of format EConsent): the tree shows it with
    /// its own image and it is never dragged or merged.
    /// </summary>
    public class EConsentAttachment : DCDocumentAttachment
    {
        public EConsentAttachment(DCDocument document, DocAttachmentRecord row) : base(document, row)
        {
        }
    }
}
