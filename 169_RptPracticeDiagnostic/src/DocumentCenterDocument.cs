using System;
using System.Collections.Generic;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// What is written beside a report sent to the Document Center, as XML, for the unfiled
    /// document utility (Document.UnfiledUtility.exe) to file it: its note, date, type, category
    /// and the entities it is attached to.
    /// </summary>
    public class DocumentCenterDocument
    {
        public string Note { get; set; }
        public DateTime ReferenceDate { get; set; }
        public string DocumentType { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public List<DocumentCenterAttachment> Attachments { get; set; }
    }

    /// <summary>An entity the document is attached to, such as a provider ("PROVIDER", its number).</summary>
    public class DocumentCenterAttachment
    {
        public string Type { get; set; }
        public int Key { get; set; }
    }
}
