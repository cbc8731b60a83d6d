/*
 * Maps one row of the EAttach table, an attachment tied to a target type and target id. As in the
 * other records, a setter stores a value and sets Dirty only when the value differs. Named filters
 * declared as attributes supply WHERE clauses with ? placeholders, and the static loaders call
 * EntityCollection.LoadByFilter with a filter name plus one value per placeholder. Document-linked
 * rows are those whose attachmentsource equals DOCCENTERSOURCEGUID, with the document id held in
 * AttachmentKey as text. Deletion bypasses the filters and runs a direct DELETE on its own
 * connection.
 */
namespace Rallato.PORep.Claims
{
   using System;
   using System.Xml.Serialization;
   using System.Data.SqlClient;

   using Rallato.Common.Claims;
   using Rallato.Common.Documents;
   using Rallato.Persist;
   using Rallato.Persist.Core;
   using Rallato.Persist.Common;


   /// <summary>
   /// XmlRoot names the root element Attachment when an instance is serialized with XmlSerializer;
   /// the table comes from TableNames.EATTACH.
   /// </summary>
   [XmlRoot("Attachment")]
   [TableMapping(TableNames.EATTACH)]
   [DefineFilter(LOAD_BY_TARGETTYPEANDTARGETID, "TargetType = ? AND TargetId = ?", "@EntityType", "@entityid")]
   [DefineFilter(LOAD_BY_SOURCEANDIDANDTYPE, "TargetType = ? AND TargetId = ? AND attachmentsource = ?", "@attachmentsource", "@entityid", "@attachmenttype")]
   [DefineFilter(LOAD_BY_DOCUMENTID, "attachmentsource = '" + DOCCENTERSOURCEGUID + "' AND AttachmentKey = ?", "@docid")]   
   [DefineFilter(LOAD_BY_ATTACHSOURCEANDATTACHKEY, "Attachmentsource = ? AND AttachmentKey =?", "@Attachmentsource", "@AttachmentKey")]
   public class ElectronicAttachmentRecord : Persistent, INonElectornicData,
      IAttachmentData, IAttachmentInfo
   {
      /// <summary>
      /// Public, so code outside this class can use the same source value that the document filter
      /// embeds.
      /// </summary>
      public const string DOCCENTERSOURCEGUID = "D800B07A-FFC4-4140-A16A-096657B60166";
      /// <summary>
      /// Filters are looked up by these string values; the attributes and most loaders take them
      /// from the constants.
      /// </summary>
      private const string LOAD_BY_TARGETTYPEANDTARGETID = "LoadBySourceAndId";
      private const string LOAD_BY_SOURCEANDIDANDTYPE = "LoadBySourceAndIdAndType";
      private const string LOAD_BY_DOCUMENTID = "LoadByDocumentId";
      private const string LOAD_BY_ATTACHSOURCEANDATTACHKEY = "LoadByAttachmentSourceAndKey";
      private int _eattachId;
      private int _entityId;
      private ElectronicAttachmentTarget _eaTarget;
      private string _attachmentSource;
      private string _attachmentKey;
      private DateTime _attachmentAcquireDate;
      private DateTime _createDate;
      private string _controlNumber;
      private ENonElectronicTransmissonCode _nonElectronicType;
      private byte _x12id;
      private string _NEARefernceNumber;
      private string _description;
      private string _note;
      private Rallato.Common.Documents.EImageOrientation _orientation;
      
      public ElectronicAttachmentRecord()
      {
      }

      /// <summary>
      /// Loads the row whose eattachid equals id using the given connection; the one-argument
      /// overload below passes null for it.
      /// </summary>
      public ElectronicAttachmentRecord(int id, IConnection con)
      {
         Load<ElectronicAttachmentRecord>(id, con);
      }

      public ElectronicAttachmentRecord(int id)
      {
         Load<ElectronicAttachmentRecord>(id, null);
      }
     
      /// <summary>
      /// Auto-numbered key; changing it also sets KeyValueChanged along with Dirty.
      /// </summary>
      [ColumnMapping("eattachid")]
      [AutoNumber]
      public int Id
      {
         get { return _eattachId; }
         set 
         { 
            if (_eattachId != value)
            {
               KeyValueChanged = true;
               Dirty = true;
               _eattachId = value; 
            }
         }
      }

      /// <summary>
      /// TargetId and EAttachTarget together identify what the attachment belongs to, and they are
      /// the two values that the target filter and the delete method match on.
      /// </summary>
      [ColumnMapping("TargetId")]
      public int TargetId
      {
         get { return _entityId; }
         set 
         {
            if (_entityId != value)
            {
               Dirty = true;
               _entityId = value;
            }
         }
      }

      [ColumnMapping("TargetType")]
      public ElectronicAttachmentTarget EAttachTarget
      {
         get { return _eaTarget; }
         set 
         {
            if (_eaTarget != value)
            {
               Dirty = true;
               _eaTarget = value;
            }
         }
      }

      [ColumnMapping("Attachmentsource")]
      public string AttachmentSource
      {
         get { return _attachmentSource; }
         set
         {
            if (_attachmentSource != value)
            {
               Dirty = true;
               _attachmentSource = value;
            }
         }
      }


      /// <summary>
      /// For document-center attachments this holds the document id as text, which the
      /// LoadByDocumentId filter matches.
      /// </summary>
      [ColumnMapping("Attachmentkey")]
      public string AttachmentKey
      {
         get { return _attachmentKey; }
         set
         {
            if (_attachmentKey != value)
            {
               Dirty = true;
               _attachmentKey = value;
            }
         }
      }

      [ColumnMapping("AcquiredDate")]
      public DateTime AttachmentAcquireDate
      {
         get { return _attachmentAcquireDate; }
         set
         {
            if (_attachmentAcquireDate != value)
            {
               Dirty = true;
               _attachmentAcquireDate = value;
            }
         }
      }

      [ColumnMapping("Createdate")]
      public DateTime CreateDate
      {
         get { return _createDate; }
         set
         {
            if (_createDate != value)
            {
               Dirty = true;
               _createDate = value;
            }
         }
      }

      [ColumnMapping("Controlnumber")]
      public string ControlNumber
      {
         get { return _controlNumber; }
         set 
         {
            if (_controlNumber != value)
            {
               Dirty = true;
               _controlNumber = value;
            }
         }
      }

      [ColumnMapping("Nonelectronictype")]
      public ENonElectronicTransmissonCode NonElectronicTransCode
      {
         get { return _nonElectronicType; }
         set 
         {
            if (_nonElectronicType != value)
            {
               Dirty = true;
               _nonElectronicType = value;
            }
         }
      }

      [ColumnMapping("X12id")]
      public byte X12Id
      {
         get { return _x12id; }
         set 
         {
            if (_x12id != value)
            {
               Dirty = true;
               _x12id = value;
            }
         }
      }

      public string NEARefernceNumber
      {
         get { return _NEARefernceNumber; }
         set
         {
            if (_NEARefernceNumber != value)
            {
               Dirty = true;
               _NEARefernceNumber = value;
            }
         }
      }

      [ColumnMapping("Description")]
      public string Description
      {
         get { return _description; }
         set
         {
            if (_description != value)
            {
               Dirty = true;
               _description = value;
            }
         }
      }

      [ColumnMapping("AttachmentNote")]
      public string Note
      {
         get { return _note; }
         set
         {
            if (_note != value)
            {
               Dirty = true;
               _note = value;
            }
         }
      }

      [ColumnMapping("Orientation")]
      public EImageOrientation Orientation
      {
         get { return _orientation; }
         set
         {
            if (_orientation != value)
            {
               _orientation = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// Returns the single row matching both source and key, or null when there are none or more
      /// than one; for example, two matching rows give null, not the first.
      /// </summary>
      static public ElectronicAttachmentRecord LoadByAttachmentSourceAndKey(string attachmentSource, string attachmentKey)
      {
         EntityCollection<ElectronicAttachmentRecord> eCol1 = EntityCollection<ElectronicAttachmentRecord>.LoadByFilter("LoadByAttachmentSourceAndKey", attachmentSource, attachmentKey);
         if(eCol1.Count == 1)
         {
            return eCol1[0];
         }

         return null;
      }
      /// <summary>
      /// Loads every attachment for one target; the connection defaults to null and is handed to
      /// LoadByFilter unchanged.
      /// </summary>
      static public EntityCollection<ElectronicAttachmentRecord> LoadAllForSourceAndId(Rallato.Common.Claims.ElectronicAttachmentTarget esource, int sourceId, IConnection connection = null)
      {
         return EntityCollection<ElectronicAttachmentRecord>
            .LoadByFilter(connection, LOAD_BY_TARGETTYPEANDTARGETID, esource, sourceId);
      }

      static public EntityCollection<ElectronicAttachmentRecord> LoadAllTiedToDocumentCenterRecord(int documentId)
      {
         // The id is converted with ToString because AttachmentKey is a string column, so document
         // 42 is matched as the text 42.
         return EntityCollection<ElectronicAttachmentRecord>
            .LoadByFilter(LOAD_BY_DOCUMENTID, documentId.ToString());
      }

      /// <summary>
      /// Removes all EAttach rows for a target with one DELETE on a fresh connection. It reports
      /// true whenever the statement runs without throwing, even if no rows were removed.
      /// </summary>
      static public bool DeleteAllAttachmentsForTarget(Rallato.Common.Claims.ElectronicAttachmentTarget eTargetType, int targetId)
      {
         bool fSuccess = false;
         try
         {
            using (var myConnection = Manager.GetNewConnection())
            {
               // The table name admin.EAttach is written out here, so it does not follow changes
               // to TableNames.EATTACH.
               myConnection.ExecuteSQLNonQuery("DELETE FROM admin.EAttach WHERE TargetType = ? AND TargetId = ? ",
                 new SPParamTuple("@TargetType", eTargetType),
                 new SPParamTuple("@TargetId", targetId));

               fSuccess = true;
            }
         }
         catch (Exception ex)
         {
            // Any exception is caught and written to the console with an [E] prefix, so callers
            // see only the false return.
            Console.WriteLine("[E]Unable to delete targeted attachments : " + ex.Message);
         }
         return fSuccess;
      }
   }
}
