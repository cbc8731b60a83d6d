using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rallato.Common.Documents;
using Rallato.Persist.Core;
using Rallato.PORep.Documents;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Filing a file as a Document Center document (204's DocumentCreator): the Document row, the
    /// file copied to DocCenter\&lt;DocId&gt; with its own extension, and one DocAttach row per entity.
    /// </summary>
    public partial class DocumentManager
    {
        /// <summary>Files the document as unfiled.</summary>
        public DBOpResult CreateNewOLEDocument(string fileName, EDocumentFormat format, out DCDocumentAttachment newAttachment)
        {
            return CreateNewOLEDocument(fileName, format, UnfiledDocumentEntity.UnfiledAttachmentKey, out newAttachment);
        }

        public DBOpResult CreateNewOLEDocument(string fileName, EDocumentFormat format, DocumentAttachmentKey key, out DCDocumentAttachment newAttachment)
        {
            newAttachment = null;
            var connection = Manager.GetNewConnection();
            var record = new DCDocumentRecord
            {
                CategoryId = FirstCategory?.Key ?? 0,
                Description = Path.GetFileNameWithoutExtension(fileName),
                Pages = 1,
                CreateDate = DateTime.Now,
                DocumentFormat = format
            };
            if (!record.Insert(connection))
                return new DBOpResult(EDBResult.Failed);

            string file = Path.Combine(RegFuncs.GetDocPath(), "DocCenter", record.DocId + Path.GetExtension(fileName));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.Copy(fileName, file, true);

            newAttachment = CreateNewAttachment(key, new DCDocument(record));
            return new DBOpResult(newAttachment.IsValid ? EDBResult.Success : EDBResult.Failed);
        }

        /// <summary>Files the document under one more entity; the attachment is not valid when the row could not be written.</summary>
        public DCDocumentAttachment CreateNewAttachment(DocumentAttachmentKey key, DCDocument document)
        {
            var row = new DocAttachmentRecord { DocumentId = document.DocumentId, AttachedToType = key.Type, AttachToId = key.ForiegnKey };
            var attachment = new DCDocumentAttachment(document) { DocumentAttachmentKey = key };
            if (row.Insert(Manager.GetNewConnection()))
                attachment.AttachmentKey = row.AutoIncKey;
            return attachment;
        }

        /// <summary>The category of that name (case ignored when asked), or null.</summary>
        public DCDocumentCategory FindCategoryByName(string categoryName, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(categoryName))
                return null;
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var record = Manager.GetNewConnection().GetEntities<DocCategoryRecord>()
                .FirstOrDefault(c => string.Equals(c.Name, categoryName, comparison));
            return record == null ? null : new DCDocumentCategory(record);
        }

        /// <summary>The practice's category with the lowest key, or null when it has none.</summary>
        public DCDocumentCategory FirstCategory
        {
            get
            {
                var record = Manager.GetNewConnection().GetEntities<DocCategoryRecord>().OrderBy(c => c.Key).FirstOrDefault();
                return record == null ? null : new DCDocumentCategory(record);
            }
        }
    }

    public partial class DCDocumentAttachment
    {
        /// <summary>The DocAttach row's key (0 until the row is written).</summary>
        public int Key => AttachmentKey;

        public bool IsValid => AttachmentKey != 0;

        public DocumentAttachmentKey DocumentAttachmentKey { get; set; }
    }

    public partial class DCDocument
    {
        DCDocumentCategory category;

        /// <summary>The document's category; setting it is written by DbUpdate.</summary>
        public DCDocumentCategory Category
        {
            get { return category; }
            set
            {
                category = value;
                if (record != null) record.CategoryId = value?.Key ?? 0;
            }
        }

        /// <summary>The date the user filed the document for (the Document table has no column for it).</summary>
        public DateTime ReferenceDate { get; set; }

        /// <summary>The entities the document is filed under.</summary>
        public DCDocumentAttachment[] Attachments
        {
            get
            {
                return DocAttachmentRecord.LoadForDocument(DocumentId)
                    .Select(a => new DCDocumentAttachment(this, a))
                    .ToArray();
            }
        }

        public DBOpResult DbUpdate()
        {
            return DbUpdate(null);
        }
    }
}
