/*
 * Persists stored documents, their categories and the links from documents to owner records.
 * DCDocumentRecord maps one Document row and keeps an optional note in a nested FullNotes record
 * whose key is the document's own DocId. That note is loaded only when Note is first read or
 * written, and the Insert, Update and Delete overrides carry it along after the base operation
 * succeeds. DocCategoryRecord maps DocCat rows, and DocAttachmentRecord maps DocAttach rows, with
 * loaders by document id or by owner type and id.
 */
using System;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// Rows can be read by category through the LoadByCategory filter on DocTypeId, which the
	/// CategoryId property maps.
	/// </summary>
	[TableMapping("Document")]
	[DefineFilter("LoadByCategory", "DocTypeId = ?", "@DocTypeId")]
	public class DCDocumentRecord : Persistent
    {
    	#region Member Variables
		internal const string LOAD_BY_CATEGORY = "LoadByCategory";
        private int _docId;
        private int _docTypeId;
        private string _description;
        private int _pages;
        private DateTime _createDate;
        private DateTime _lockedDate;
        private int _annotationId;
        private EDocumentFormat _documentFormat;
        private byte _x12Id;

        /// <summary>
        /// Null until Note is touched; Update, Insert and Delete act on the note only once this has
        /// been created.
        /// </summary>
        private NotesDocumentRecord _noteRecord;
        #endregion

        #region Constructors

        public DCDocumentRecord()
		{

		}

		public DCDocumentRecord(int docId)
		{
			Load<DCDocumentRecord>(docId);
		}
		#endregion
		
		#region Public Properties
		[ColumnMapping("DocId")]
		[AutoNumber()]
		public int DocId
		{
			get
			{
				return _docId;
			}

			set
			{
				// Setters here flag Dirty only on a change but store the value either way;
				// changing the key also raises KeyValueChanged.
				if (_docId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
				}

				_docId = value;
			}
		}
		
		[ColumnMapping("DocTypeId")]
		public int CategoryId
		{
			get
			{
				return _docTypeId;
			}

			set
			{
				if (_docTypeId != value)
				{
					Dirty = true;
				}

				_docTypeId = value;
			}
		}
		
		[ColumnMapping("Descript")]
		public string Description
		{
			get
			{
				return _description;
			}

			set
			{
				if (_description != value)
				{
					Dirty = true;
				}

				_description = value;
			}
		}
		
		[ColumnMapping("Pages")]
		public int Pages
		{
			get
			{
				return _pages;
			}

			set
			{
				if (_pages != value)
				{
					Dirty = true;
				}

				_pages = value;
			}
		}
		
		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get
			{
				return _createDate;
			}

			set
			{
				if (_createDate != value)
				{
					Dirty = true;
				}

				_createDate = value;
			}
		}
		
		/// <summary>
		/// Not mapped to a column; it reads the base class's AutoModifiedTime instead of a stored
		/// field.
		/// </summary>
		public DateTime ModifiedDate
		{
			get
			{
				return AutoModifiedTime;
			}
		}
		
		[ColumnMapping("LockedDate")]
		public DateTime LockedDate
		{
			get
			{
				return _lockedDate;
			}

			set
			{
				if (_lockedDate != value)
				{
					Dirty = true;
				}

				_lockedDate = value;
			}
		}
		
		[ColumnMapping("AnnotationId")]
		public int AnnotationId
		{
			get
			{
				return _annotationId;
			}

			set
			{
				if (_annotationId != value)
				{
					Dirty = true;
				}

				_annotationId = value;
			}
		}

		[ColumnMapping("DocFmt")]
		public EDocumentFormat DocumentFormat
		{
			get
			{
				return _documentFormat;
			}

			set
			{
				if (_documentFormat != value)
				{
					Dirty = true;
				}

				_documentFormat = value;
			}
		}
		
		[ColumnMapping("X12DefId")]
		public byte X12DefId
		{
			get
			{
				return _x12Id;
			}

			set
			{
				if (_x12Id != value)
				{
					Dirty = true;
				}

				_x12Id = value;
			}
		}

		/// <summary>
		/// The note row shares the document's key: it is loaded with DocId as its NoteId on first
		/// access. Setting a different text marks the document itself Dirty, since the note is
		/// written through the document's Update override.
		/// </summary>
		public string Note 
		{
			get 
			{
				if (_noteRecord == null)
				{
					_noteRecord = new NotesDocumentRecord(DocId);	
				}
				return _noteRecord.Text;
			}
			set 
			{
				if (_noteRecord == null)
				{
					_noteRecord = new NotesDocumentRecord(DocId);
				}
				if (_noteRecord.Text != value)
				{
					_noteRecord.Text = value;
					Dirty = true;
				}
			}
		}
		#endregion
		#region Overload Methods
		/// <summary>
		/// The note is deleted only after the document row is gone, and only if it was loaded and
		/// exists (NoteId non-zero); a note never read through Note is left alone here.
		/// </summary>
		public override bool Delete(IConnection con)
		{
			if (base.Delete(con))
			{
				if (_noteRecord != null && _noteRecord.NoteId != 0)
				{
					_noteRecord.Delete(con);
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// After the document row saves, a loaded note is synchronised by UpdateNote. If the base
		/// update fails, the note is not written and false is returned.
		/// </summary>
		public override bool Update(IConnection con = null)
		{
			if (base.Update(con))
			{
				if(_noteRecord != null)
				{
					UpdateNote(con);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Four cases: an existing note with text is updated, an existing note with empty or null
		/// text is deleted, a new note with text is inserted under DocId, and a new note with no
		/// text is skipped. Example: document 17 whose note loaded with NoteId 0 and now has text
		/// gets NoteId 17 and is inserted. If that insert fails, NoteId goes back to 0 so the next
		/// Update tries an insert again.
		/// </summary>
		private void UpdateNote(IConnection con)
		{
			if (_noteRecord.NoteId != 0)
			{
				if (_noteRecord.Text != null && _noteRecord.Text.Length > 0)
				{
					_noteRecord.Update(con);
				}
				else
				{
					_noteRecord.Delete(con);
				}
			}
			else
			{
				if (_noteRecord.Text != null && _noteRecord.Text.Length > 0)
				{
					_noteRecord.NoteId = DocId;
					if (!_noteRecord.Insert(con))
					{
						_noteRecord.NoteId = 0;
					}
				}
			}
		}

		/// <summary>
		/// The note key is copied from DocId only after base.Insert, so it uses the DocId as it
		/// stands once the document row is inserted; an empty or null note is not inserted.
		/// </summary>
		public override bool Insert(IConnection con = null)
		{
			if (base.Insert(con))
			{
				if (_noteRecord != null && _noteRecord.Text != null && _noteRecord.Text.Length > 0)
				{
					_noteRecord.NoteId = DocId;
					_noteRecord.Insert(con);
				}
				return true;
			}
			return false;
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Key is the category id matched against the DocTypeId column.
		/// </summary>
		public static EntityCollection<DCDocumentRecord> LoadAllForCategory(int Key)
		{
			return EntityCollection<DCDocumentRecord>.LoadByFilter(LOAD_BY_CATEGORY, Key); 
		}
		#endregion

		/// <summary>
		/// Nested note record in FullNotes. The attribute pairs NoteType with NOTE_DCDOCUMENT.
		/// NoteId is a plain key column that DCDocumentRecord sets to the document's DocId rather
		/// than one numbered automatically.
		/// </summary>
		[TableMapping("FullNotes")]
		[ConstantColumnParameter("NoteType", NotesDocumentRecord.NOTE_DCDOCUMENT)]
		public class NotesDocumentRecord : Persistent
		{
			#region Member Variables
			public const byte NOTE_DCDOCUMENT = 41;

			private int _noteId;
			private string _text;
			#endregion

				public NotesDocumentRecord()
			{

			}

			public NotesDocumentRecord(int noteId)
			{
				Load<NotesDocumentRecord>(noteId);
			}
			#region Public Properties
			[ColumnMapping("NoteId")]
			[KeyColumn()]
			public int NoteId
			{
				get
				{
					return _noteId;
				}

				set
				{
					if (_noteId != value)
					{
						KeyValueChanged = true;
						Dirty = true;
					}

					_noteId = value;
				}
			}

			[ColumnMapping("NoteText")]
			public string Text
			{
				get
				{
					return _text;
				}

				set
				{
					if (_text != value)
					{
						Dirty = true;
					}

					_text = value;
				}
			}
			#endregion
		}
    }

	[TableMapping("DocCat")]
	public class DocCategoryRecord : Persistent
	{
		#region Member Variables
		private int _key;
		private string _name;
		private byte _x12DefId;
		private bool _isReserved;
		private EAttachmentRequirement _claimRequirement;
		#endregion

		#region Constructors

		public DocCategoryRecord()
		{

		}

		public DocCategoryRecord(int key)
		{
			Load<DocCategoryRecord>(key);
		}
		#endregion
		#region Public Properties

		[ColumnMapping("DcDocTypeId")]
		[AutoNumber()]
		public int Key 
		{
			get 
			{ 
				return _key;
			}
			set 
			{
				if (_key != value)
				{
					KeyValueChanged = true;
					Dirty = true;
				}
				_key = value;
			}

		}

		[ColumnMapping("Name")]
		public string Name 
		{
			get 
			{ 
				return _name;
			}
			set 
			{
				if (_name != value)
				{
					Dirty = true;
				}
				_name = value;
			}
			
		}

		[ColumnMapping("X12DefId")]
		public byte X12DefId 
		{
			get 
			{ 
				return _x12DefId;
			}
			set 
			{
				if (_x12DefId != value)
				{
					Dirty = true;
				}
				_x12DefId = value;
			}
			
		}

		[ColumnMapping("IsReserved")]
		public bool IsReserved 
		{
			get 
			{ 
				return _isReserved;
			}
			set 
			{
				if (_isReserved != value)
				{
					Dirty = true;
				}
				_isReserved = value;
			}
			
		}

		[ColumnMapping("claimrequirementenum")]
		public EAttachmentRequirement ClaimAttachmentRequirement 
		{
			get 
			{ 
				return _claimRequirement;
			}
			set 
			{
				if (_claimRequirement != value)
				{
					Dirty = true;
				}
				_claimRequirement = value;
			}
			
		}
		#endregion

		/// <summary>
		/// Returns the raw name, so a category converted to a string reads as its name; null when
		/// Name is unset.
		/// </summary>
		public override string ToString()
		{
			return _name;
		}
	}

	/// <summary>
	/// Base view of a DocAttach row without any owner join; the owner-specific classes produce
	/// these through GetAttachmentSubRecord.
	/// </summary>
	[TableMapping("DocAttach")]
	[DefineFilter("SearchByDocumentId", "DocId =  ?", "@DocId")]
	[DefineFilter("SearchByAttachKey", "AttachToType =  ? AND AttachToEntityId = ?", "@AttachToType", "@AttachToEntityId")]
	public class DocAttachmentRecord : Persistent
	{
		#region Member Variables
		internal const string SEARCH_BY_DOCID_FILTER = "SearchByDocumentId";
		internal const string SEARCH_BY_ATTACHKEY_FILTER = "SearchByAttachKey";
		
		private int _autoIncKey;
		private int _documentId;
		private EAttachmentEntityType _attachedToType;
		private int _attachToId;
		private int _signatureId;
		#endregion

		#region Constructors

		public DocAttachmentRecord()
		{

		}

		public DocAttachmentRecord(int autoIncKey)
		{
			Load<DocAttachmentRecord>(autoIncKey);
		}
		#endregion
		#region Public Properties
		[ColumnMapping("AttachId")]
		[AutoNumber()]
		public int AutoIncKey 
		{
			get 
			{ 
				return _autoIncKey;
			}
			set 
			{
				if (_autoIncKey != value)
				{
					KeyValueChanged = true;
					Dirty = true;
				}
				_autoIncKey = value;
			}

		}

		[ColumnMapping("DocId")]
		public int DocumentId 
		{
			get 
			{ 
				return _documentId;
			}
			set 
			{
				if (_documentId != value)
				{
					Dirty = true;
				}
				_documentId = value;
			}
			
		}

		[ColumnMapping("AttachToType")]
		public EAttachmentEntityType AttachedToType 
		{
			get 
			{ 
				return _attachedToType;
			}
			set 
			{
				if (_attachedToType != value)
				{
					Dirty = true;
				}
				_attachedToType = value;
			}
			
		}

		[ColumnMapping("AttachToEntityId")]
		public int AttachToId 
		{
			get 
			{ 
				return _attachToId;
			}
			set 
			{
				if (_attachToId != value)
				{
					Dirty = true;
				}
				_attachToId = value;
			}
			
		}

		public DateTime ModifiedDate
		{
			get
			{
				return AutoModifiedTime;
			}
		}

		[ColumnMapping("SignatureId")]
		public int SignatureId 
		{
			get 
			{ 
				return _signatureId;
			}
			set 
			{
				if (_signatureId != value)
				{
					Dirty = true;
				}
				_signatureId = value;
			}
			
		}

		/// <summary>
		/// Packs the owner type and id into a DocumentAttachmentKey, the form LoadForEntity takes.
		/// </summary>
		public DocumentAttachmentKey DocumentAttachmentKey
		{
			get
			{
				return new DocumentAttachmentKey { ForiegnKey = AttachToId, Type = AttachedToType };
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Delegates with a null connection, leaving the choice of connection to LoadByFilter.
		/// </summary>
		public static EntityCollection<DocAttachmentRecord> LoadForDocument(int documentId)
		{
			return LoadForDocument(documentId, null);
		}

		public static EntityCollection<DocAttachmentRecord> LoadForDocument(int documentId, IConnection connection)
		{
			return EntityCollection<DocAttachmentRecord>.LoadByFilter(connection, SEARCH_BY_DOCID_FILTER, documentId);
		}

		public static EntityCollection<DocAttachmentRecord> LoadForEntity(DocumentAttachmentKey key)
		{
			// Arguments follow the filter's ? order: type first, then the owner id.
			return EntityCollection<DocAttachmentRecord>.LoadByFilter(SEARCH_BY_ATTACHKEY_FILTER, key.Type, key.ForiegnKey);
		}
		#endregion
	}
}
