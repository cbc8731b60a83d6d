using System;
using Rallato.Common.Documents;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Documents
{
    /// <summary>
    /// Contains the record being saved for documents previously attached to Referrals
    /// It attaches directly to the DocAttach table, but does not own the Document, as it links to the Document data
    /// </summary>
    [TableMapping("DocAttach")]
    [DefineFilter(FN_ONLY_REFERRAL_TYPES, "AttachToType = ?", "@AttachToType")]
    [DefineFilter(FN_NAME_RANGE_LU, "LastName >= ? and LastName <= ? and AttachToType = ?", "@LastNameBegin", "@LastNameEnd", "@AttachToType")]
    [DefineFilter(FN_NAME_RANGE_LO, "LastName >= ? and AttachToType = ?", "@LastName", "@AttachToType")]
    [DefineFilter(FN_NAME_RANGE_UO, "LastName <= ? and AttachToType = ?", "@LastName", "@AttachToType")]
    public class ReferralAttachmentOJRecord : Persistent, IGetAttachmentSubRecord
    {
        /// <summary>
        /// Filter to only get records that are attached to Referrals
        /// </summary>
        internal const string FN_ONLY_REFERRAL_TYPES = "OnlyReferralTypes";

        /// <summary>
        /// Filter to get records attached to Referrals with the last names in a provided range
        /// </summary>
        internal const string FN_NAME_RANGE_LU = "NameRangeLower&Upper";

		/// <summary>
		/// Filter to get records attached to Referrals with the last names in a provided range
		/// </summary>
		internal const string FN_NAME_RANGE_LO = "NameRangeLowerOnly";

		/// <summary>
		/// Filter to get records attached to Referrals with the last names in a provided range
		/// </summary>
		internal const string FN_NAME_RANGE_UO = "NameRangeUpperOnly";

		/// <summary>
		/// ID of the referral
		/// </summary>
		private int _referralId;

		/// <summary>
		/// Name of the referral
		/// </summary>
		private string _name;

		/// <summary>
		/// Attached document's AttachId, not the Document's ID
		/// </summary>
		private int _autoIncKey;

		/// <summary>
		/// Document's ID
		/// </summary>
		private int _documentId;

		/// <summary>
		/// What the document is attached to
		/// </summary>
		private EAttachmentEntityType _attachedToType;

		/// <summary>
		/// Referral's ID (or other AttachedToType's id)
		/// </summary>
		private int _attachToId;

		/// <summary>
		/// Last modified date
		/// </summary>
		private DateTime _modifiedDate;

		/// <summary>
		/// Signature id
		/// </summary>
		private int _signatureId;

		/// <summary>
		/// Constructs a new instance of ReferralAttachmentOJRecord
		/// </summary>
		public ReferralAttachmentOJRecord() : base() { }

		/// <summary>
		/// Constructs a new instance of ReferralAttachmentOJRecord
		/// </summary>
		/// <param name="id">The ID of the record to load</param>
		public ReferralAttachmentOJRecord(int id) : base()
        {
            // The id is the AttachId key, not the document id or the referral id.
            Load<ReferralAttachmentOJRecord>(id);
        }

		#region Base Properties

		/// <summary>
		/// ReferralID
		/// </summary>
		[ForeignColumn("Referral", "ReferralId", "ReferralId")]
		public int ReferralId
		{
			get { return _referralId; }
			set
			{
				if (_referralId != value)
				{
					// ReferralId and AutoIncKey are the only setters here that also raise
					// KeyValueChanged. The other columns only mark the record dirty.
					KeyValueChanged = true;
					Dirty = true;
					_referralId = value;
				}
			}
		}

		/// <summary>
		/// Name of the Referral
		/// </summary>
		[ForeignColumn("Referral", "LastName", "ReferralId")]
		public string Name
		{
			get { return _name; }
			set
			{
				// Strings compare by value here, so assigning equal text does not mark the record
				// dirty.
				if (_name != value)
				{
					Dirty = true;
					_name = value;
				}
			}
		}

		/// <summary>
		/// AttachID
		/// </summary>
		[ColumnMapping("AttachId")]
		public int AutoIncKey
		{
			get { return _autoIncKey; }
			set
			{
				if (_autoIncKey != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_autoIncKey = value;
				}
			}
		}

		/// <summary>
		/// Document's ID
		/// </summary>
		[ColumnMapping("DocId")]
		public int DocumentId
		{
			get { return _documentId; }
			set
			{
				if (_documentId != value)
				{
					Dirty = true;
					_documentId = value;
				}
			}
		}

		/// <summary>
		/// What we are attaching to - appt, referral, profile, etc
		/// </summary>
		[ColumnMapping("AttachToType")]
		public EAttachmentEntityType AttachedToType
		{
			get { return _attachedToType; }
			set
			{
				if (_attachedToType != value)
				{
					Dirty = true;
					_attachedToType = value;
				}
			}
		}

		/// <summary>
		/// What we are attaching to's id
		/// </summary>
		[ColumnMapping("AttachToEntityId")]
		[ForeignKey("Referral", "ReferralId")]
		public int AttachToId
		{
			get { return _attachToId; }
			set
			{
				if (_attachToId != value)
				{
					Dirty = true;
					_attachToId = value;
				}
			}
		}

		/// <summary>
		/// Last modified
		/// </summary>
		[ColumnMapping("ModifiedDate")]
		public DateTime ModifiedDate
		{
			get { return _modifiedDate; }
			set
			{
				if (_modifiedDate != value)
				{
					Dirty = true;
					_modifiedDate = value;
				}
			}
		}
        
        /// <summary>
        /// The signature id
        /// </summary>
        [ColumnMapping("SignatureId")]
        public int SignatureId
        {
			get { return _signatureId; }
			set
			{
				if (_signatureId != value)
				{
					Dirty = true;
					_signatureId = value;
				}
			}
		}

		#endregion

		#region Functions

		/// <summary>
		/// Converts this object to a DocAttachment record for saving
		/// </summary>
		/// <returns>The DocAttachment equivalent to this object for saving</returns>
		public DocAttachmentRecord GetAttachmentSubRecord()
		{
			// Only the DocAttach columns are carried over. ReferralId and Name come from the
			// joined Referral row, and ModifiedDate is not copied.
			DocAttachmentRecord dar = new DocAttachmentRecord();
			dar.AttachedToType = AttachedToType;
			dar.AttachToId = AttachToId;
			dar.AutoIncKey = AutoIncKey;
			dar.DocumentId = DocumentId;
			dar.SignatureId = SignatureId;
			// The change flags are copied so the returned record carries this record's
			// pending-change state. Without them it would keep the flags a freshly constructed
			// record starts with.
			dar.Dirty = Dirty;
			dar.KeyValueChanged = KeyValueChanged;
			return dar;
		}

		/// <summary>
		/// Loads All OJ Records for ReferralAttachments
		/// </summary>
		/// <param name="attachtype">EAttachmentEntityType</param>
		/// <returns>List of referral attachment OJ records</returns>
		public static EntityCollection<ReferralAttachmentOJRecord> LoadAll(EAttachmentEntityType attachtype)
		{
			Manager man = new Manager();
			Connection conn = man.CreateConnection();
			EntityCollection<ReferralAttachmentOJRecord> _records = EntityCollection<ReferralAttachmentOJRecord>.EmptyCollection();
			// The attach type is passed straight into the filter, so the result holds whatever
			// type the caller asks for, not only referrals.
			_records.AddRange(conn.GetEntities<ReferralAttachmentOJRecord>(FN_ONLY_REFERRAL_TYPES, attachtype));
			return _records;
		}

        /// <summary>
        /// Returns all the ojrefattachment records between Lower and Upper Range
        /// begin and end, attached to referrals
        /// </summary>
        /// <param name="rs">Range begin</param>
        /// <param name="re">Range End</param>
        /// <param name="attachtype">EAttachmentEntityType</param>
        /// <returns>List of ojrefattachemnt records</returns>
        public static EntityCollection<ReferralAttachmentOJRecord> LoadByRange(string rs, string re, EAttachmentEntityType attachtype)
        {
            Manager man = new Manager();
            Connection conn = man.CreateConnection();
            EntityCollection<ReferralAttachmentOJRecord> _records = EntityCollection<ReferralAttachmentOJRecord>.EmptyCollection();
            // Null and empty strings are treated the same for both bounds. When neither bound is
            // set, the result is filtered only by attach type and comes straight from LoadAll.
            if (string.IsNullOrEmpty(rs) && string.IsNullOrEmpty(re))
            {
                return LoadAll(attachtype);
            }
            else if (string.IsNullOrEmpty(rs))
            {
                // Only an upper bound was given, so every last name up to and including re
                // matches. Bounds are compared as strings, so an upper bound of "M" keeps "M" but
                // not "Mason", which sorts after it.
                _records.AddRange(conn.GetEntities<ReferralAttachmentOJRecord>(FN_NAME_RANGE_UO, re, attachtype));
            }
            else if (string.IsNullOrEmpty(re))
            {
                // Only a lower bound was given, so every last name from rs upward matches,
                // including rs itself.
                _records.AddRange(conn.GetEntities<ReferralAttachmentOJRecord>(FN_NAME_RANGE_LO, rs, attachtype));
            }
            else
            {
                // The argument order must match the placeholders in FN_NAME_RANGE_LU: begin, end,
                // then attach type. Swapping rs and re gives an empty result whenever rs sorts
                // before re.
                _records.AddRange(conn.GetEntities<ReferralAttachmentOJRecord>(FN_NAME_RANGE_LU, rs, re, attachtype));
            }
            return _records;
        }
        #endregion
    }
}
