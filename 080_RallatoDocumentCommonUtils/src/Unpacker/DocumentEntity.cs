/*
 * Groups every document attachment record by its attachment key and resolves a display name for
 * each key. DocumentEntityArray loads all records over one connection when it is constructed. For
 * the first record of each key it creates a DocumentEntity, which looks up the name by entity
 * type. For later records with that key it only appends the document id. A failed or missing
 * lookup leaves a placeholder name instead of stopping the load.
 */
using Rallato.Shared.Legacy;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.POAssist;
using Rallato.PORep.Documents;
using Rallato.PORep.FamilyFile;
using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;

namespace Rallato.Document.CommonUtils.Unpacker
{
    /// <summary>
    /// Represents a entity that is associated with documents. 
    /// Essentially a facilitation for quickly finding document entity
    /// and figuring out where a document lies
    /// </summary>
    class DocumentEntity
    {
        #region Properties

        /// <summary>
        /// Returns current document id
        /// </summary>
        public List<int> DocumentIds { get; private set; }

        /// <summary>
        /// Returns the entity usage of the file
        /// </summary>
        public Rallato.Common.Documents.DocumentAttachmentKey Key { get; private set; }

        /// <summary>
        /// Returns a friendly part of the name of the current entity with which 
        /// the document is attached.
        /// </summary>
        public string EntityName { get; private set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Retrieves the Entity based on the Document
        /// </summary>
        /// <param name="con"></param>
        /// <param name="attachRec"></param>
        public DocumentEntity(Connection con, DocAttachmentRecord attachRec)
        {
            // Starts with this record's id. AddRange appends the ids of later records that share
            // the same key.
            this.DocumentIds = new List<int>() { attachRec.DocumentId };
            this.Key = attachRec.DocumentAttachmentKey;
            // Key must be set before this call, because several branches read the Key property
            // rather than the key parameter.
            SetEntityName(con, this.Key);
        }
        #endregion

        #region Entity Name

        void SetEntityName(IConnection con, Rallato.Common.Documents.DocumentAttachmentKey key)
        {
            // This default remains when a branch finds nothing or throws.
            EntityName = "Undefined Entity";
            try
            {
                switch (key.Type)
                {
                    case Rallato.Common.Documents.EAttachmentEntityType.Patient:
                        SmallPatientRecord pat = new SmallPatientRecord();
                        // If the patient is found, the name looks like "A B C (42)" for key 42. If
                        // not, it becomes "Orphaned Patient Document (42)".
                        if (pat.Load<SmallPatientRecord>(key.ForiegnKey, con))
                        {
                            EntityName = string.Format("{0} ({1})", pat.Name_FML , key.ForiegnKey);
                        }
                        else
                        {
                            EntityName = string.Format("Orphaned Patient Document ({0})", key.ForiegnKey);
                        }
                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.Provider:
                        
                        // A cache miss falls back to ConvertToProviderId of the key. A user found
                        // with a null ProviderId keeps "Undefined Entity". When a name is used, it
                        // comes from a second FindById call.
                        var prov = RallatoSysCache.Users.FindById(Key.ForiegnKey);
                        if (prov == null)
                        {
                            this.EntityName = Rallato.Common.Progress.ProviderEnumsExtensionHelper.ConvertToProviderId(Key.ForiegnKey);
                        }
                        else if(prov.ProviderId!=null)
                        {
                            EntityName = RallatoSysCache.Users.FindById(Key.ForiegnKey).Name_FML;
                        }

                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.Employer:
                        // The employer name is used only when it is not null. The carriers below
                        // need IsValid, and the referrals need a nonzero ReferralId; otherwise the
                        // default stays.
                        Employer employer = new Employer(Key.ForiegnKey);
                        if (employer.Name != null)
                        {
                            EntityName = employer.Name;
                        }
                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.MedicalCarrier:
                        POAssist.Insurance.MedicalCarrier med =
                            new POAssist.Insurance.MedicalCarrier(Key.ForiegnKey);
                        if (med.IsValid)
                        {
                            EntityName = med.Name_TitleBar;
                        }
                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.DentalCarrier:
                        POAssist.Insurance.DentalCarrier dent =
                            new POAssist.Insurance.DentalCarrier(Key.ForiegnKey);
                        if (dent.IsValid)
                        {
                            EntityName = dent.Name_TitleBar;
                        }
                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.ByReferral:
                        ReferredByOtherEntity rfrBy =
                            new ReferredByOtherEntity(Key.ForiegnKey);
                        if (rfrBy.ReferralId != 0)
                        {
                            EntityName = rfrBy.Name_LFM;
                        }
                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.ToReferral:
                        ReferredToEntity referredTo =
                           new ReferredToEntity(Key.ForiegnKey);
                        if (referredTo.ReferralId != 0)
                        {
                            EntityName = referredTo.Name_LFM;
                        }
                        break;
                    case Rallato.Common.Documents.EAttachmentEntityType.Unfiled:
                        EntityName = "Unfiled Documents";
                        break;
                    // Any entity type without a case here is labelled "Untyped Entity".
                    default:
                        EntityName = "Untyped Entity";
                        break;
                }
                // The returned value is not stored, so EntityName stays as set above. The
                // folder-safe form is built again in Unpacker.GenerateExportDirectory.
                Rallato.Common.Helpers.PathHelper.MakeFileNameLegit(this.EntityName, '_', 200);
            }
            catch (Exception exc)
            {
                // The exception is written to the console with the type, key and message. The
                // constructor then completes with whatever EntityName was set before the failure.
                System.Console.WriteLine(string.Format("[E]Unknown Entity encountered {0}:{1} [{2}]",
                    key.Type, key.ForiegnKey, exc.Message));
            }
        }

        #endregion
    }

    /// <summary>
    /// Represents a Document Array that contains all the Documents
    /// </summary>
    class DocumentEntityArray : Dictionary<Rallato.Common.Documents.DocumentAttachmentKey, DocumentEntity>
    {
        #region constructor
        
        /// <summary>
        /// Constructs a Document Array
        /// </summary>
        public DocumentEntityArray()
        {
            // One connection serves the whole load, including every name lookup that uses it. The
            // using block disposes it even if loading throws. All attachment records are read into
            // memory at once.
            using (Connection con = new Manager().CreateConnection())
            {
                con.Open();
                EntityCollection<DocAttachmentRecord> allDocs = EntityCollection<DocAttachmentRecord>.LoadAll(con);
                // Counts records, not keys. For example, 5 records under 2 keys give a TotalCount
                // of 5 and a dictionary Count of 2. This matches the per-document counter in
                // Unpacker.
                this.TotalCount = allDocs.Count;
                AddRange(con, allDocs);
                con.Close();
            }
        }
        #endregion

        #region AddRange

        
        /// <summary>
        /// Returns Total Count of the items to be process
        /// </summary>
        public int TotalCount { get; private set; }

        /// <summary>
        /// Adds Collection to the Items, when found
        /// </summary>
        /// <param name="items"></param>
        void AddRange(Connection con, EntityCollection<DocAttachmentRecord> items)
        {
            DocumentEntity entity;
            foreach (DocAttachmentRecord attachRec in items)
            {
                // Grouping depends on DocumentAttachmentKey equality and hashing. Only the first
                // record for a key triggers a name lookup.
                if (!TryGetValue(attachRec.DocumentAttachmentKey, out entity))
                {
                    entity = new DocumentEntity(con, attachRec);
                    this.Add(attachRec.DocumentAttachmentKey, entity);
                }
                else
                {
                    entity.DocumentIds.Add(attachRec.DocumentId);
                }
            }
        }

        #endregion
    }
}
