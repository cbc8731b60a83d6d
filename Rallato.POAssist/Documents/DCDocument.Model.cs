using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Rallato.Common.Documents;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Documents;
using Rallato.PORep.Signature;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// One page of a Document Center document. An image page holds the path of its image file (taken out of the
    /// document's page file); a text, RTF, HTML or XML page holds the text; an Office or PDF page holds the path of
    /// the stored file.
    /// </summary>
    public class DCPage : IDocumentImagePage
    {
        public EImageOrientation Orientation { get; set; }

        public object PageData { get; set; }

        public System.Drawing.Image CachedImage { get; set; }

        /// <summary>The name of the file the page came from (its extension is the one an export keeps).</summary>
        public string OriginalFileName { get; set; }
    }

    /// <summary>
    /// The document's pages, locking and lifetime: image documents keep their pages in the page file
    /// (ZFileName: a zip archive, one image entry a page), every other format in DocCenter\&lt;DocId&gt;&lt;ext&gt;.
    /// A document is locked once an attachment of it is signed (LockedDate).
    /// </summary>
    public partial class DCDocument : IEditableDocument
    {
        /// <summary>The extensions (upper case, with the dot) that a document can be made of.</summary>
        public static readonly string[] SUPPORTED_EXTENSIONS =
        {
            ".BMP", ".GIF", ".PNG", ".JPG", ".JPEG", ".TIF", ".TIFF", ".JPE", ".JFIF", ".DIB",
            ".PDF", ".DOC", ".DOCX", ".PPT", ".PPTX", ".XLS", ".XLSX", ".TXT", ".RTF", ".XML", ".HTM", ".HTML"
        };

        private List<IDocumentPage> _documentPages;
        private bool _isDirty;

        public DocumentManager Manager { get; internal set; }

        public int Key => DocumentId;

        public bool IsValid => record != null && record.DocId != 0;

        /// <summary>Locked documents (a signed attachment) can no longer be edited.</summary>
        public bool IsLocked => record != null && record.LockedDate > DateTime.MinValue.AddYears(1);

        public DateTime ModifiedDate => record?.ModifiedDate ?? DateTime.MinValue;

        public byte X12DefId
        {
            get { return record?.X12DefId ?? 0; }
            set { if (record != null && record.X12DefId != value) { record.X12DefId = value; _isDirty = true; } }
        }

        public int NumberOfPages => record?.Pages ?? 0;

        public bool IsDirty => _isDirty;

        /// <summary>The tree's text for the document: its description, or its date when it has none.</summary>
        public string GetNodeDescription
        {
            get
            {
                string text = string.IsNullOrWhiteSpace(Description) ? "(no description)" : Description;
                return ReferenceDate.ToShortDateString() + " " + text;
            }
        }

        /// <summary>A description must be given and may hold at most 250 characters.</summary>
        public static bool IsValidDescription(string description)
        {
            return !string.IsNullOrWhiteSpace(description) && description.Length <= 250;
        }

        /// <summary>The file that holds a non-image document: DocCenter\&lt;DocId&gt; with the stored extension.</summary>
        public string PageFile
        {
            get
            {
                string folder = Path.Combine(RegFuncsPath, "DocCenter");
                if (!Directory.Exists(folder))
                    return GetPageFile(DocumentId, DocumentFormat);
                string file = Directory.GetFiles(folder, DocumentId + ".*").FirstOrDefault();
                return file ?? GetPageFile(DocumentId, DocumentFormat);
            }
        }

        private static string RegFuncsPath => Rallato.Shared.Nondb.RegFuncs.GetDocPath();

        private static bool IsTextFormat(EDocumentFormat format)
        {
            return format == EDocumentFormat.Text || format == EDocumentFormat.RTF || format == EDocumentFormat.HTML
                || format == EDocumentFormat.XML || format == EDocumentFormat.EConsent || format == EDocumentFormat.PDF;
        }

        public bool DocumentDataCanBeEdited => DocumentFormat == EDocumentFormat.Image && !IsLocked;

        public bool DocumentPageModified { get; set; }

        /// <summary>The pages, read from the page file on first use.</summary>
        public List<IDocumentPage> DocumentPages
        {
            get { return _documentPages ?? (_documentPages = LoadPages()); }
            set { _documentPages = value; DocumentPageModified = true; }
        }

        private List<IDocumentPage> LoadPages()
        {
            var pages = new List<IDocumentPage>();
            if (!IsValid)
                return pages;
            if (DocumentFormat == EDocumentFormat.Image)
            {
                if (!File.Exists(ZFileName))
                    return pages;
                string folder = Path.Combine(DCTempFilesManager.Instance.Folder, DocumentId.ToString());
                Directory.CreateDirectory(folder);
                using (ZipArchive zip = ZipFile.OpenRead(ZFileName))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string file = Path.Combine(folder, entry.Name);
                        entry.ExtractToFile(file, true);
                        pages.Add(new DCPage { PageData = file, OriginalFileName = entry.Name, Orientation = EImageOrientation.Normal });
                        OnPageFileUpdate("Reading document pages...", pages.Count, zip.Entries.Count);
                    }
                }
            }
            else
            {
                string file = PageFile;
                if (!File.Exists(file))
                    return pages;
                object data = IsTextFormat(DocumentFormat) ? (object)File.ReadAllText(file) : file;
                pages.Add(new DCPage { PageData = data, OriginalFileName = file });
            }
            return pages;
        }

        public void ClearCachedPageData()
        {
            _documentPages = null;
        }

        public IDocumentPage CreateBlankPage()
        {
            return new DCPage { Orientation = EImageOrientation.Normal };
        }

        /// <summary>True when another program holds the page file open (checked by opening it alone).</summary>
        public bool PageFileIsLocked(bool showMessage)
        {
            string file = DocumentFormat == EDocumentFormat.Image ? ZFileName : PageFile;
            if (!File.Exists(file))
                return false;
            try
            {
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    return false;
            }
            catch (IOException)
            {
                if (showMessage)
                    Console.WriteLine("The document's page file is in use: " + file);
                return true;
            }
        }

        private FileStream _lock;

        public bool LockPageFile()
        {
            try
            {
                string file = DocumentFormat == EDocumentFormat.Image ? ZFileName : PageFile;
                _lock = File.Exists(file) ? new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read) : null;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void UnlockPageFile()
        {
            _lock?.Dispose();
            _lock = null;
        }

        /// <summary>Writes the pages back: image pages into the page file (one entry a page), text into the file.</summary>
        public bool SavePageFile()
        {
            UnlockPageFile();
            try
            {
                WritePages(DocumentPages);
                record.Pages = DocumentPages.Count;
                record.Update(Rallato.Persist.Core.Manager.GetNewConnection());
                DocumentPageModified = false;
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidDataException)
            {
                Console.WriteLine("Unable to save the document's pages: " + ex.Message);
                return false;
            }
        }

        internal void WritePages(IList<IDocumentPage> pages)
        {
            if (DocumentFormat == EDocumentFormat.Image)
            {
                string file = ZFileName, temp = file + ".tmp";
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                using (ZipArchive zip = ZipFile.Open(temp, ZipArchiveMode.Create))
                {
                    int number = 1, done = 0;
                    foreach (IDocumentPage page in pages)
                    {
                        OnPageFileUpdate("Saving document pages...", ++done, pages.Count);
                        string source = page.PageData as string;
                        if (source == null || !File.Exists(source))
                            continue;
                        zip.CreateEntryFromFile(source, number++ + Path.GetExtension(source).ToLowerInvariant());
                    }
                }
                File.Copy(temp, file, true);
                File.Delete(temp);
            }
            else if (pages.Count > 0)
            {
                string file = PageFile;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                string source = pages[0].PageData as string;
                if (IsTextFormat(DocumentFormat))
                    File.WriteAllText(file, source ?? string.Empty, Encoding.UTF8);
                else if (source != null && File.Exists(source) && !string.Equals(Path.GetFullPath(source), Path.GetFullPath(file), StringComparison.OrdinalIgnoreCase))
                    File.Copy(source, file, true);
            }
        }

        public void RefreshManager()
        {
            Manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
        }

        /// <summary>Reads the document row again and forgets the loaded pages.</summary>
        public void Reload()
        {
            if (record != null)
                record.Load<DCDocumentRecord>(record.DocId);
            _documentPages = null;
            _isDirty = false;
        }

        /// <summary>Deletes the document: its attachments, its row (with the note) and its page file.</summary>
        public DBOpResult DbDelete(IConnection connection)
        {
            connection = connection ?? Rallato.Persist.Core.Manager.GetNewConnection();
            foreach (DocAttachmentRecord row in DocAttachmentRecord.LoadForDocument(DocumentId, connection))
                row.Delete(connection);
            if (!record.Delete(connection))
                return new DBOpResult(EDBResult.Failed);
            DeletePageFiles();
            Manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Delete, new object[] { this }));
            return new DBOpResult(EDBResult.Success);
        }

        internal void DeletePageFiles()
        {
            foreach (string file in new[] { ZFileName, PageFile })
                if (File.Exists(file))
                    File.Delete(file);
        }

        /// <summary>Files the document under one more entity.</summary>
        public DCDocumentAttachment CreateNewAttachment(DocumentAttachmentKey key)
        {
            DCDocumentAttachment attachment = (Manager ?? new DocumentManager()).CreateNewAttachment(key, this);
            Manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.AttachmentsModified));
            return attachment;
        }

        public bool EntityIsAttachedToDocument(DocumentAttachmentKey key, IConnection connection)
        {
            return DocAttachmentRecord.LoadForDocument(DocumentId, connection).Any(a => a.DocumentAttachmentKey.Equals(key));
        }

        /// <summary>Documents can be merged into this one when all are valid, unlocked and of its format.</summary>
        public DBOpResult ValidateMergeDocument(IEnumerable<DCDocument> documents)
        {
            bool valid = IsValid && !IsLocked && documents.All(d => d != null && d.IsValid && !d.IsLocked && d.DocumentFormat == DocumentFormat);
            return new DBOpResult(valid ? EDBResult.Success : EDBResult.ValidationError);
        }

        /// <summary>
        /// Appends the pages of the other (image) documents to this one and deletes them; SuccessWithMessage when
        /// the pages were merged but a source document could not be deleted.
        /// </summary>
        public DBOpResult MergeDocuments(List<DCDocument> documents)
        {
            documents = documents.Where(d => d != null && d.DocumentId != DocumentId).ToList();
            if (ValidateMergeDocument(documents).Result != EDBResult.Success || DocumentFormat != EDocumentFormat.Image)
                return new DBOpResult(EDBResult.Failed);
            List<IDocumentPage> pages = DocumentPages.ToList();
            foreach (DCDocument document in documents)
                pages.AddRange(document.DocumentPages);
            DocumentPages = pages;
            if (!SavePageFile())
                return new DBOpResult(EDBResult.Failed);
            bool allDeleted = true;
            foreach (DCDocument document in documents)
                allDeleted &= document.DbDelete(null).Result == EDBResult.Success;
            Manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
            return new DBOpResult(allDeleted ? EDBResult.Success : EDBResult.SuccessWithMessage);
        }

        /// <summary>Takes the document off every entity and files it as unfiled.</summary>
        public DBOpResult Unfile()
        {
            IConnection connection = Rallato.Persist.Core.Manager.GetNewConnection();
            foreach (DocAttachmentRecord row in DocAttachmentRecord.LoadForDocument(DocumentId, connection))
            {
                if (row.SignatureId != 0)
                    return new DBOpResult(EDBResult.ValidationError) { AdditionalInfoText = "A signed document cannot be unfiled." };
            }
            foreach (DocAttachmentRecord row in DocAttachmentRecord.LoadForDocument(DocumentId, connection))
                row.Delete(connection);
            DCDocumentAttachment unfiled = Manager.CreateNewAttachment(UnfiledDocumentEntity.UnfiledAttachmentKey, this);
            Manager.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.AttachmentChanged));
            return new DBOpResult(unfiled.IsValid ? EDBResult.Success : EDBResult.Failed);
        }

        internal void Lock(IConnection connection)
        {
            record.LockedDate = DateTime.Now;
            record.Update(connection);
        }

        internal DCDocumentRecord Record => record;
    }

    /// <summary>The attachment's row (admin.docattach): its date, its signature, deleting, re-filing and signing.</summary>
    public partial class DCDocumentAttachment
    {
        private DocAttachmentRecord _row;
        private SignatureRecord _signature;

        public DCDocumentAttachment(DCDocument document, DocAttachmentRecord row) : this(document)
        {
            _row = row;
            AttachmentKey = row.AutoIncKey;
            DocumentAttachmentKey = row.DocumentAttachmentKey;
        }

        private DocAttachmentRecord Row => _row ?? (AttachmentKey == 0 ? null : (_row = new DocAttachmentRecord(AttachmentKey)));

        public DateTime ModifiedDate => Row?.ModifiedDate ?? DateTime.MinValue;

        public DateTime ReferenceDate => Document?.ReferenceDate ?? DateTime.MinValue;

        public bool IsSigned => (Row?.SignatureId ?? 0) != 0;

        public SignatureRecord Signature
        {
            get
            {
                if (!IsSigned)
                    return null;
                return _signature ?? (_signature = new SignatureRecord(Row.SignatureId));
            }
        }

        public bool CanBeDeleted => !IsSigned;

        public bool CanBeExported => Document != null && Document.IsValid;

        /// <summary>Only a patient's or provider's unsigned attachment can be signed.</summary>
        public bool CanBeSigned => !IsSigned && (DocumentAttachmentKey.Type == EAttachmentEntityType.Patient || DocumentAttachmentKey.Type == EAttachmentEntityType.Provider);

        /// <summary>Deletes the attachment row; the document goes with its last attachment.</summary>
        public DBOpResult DbDelete()
        {
            return DbDelete(null);
        }

        public DBOpResult DbDelete(IConnection connection)
        {
            if (IsSigned)
                return new DBOpResult(EDBResult.ValidationError) { AdditionalInfoText = "A signed attachment cannot be deleted." };
            DocumentManager manager = Document?.Manager;
            connection = connection ?? Manager.GetNewConnection();
            if (Row == null || !Row.Delete(connection))
                return new DBOpResult(EDBResult.Failed);
            if (Document != null && Document.IsValid && !DocAttachmentRecord.LoadForDocument(Document.DocumentId, connection).Any())
            {
                if (Document.Record.Delete(connection))
                    Document.DeletePageFiles();
            }
            manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Delete, new object[] { this }));
            return new DBOpResult(EDBResult.Success);
        }

        /// <summary>Files an unfiled document under the entity, in the category.</summary>
        public DBOpResult RassignUnfiledDocument(Rallato.Common.Documents.IDocumentAttachmentEntity entity, DCDocumentCategory category)
        {
            if (entity == null || !entity.IsValid || Row == null)
                return new DBOpResult(EDBResult.Failed);
            IConnection connection = Manager.GetNewConnection();
            Row.AttachedToType = entity.AttachmentKey.Type;
            Row.AttachToId = entity.AttachmentKey.ForiegnKey;
            if (!Row.Update(connection))
                return new DBOpResult(EDBResult.Failed);
            DocumentAttachmentKey = entity.AttachmentKey;
            Entity = entity;
            if (category != null)
            {
                Document.Category = category;
                Document.DbUpdate(connection);
            }
            Document.Manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.AttachmentChanged));
            return new DBOpResult(EDBResult.Success);
        }

        /// <summary>Gives this attachment its own copy of the document (row and page file).</summary>
        public DBOpResult DivergeDocument()
        {
            if (Document.Attachments.Length < 2)
                return new DBOpResult(EDBResult.NoAction);
            IConnection connection = Manager.GetNewConnection();
            DCDocumentRecord source = Document.Record;
            var copy = new DCDocumentRecord
            {
                CategoryId = source.CategoryId,
                Description = source.Description,
                Pages = source.Pages,
                CreateDate = source.CreateDate,
                DocumentFormat = source.DocumentFormat,
                X12DefId = source.X12DefId,
                Note = source.Note
            };
            if (!copy.Insert(connection))
                return new DBOpResult(EDBResult.Failed);
            var document = new DCDocument(copy) { ReferenceDate = Document.ReferenceDate, Category = Document.Category, Manager = Document.Manager };
            document.WritePages(Document.DocumentPages);
            Row.DocumentId = copy.DocId;
            if (!Row.Update(connection))
                return new DBOpResult(EDBResult.Failed);
            return new DBOpResult(EDBResult.Success);
        }

        /// <summary>
        /// Writes the document row again for an attachment without a document. The manager lists no attachment
        /// whose document row is missing (GetAttachments skips them), so there is nothing to rebuild from.
        /// </summary>
        public bool RebuildDocumentRecord(bool asUnfiled)
        {
            return Document != null && Document.IsValid;
        }

        /// <summary>Ties the stored signature to the attachment and locks the document.</summary>
        public DBOpResult SignAttachment(SignatureRecord signature)
        {
            if (Row == null || IsSigned)
                return new DBOpResult(EDBResult.Failed);
            IConnection connection = Manager.GetNewConnection();
            Row.SignatureId = signature.SignatureId;
            if (!Row.Update(connection))
                return new DBOpResult(EDBResult.Failed);
            _signature = signature;
            Document.Lock(connection);
            Document.Manager?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.AttachmentChanged));
            return new DBOpResult(EDBResult.Success);
        }
    }
}
