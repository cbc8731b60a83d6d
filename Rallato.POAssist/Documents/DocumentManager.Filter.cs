using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Documents;
using Rallato.Persist.Core;
using Rallato.PORep.Documents;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// The manager's queries behind DocumentFilter: the practice's categories, the entities of one type
    /// that have documents (admin.docattach), a patient's family, and an entity's attachments.
    /// </summary>
    public partial class DocumentManager
    {
        /// <summary>The practice's categories (admin.doccat), by key.</summary>
        public DCDocumentCategory[] Categories
        {
            get
            {
                return Manager.GetNewConnection().GetEntities<DocCategoryRecord>()
                    .OrderBy(c => c.Key).Select(c => new DCDocumentCategory(c)).ToArray();
            }
        }

        /// <summary>The entity that a DocAttach key names, or null for a type that has none.</summary>
        public IDocumentAttachmentEntity CreateEntity(DocumentAttachmentKey key)
        {
            switch (key.Type)
            {
                case EAttachmentEntityType.Patient:
                    return new Patient(key.ForiegnKey);
                case EAttachmentEntityType.Provider:
                    return new Provider(Rallato.Common.Progress.ProviderEnumsExtensionHelper.ConvertToProviderId(key.ForiegnKey));
                case EAttachmentEntityType.Employer:
                    return new Employer(key.ForiegnKey);
                case EAttachmentEntityType.DentalCarrier:
                    return new Insurance.DentalCarrier(key.ForiegnKey);
                case EAttachmentEntityType.MedicalCarrier:
                    return new Insurance.MedicalCarrier(key.ForiegnKey);
                case EAttachmentEntityType.ByReferral:
                    return new ReferredByOtherEntity(key.ForiegnKey);
                case EAttachmentEntityType.ToReferral:
                    return new ReferredToEntity(key.ForiegnKey);
                default:
                    return null;
            }
        }

        /// <summary>The entities of that type under which at least one document is filed.</summary>
        public IEnumerable<IDocumentAttachmentEntity> GetEntitiesWithAttachments(EAttachmentEntityType type)
        {
            return Manager.GetNewConnection().GetEntities<DocAttachmentRecord>()
                .Where(a => a.AttachedToType == type)
                .Select(a => a.AttachToId).Distinct()
                .Select(id => CreateEntity(new DocumentAttachmentKey { Type = type, ForiegnKey = id }))
                .Where(e => e != null && e.IsValid)
                .ToList();
        }

        /// <summary>The patient and the other patients of its family.</summary>
        public IEnumerable<IDocumentAttachmentEntity> GetFamilyMembers(Patient patient)
        {
            return patient.FamilyList.Cast<IDocumentAttachmentEntity>().ToList();
        }

        /// <summary>The documents filed under the entity, each with its category and date.</summary>
        public IList<DCDocumentAttachment> GetAttachments(IDocumentAttachmentEntity entity)
        {
            var attachments = new List<DCDocumentAttachment>();
            Dictionary<int, DCDocumentCategory> categories = Categories.ToDictionary(c => c.Key);
            foreach (DocAttachmentRecord row in DocAttachmentRecord.LoadForEntity(entity.AttachmentKey))
            {
                var record = new DCDocumentRecord(row.DocumentId);
                if (record.DocId == 0)
                    continue;
                DCDocumentCategory category;
                categories.TryGetValue(record.CategoryId, out category);
                var document = new DCDocument(record) { ReferenceDate = record.CreateDate, Category = category };
                Track(document);
                document.Manager = this;
                DCDocumentAttachment attachment = record.DocumentFormat == EDocumentFormat.EConsent
                    ? new EConsentAttachment(document, row)
                    : new DCDocumentAttachment(document, row);
                attachment.Entity = entity;
                attachments.Add(attachment);
            }
            return attachments;
        }
    }

    public partial class DCDocumentAttachment
    {
        /// <summary>The patient, provider or other entity the document is filed under.</summary>
        public IDocumentAttachmentEntity Entity
        {
            get { return _entity ?? (_entity = new DocumentManager().CreateEntity(DocumentAttachmentKey)); }
            set { _entity = value; }
        }

        private IDocumentAttachmentEntity _entity;
    }
}
