using System;
using System.IO;
using System.Linq;
using System.Text;
using Rallato.Common.Documents;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Documents;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Creates Document Center documents: a Document row, its page file in the practice's document folder
    /// (DocCenter\&lt;DocId&gt; with the format's extension) and a DocAttach row that files it under an entity.
    /// </summary>
    public partial class DocumentManager
    {
        /// <summary>The category of that exact name, or null when the practice has none.</summary>
        public DCDocumentCategory GetCategoryByName(string categoryName, IConnection connection)
        {
            var record = (connection ?? Manager.GetNewConnection()).GetEntities<DocCategoryRecord>()
                .FirstOrDefault(c => string.Equals(c.Name, categoryName, StringComparison.Ordinal));
            return record == null ? null : new DCDocumentCategory(record);
        }

        public DBOpResult CreateNewOLEDocumentFromString(string sourceString, EDocumentFormat format, DocumentAttachmentKey key,
            out DCDocumentAttachment newAttachment, DCDocumentCategory category, string description, IConnection connection)
        {
            newAttachment = null;
            connection = connection ?? Manager.GetNewConnection();
            var document = new DCDocumentRecord
            {
                CategoryId = category?.Key ?? 0,
                Description = description,
                Pages = 1,
                CreateDate = DateTime.Now,
                DocumentFormat = format
            };
            if (!document.Insert(connection))
                return new DBOpResult(EDBResult.Failed);

            string file = DCDocument.GetPageFile(document.DocId, format);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, sourceString, Encoding.UTF8);

            var attachment = new DocAttachmentRecord { DocumentId = document.DocId, AttachedToType = key.Type, AttachToId = key.ForiegnKey };
            if (!attachment.Insert(connection))
                return new DBOpResult(EDBResult.Failed);

            newAttachment = new DCDocumentAttachment(new DCDocument(document)) { AttachmentKey = attachment.AutoIncKey };
            return new DBOpResult(EDBResult.Success);
        }
    }

    /// <summary>A Document Center category (DocCat).</summary>
    public partial class DCDocumentCategory
    {
        public DCDocumentCategory(DocCategoryRecord record)
        {
            this.record = record;
            Key = record.Key;
            Name = record.Name;
        }

        public int Key { get; private set; }

        public string Name { get; set; }
    }

    /// <summary>Where documents go that are filed under no patient or carrier yet.</summary>
    public static class UnfiledDocumentEntity
    {
        public static readonly DocumentAttachmentKey UnfiledAttachmentKey = new DocumentAttachmentKey { Type = EAttachmentEntityType.Unfiled, ForiegnKey = 0 };
    }

    public partial class DCDocumentAttachment
    {
        /// <summary>The DocAttach row that files the document.</summary>
        public int AttachmentKey { get; set; }
    }

    public partial class DCDocument
    {
        DCDocumentRecord record;

        public DCDocument()
        {
        }

        public DCDocument(DCDocumentRecord record)
        {
            this.record = record;
        }

        public int DocumentId => record?.DocId ?? 0;

        /// <summary>The page file of a document: DocCenter\&lt;DocId&gt;.&lt;ext&gt; in the practice's document folder.</summary>
        public static string GetPageFile(int documentId, EDocumentFormat format)
        {
            string ext = format == EDocumentFormat.HTML ? ".htm" : format == EDocumentFormat.RTF ? ".rtf" : ".txt";
            return Path.Combine(RegFuncs.GetDocPath(), "DocCenter", documentId + ext);
        }

        /// <summary>Writes the note (and the rest of the document row) back.</summary>
        public DBOpResult DbUpdate(IConnection connection)
        {
            record.Note = Note;
            return new DBOpResult(record.Update(connection ?? Rallato.Persist.Core.Manager.GetNewConnection()) ? EDBResult.Success : EDBResult.Failed);
        }
    }
}
