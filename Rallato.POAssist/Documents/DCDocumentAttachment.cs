namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// A document of the Document Center as its tree shows it: the node's Tag for a document.
    /// </summary>
    public partial class DCDocumentAttachment
    {
        readonly DCDocument document;

        public DCDocumentAttachment(DCDocument document)
        {
            this.document = document;
        }

        public DCDocument Document
        {
            get { return document; }
        }
    }

    /// <summary>
    /// A stored document; its note is the text that the user gave it.
    /// </summary>
    public partial class DCDocument
    {
        public string Note
        {
            get { return record?.Note; }
            set { if (record != null) record.Note = value; }
        }
    }
}
