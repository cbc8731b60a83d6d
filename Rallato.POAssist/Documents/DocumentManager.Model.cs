using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Documents;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// The Document Center manager: its change event (held back between SuspendEvents and ResumeEvents, then
    /// raised once), the practice's categories, the unfiled documents, and new image and file documents.
    /// </summary>
    public partial class DocumentManager
    {
        private int _suspended;
        private POAEventArgs _pending;

        public event InfoChanged InfoChangedEvent;

        public void SuspendEvents()
        {
            _suspended++;
        }

        public void ResumeEvents()
        {
            if (_suspended > 0 && --_suspended == 0 && _pending != null)
            {
                POAEventArgs e = _pending;
                _pending = null;
                InfoChangedEvent?.Invoke(this, e);
            }
        }

        /// <summary>Tells the listeners; while suspended, one event (the last reason) is raised on resuming.</summary>
        internal void RaiseInfoChanged(POAEventArgs e)
        {
            if (_suspended > 0)
                _pending = _pending == null || _pending.Reason == e.Reason ? e : new POAEventArgs(EInfoChangedReason.DocumentChanged);
            else
                InfoChangedEvent?.Invoke(this, e);
        }

        /// <summary>Tells the listeners that the documents may have changed.</summary>
        public void Refresh()
        {
            RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
        }

        /// <summary>The categories a user may file under (the reserved ones are kept for the suite's own documents).</summary>
        public DCDocumentCategory[] SelectableCategories => Categories.Where(c => !c.IsReservedCategory).ToArray();

        public DCDocumentCategory FirstSelectableCategory => SelectableCategories.FirstOrDefault();

        public bool IsCategoryNameInUse(string name)
        {
            return Categories.Any(c => string.Equals(c.Name, name, StringComparison.CurrentCultureIgnoreCase));
        }

        public DCDocumentCategory CreateNewCategory(string name, byte x12DefId, bool isReserved)
        {
            var record = new DocCategoryRecord { Name = name, X12DefId = x12DefId, IsReserved = isReserved };
            if (!record.Insert(Manager.GetNewConnection()))
                return null;
            RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
            return new DCDocumentCategory(record) { Owner = this };
        }

        public DCDocument[] LoadDocumentsForCategory(DCDocumentCategory category)
        {
            return DCDocumentRecord.LoadAllForCategory(category.Key)
                .Select(r => new DCDocument(r) { Manager = this, Category = category, ReferenceDate = r.CreateDate })
                .ToArray();
        }

        /// <summary>Moves every document of one category to another; false when one could not be written.</summary>
        public bool ReassignDocumentCategories(DCDocumentCategory from, DCDocumentCategory to)
        {
            IConnection connection = Manager.GetNewConnection();
            bool ok = true;
            foreach (DCDocumentRecord record in DCDocumentRecord.LoadAllForCategory(from.Key))
            {
                record.CategoryId = to.Key;
                ok &= record.Update(connection);
            }
            RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
            return ok;
        }

        /// <summary>The documents filed under no entity yet.</summary>
        public List<DCDocumentAttachment> UnfiledAttachments
        {
            get { return GetAttachments(new UnfiledEntity()).ToList(); }
        }

        private class UnfiledEntity : IDocumentAttachmentEntity
        {
            public DocumentAttachmentKey AttachmentKey => UnfiledDocumentEntity.UnfiledAttachmentKey;
            public bool IsValid => true;
            public string Name_AttachmentNode => "Unfiled";
            public string Name_TitleBar => "Unfiled";
            public string Email_Address => string.Empty;
        }

        /// <summary>An image document filed under the entity: one page per file, in the page file.</summary>
        public DBOpResult CreateNewImageDocument(List<string> files, DocumentAttachmentKey key, DCDocumentCategory category,
            out DCDocumentAttachment newAttachment, string description, EImageOrientation orientation)
        {
            newAttachment = null;
            if (files == null || files.Count == 0)
                return new DBOpResult(EDBResult.NoAction);
            IConnection connection = Manager.GetNewConnection();
            var record = new DCDocumentRecord
            {
                CategoryId = (category ?? FirstSelectableCategory)?.Key ?? 0,
                Description = string.IsNullOrEmpty(description) ? Path.GetFileNameWithoutExtension(files[0]) : description,
                Pages = files.Count,
                CreateDate = DateTime.Now,
                DocumentFormat = EDocumentFormat.Image
            };
            if (!record.Insert(connection))
                return new DBOpResult(EDBResult.Failed);
            var document = new DCDocument(record) { Manager = this, Category = category, ReferenceDate = record.CreateDate };
            Track(document);
            document.WritePages(files.Select(f => (IDocumentPage)new DCPage { PageData = f, Orientation = orientation }).ToList());
            newAttachment = CreateNewAttachment(key, document);
            RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Insert, new object[] { newAttachment }));
            return new DBOpResult(newAttachment.IsValid ? EDBResult.Success : EDBResult.Failed);
        }

        public DBOpResult CreateUnfiledImageDocument(string file, out DCDocumentAttachment newAttachment, string description, EImageOrientation orientation)
        {
            return CreateNewImageDocument(new List<string> { file }, UnfiledDocumentEntity.UnfiledAttachmentKey, FirstSelectableCategory,
                out newAttachment, description, orientation);
        }

        public DBOpResult CreateNewOLEDocument(string fileName, EDocumentFormat format, out DCDocumentAttachment newAttachment,
            DCDocumentCategory category, string description)
        {
            return CreateNewOLEDocument(fileName, format, UnfiledDocumentEntity.UnfiledAttachmentKey, out newAttachment, category, description);
        }

        /// <summary>A file document (Office, PDF, text) filed under the entity, in the category, with the description (else the file's name).</summary>
        public DBOpResult CreateNewOLEDocument(string fileName, EDocumentFormat format, DocumentAttachmentKey key, out DCDocumentAttachment newAttachment,
            DCDocumentCategory category, string description)
        {
            DBOpResult result = CreateNewOLEDocument(fileName, format, key, out newAttachment);
            if (newAttachment == null)
                return result;
            DCDocument document = newAttachment.Document;
            document.Manager = this;
            document.ReferenceDate = DateTime.Now;
            if (category != null)
                document.Category = category;
            if (!string.IsNullOrEmpty(description))
                document.Description = description;
            if (category != null || !string.IsNullOrEmpty(description))
                document.DbUpdate();
            Track(document);
            RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Insert, new object[] { newAttachment }));
            return result;
        }
    }

    /// <summary>A category's settings: reserved or not, its X12 attachment type and claim requirement; written by DbUpdate.</summary>
    public partial class DCDocumentCategory
    {
        private readonly DocCategoryRecord record;
        private bool _isDirty;

        internal DocumentManager Owner { get; set; }

        public bool IsValid => record != null && Key != 0;

        public bool IsReservedCategory => record != null && record.IsReserved;

        public bool IsDirty => _isDirty || (record != null && record.Name != Name);

        public byte X12DefId
        {
            get { return record?.X12DefId ?? 0; }
            set { if (record.X12DefId != value) { record.X12DefId = value; _isDirty = true; } }
        }

        public EAttachmentRequirement ClaimAttachmentRequirement
        {
            get { return record?.ClaimAttachmentRequirement ?? EAttachmentRequirement.None; }
            set { if (record.ClaimAttachmentRequirement != value) { record.ClaimAttachmentRequirement = value; _isDirty = true; } }
        }

        /// <summary>The claim attachment type (X12) the category's documents are sent as.</summary>
        public string X12DefDescription => X12DefId == 0 ? string.Empty : Rallato.PORep.Claims.ElectronicAttachmentTypeRecord.LoadById(X12DefId)?.Description ?? string.Empty;

        /// <summary>The claim requirement as the settings list edits it.</summary>
        public ClaimAttachmentRequirementWrapper ClaimAttachmentRequireWrap
        {
            get { return new ClaimAttachmentRequirementWrapper(ClaimAttachmentRequirement); }
            set { if (value != null) ClaimAttachmentRequirement = value.ClaimAttachmentRequirement; }
        }

        public DBOpResult DbUpdate()
        {
            return DbUpdate(null);
        }

        public DBOpResult DbUpdate(IConnection connection)
        {
            record.Name = Name;
            bool ok = record.Update(connection ?? Manager.GetNewConnection());
            if (ok)
                _isDirty = false;
            Owner?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
            return new DBOpResult(ok ? EDBResult.Success : EDBResult.Failed);
        }

        /// <summary>Deletes the category; its documents must have been moved first.</summary>
        public DBOpResult DbDelete()
        {
            if (IsReservedCategory || DCDocumentRecord.LoadAllForCategory(Key).Any())
                return new DBOpResult(EDBResult.ValidationError);
            bool ok = record.Delete(Manager.GetNewConnection());
            Owner?.RaiseInfoChanged(new POAEventArgs(EInfoChangedReason.DocumentChanged));
            return new DBOpResult(ok ? EDBResult.Success : EDBResult.Failed);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>Each read of the categories makes new objects: two are the same category when their keys are.</summary>
        public override bool Equals(object obj)
        {
            return obj is DCDocumentCategory other && other.Key == Key;
        }

        public override int GetHashCode()
        {
            return Key;
        }

        /// <summary>A claim requirement as the settings list shows it (its description).</summary>
        public class ClaimAttachmentRequirementWrapper
        {
            public ClaimAttachmentRequirementWrapper(EAttachmentRequirement requirement)
            {
                ClaimAttachmentRequirement = requirement;
            }

            public EAttachmentRequirement ClaimAttachmentRequirement { get; }

            /// <summary>The requirements a category can be given (Invalid left out).</summary>
            public static object[] GetListedEnums()
            {
                return Enum.GetValues(typeof(EAttachmentRequirement)).Cast<EAttachmentRequirement>()
                    .Where(r => r != EAttachmentRequirement.Invalid)
                    .Select(r => (object)new ClaimAttachmentRequirementWrapper(r)).ToArray();
            }

            public override string ToString()
            {
                var field = typeof(EAttachmentRequirement).GetField(ClaimAttachmentRequirement.ToString());
                var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                return attribute?.Description ?? ClaimAttachmentRequirement.ToString();
            }
        }
    }
}

namespace Rallato.POAssist.Documents
{
    public partial class DocumentManager
    {
        /// <summary>The document with that id (not valid when there is none).</summary>
        public DCDocument LoadDocument(int documentId)
        {
            var record = new DCDocumentRecord(documentId);
            DCDocumentCategory category = Categories.FirstOrDefault(c => c.Key == record.CategoryId);
            var document = new DCDocument(record) { Manager = this, Category = category, ReferenceDate = record.CreateDate };
            Track(document);
            return document;
        }

        /// <summary>The attachments filed under the entity with that key.</summary>
        public IList<DCDocumentAttachment> LoadAttachmentsForEntity(DocumentAttachmentKey key)
        {
            IDocumentAttachmentEntity entity = key.Type == EAttachmentEntityType.Unfiled ? new UnfiledEntity() : CreateEntity(key);
            return entity == null ? new List<DCDocumentAttachment>() : GetAttachments(entity);
        }

        /// <summary>The documents filed under the entity with that key.</summary>
        public DCDocument[] LoadDocumentsForEntity(DocumentAttachmentKey key)
        {
            return LoadAttachmentsForEntity(key).Select(a => a.Document).ToArray();
        }
    }

    public partial class DCDocumentCategory
    {
        /// <summary>The category that electronic EOBs (remittances) are filed in.</summary>
        public bool IsEOBCategory => string.Equals(Name, "Electronic EOB", StringComparison.OrdinalIgnoreCase);
    }
}
