/*
 * Maps rows of PQ_Form, where each row is one version of a form: FormId groups the versions,
 * FormUniqueId is the row key and FormVersion numbers them. Besides the mapped columns, it carries
 * display properties for a grid that derive text from the fields, and a flags column exposed as
 * separate boolean properties. MetaData builds the grid's column description through QueryMetaData
 * on first read and caches it. Insert gives a brand-new form a FormId equal to its generated key,
 * and the query helpers create and close their own connection when given null.
 */
using System;
using System.Text;

using Rallato.Persist;
using Rallato.Common.Questionaire;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// Each filter pairs a WHERE clause with the parameter for its ? marker, and the LoadBy methods
	/// and LoadActiveForms(Connection) pass these names. The last filter fixes IsActive to 1 in the
	/// clause itself, so only the respondent type is bound.
	/// </summary>
	[TableMapping("PQ_Form"),
	 DefineFilter("LoadByFormId", "FormId = ?", "@FormId"),
	 DefineFilter ("LoadByCategory", "CategoryId = ?", "@CategoryId"),
	 DefineFilter("LoadByIsActive", "IsActive = ?", "@IsActive"),
	 DefineFilter("LoadByRespondentType", "FormRespondentType = ?", "@RespondentType"),
	 DefineFilter("LoadByRespondentTypeAndIsActive", "FormRespondentType = ? AND IsActive = 1", "@RespondentType")]
	public class QFormRecord : Persistent, IMetaDataCollection
	{

		/// <summary>
		/// Cached grid metadata, filled lazily by the MetaData getter or directly by the
		/// serialization constructor.
		/// </summary>
		private DUGMetaData		_DUGMetaData;
		private int _formUniqueId;

		private int _formId;

		private int _formVersion;

		private DateTime _versionDate;

		private bool _isActive;

		private EQFormRespondentTypes _formRespondentType;

		private byte _categoryID;

		private EQFormFlagsType _formFlags;

		private string _formName;

		private string _formGUID;

		/// <summary>
		/// Category description cached by CategoryString. It has no column mapping and is not
		/// restored by the serialization constructor, so it is looked up again after deserializing.
		/// </summary>
		private string _catString;

		private short _expByMonths;

		/// <summary>
		/// Not mapped to a column and set by the caller; the display strings below treat a value in
		/// year 1, the DateTime default, as no date.
		/// </summary>
		private DateTime _responsesDateForSpecificPatient;

		public	DUGMetaData	MetaData
		{
			get
			{
				if ( _DUGMetaData == null )
				{
					_DUGMetaData = (DUGMetaData)QueryMetaData ( EMetaDataType.RallatoUtlraGrid );
				}
				return _DUGMetaData;
			}
			set{ _DUGMetaData = value; }
		}

		public QFormRecord() {}

		public QFormRecord(int formUniqueId) : this(formUniqueId, null) {}

		public QFormRecord(int formUniqueId, Connection con)
		{
			Load<QFormRecord>(formUniqueId, con);
		}
        
        #region Serialization
		/// <summary>
		/// Restores the fields from keys whose case differs from the property names, such as
		/// formUniqueID next to FormId. SerializationInfo looks keys up by exact name, so these
		/// strings must match the stored ones character for character. The respondent type is read
		/// as a byte and then cast to the enum.
		/// </summary>
		public QFormRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
		{
			_formUniqueId			= info.GetInt32("formUniqueID");
			_formId                 = info.GetInt32("FormId");
			_formVersion			= info.GetInt32("formVersion");
			_versionDate			= info.GetDateTime("versionDate");
			_isActive				= info.GetBoolean("isActive");
			_formRespondentType     = (EQFormRespondentTypes)info.GetByte("formRespondentType");
			_categoryID				= info.GetByte("categoryID");
			_formFlags				= (EQFormFlagsType)info.GetValue("formFlags",typeof(EQFormFlagsType));
			_formName				= info.GetString("formName");
			_formGUID				= info.GetString("formGuid");
            _expByMonths			= info.GetInt16("formExpiration");
           	_responsesDateForSpecificPatient	= info.GetDateTime("formResponsesDate");
			_DUGMetaData				= (DUGMetaData)info.GetValue("metadata",typeof(DUGMetaData));
		}
		#endregion Serialization

		#region Properties

		[ColumnMapping("FormUniqueId"),AutoNumber]
		public int FormUniqueId
		{
			get {return _formUniqueId;}
			set
			{
				if ((_formUniqueId  != value))
				{
					// Changing the key also sets KeyValueChanged; the other mapped setters only
					// set Dirty, and only when the value actually changes.
					KeyValueChanged = true;
					Dirty = true;
					_formUniqueId = value;
				}
			}
		}

		[ColumnMapping("FormId")]
		public int FormId
		{
			get {return _formId;}
			set
			{
				if ((_formId  != value))
				{
					Dirty = true;
					_formId = value;
				}
			}
		}

		[ColumnMapping("FormVersion")]
		public int FormVersion
		{
			get {return _formVersion;}
			set
			{
				if ((_formVersion  != value))
				{
					Dirty = true;
					_formVersion = value;
				}
			}
		}

		[ColumnMapping("VersionDate")]
		public DateTime VersionDate
		{
			get {return _versionDate;}
			set
			{
				if ((_versionDate != value))
				{
					Dirty = true;
					_versionDate = value;
				}
			}
		}

		[ColumnMapping("IsActive")]
		public bool IsActive
		{
			get {return _isActive;}
			set
			{
				if ((_isActive != value))
				{
					Dirty = true;
					_isActive = value;
				}
			}
		}

		[ColumnMapping("FormRespondentType")]
		public EQFormRespondentTypes FormRespondentType
		{
			get {return _formRespondentType;}
			set
			{
				if ((_formRespondentType != value))
				{
					Dirty = true;
					_formRespondentType = value;
				}
			}
		}

		[ColumnMapping("CategoryId")]
		public byte CategoryId
		{
			get {return _categoryID;}
			set
			{
				if ((_categoryID != value))
				{
					Dirty = true;
					_categoryID = value;
				}
			}
		}

		/// <summary>
		/// Holds the boolean options below as bits. Those properties write back through this
		/// setter, so a changed bit sets Dirty.
		/// </summary>
		[ColumnMapping("FormFlags")]
		public EQFormFlagsType FormFlags_DO_NOT_USE
		{
			get {return _formFlags;}
			set
			{
				if ((_formFlags != value))
				{
					Dirty = true;
					_formFlags = value;
				}
			}
		}

		[ColumnMapping("FormName")]
		public string FormName
		{
			get {return _formName;}
			set
			{
				if ((_formName != value))
				{
					Dirty = true;
					_formName = value;
				}
			}
		}
		
		[ColumnMapping("MonthsToExpiration")]
		public short ExpirationTimeSpan
		{
			get {return _expByMonths;}
			set
			{
				if ((_expByMonths != value))
				{
					Dirty = true;
					_expByMonths = value;
				}
			}
		}
		
		/// <summary>
		/// Text for the grid's Expiration column: 0 months gives None, 3 gives 3 Month(s), and a
		/// negative count gives an empty string.
		/// </summary>
		public string Expiration
		{
			get
			{
				if (_expByMonths == 0)
					return ("None");
				else if (_expByMonths > 0)
					return (_expByMonths.ToString() + " Month(s)");
				else
					return (string.Empty);
			}
		}		

		//custom values made just for the needs responses grid
		public DateTime FormResponseDateForSpecificPatient
		{
			get { return _responsesDateForSpecificPatient;	}
			set { _responsesDateForSpecificPatient = value;}
		}

		public string ResponseDateDisplayString
		{
			get
			{
				if (_responsesDateForSpecificPatient.Year > 1)
					return (_responsesDateForSpecificPatient.ToShortDateString());
				else
					return (string.Empty);
			}
		}			
		
		/// <summary>
		/// With 6 months and a response date set, returns that date plus 6 months as a short date.
		/// With 6 months and no date it returns 6 Month(s), and with 0 or fewer months it returns
		/// an empty string whatever the date.
		/// </summary>
		public string NeedsResponsesExpirationDateString
		{
			get
			{
				if ((_expByMonths > 0) && (_responsesDateForSpecificPatient.Year > 1))
					return (_responsesDateForSpecificPatient.AddMonths(_expByMonths).ToShortDateString());
				else if (_expByMonths > 0)
					return (_expByMonths.ToString() + " Month(s)");
				else
					return (string.Empty);
			}
		}	

		[ColumnMapping("FormGUID")]
		public string FormGUID
		{
			get { return _formGUID; }
			set
			{
				if ( _formGUID != value )
				{
					Dirty = true;
					_formGUID = value;
				}
			}
		}

		public bool IncludePracticeInfo
		{
			// Each flag property tests or sets one bit with IsFlagSet and SetFlag, and stores the
			// whole result back through FormFlags_DO_NOT_USE.
			get	{ return FormFlags_DO_NOT_USE.IsFlagSet((EQFormFlagsType)(EQFormFlagsType.INCLUDES_PRACTICE_INFO));	}
			set	{ FormFlags_DO_NOT_USE = FormFlags_DO_NOT_USE.SetFlag((EQFormFlagsType)(EQFormFlagsType.INCLUDES_PRACTICE_INFO), value ); }
		}

		public bool	AllowPatientSignature
		{
			get	{ return FormFlags_DO_NOT_USE.IsFlagSet((EQFormFlagsType)(EQFormFlagsType.ALLOWS_PAT_SIGNATURE));}
			set	{ FormFlags_DO_NOT_USE = FormFlags_DO_NOT_USE.SetFlag((EQFormFlagsType)(EQFormFlagsType.ALLOWS_PAT_SIGNATURE), value ); }
		}

		public bool	AllowProviderSignature
		{
			get	{ return FormFlags_DO_NOT_USE.IsFlagSet((EQFormFlagsType)(EQFormFlagsType.ALLOWS_PROV_SIGNATURE));}
			set	{ FormFlags_DO_NOT_USE = FormFlags_DO_NOT_USE.SetFlag((EQFormFlagsType)(EQFormFlagsType.ALLOWS_PROV_SIGNATURE), value ); }
		}
    
		public bool	AllowWitnessSignature
		{
			get	{ return	FormFlags_DO_NOT_USE.IsFlagSet((EQFormFlagsType)(EQFormFlagsType.ALLOWS_WITNESS_SIGNATURE));}
			set	{ FormFlags_DO_NOT_USE = FormFlags_DO_NOT_USE.SetFlag((EQFormFlagsType)(EQFormFlagsType.ALLOWS_WITNESS_SIGNATURE), value ); }
		}
        
		public bool FormHasBeenUploaded
		{
			get { return _formFlags.IsFlagSet(EQFormFlagsType.IsSigned); }
			set {FormFlags_DO_NOT_USE = FormFlags_DO_NOT_USE.SetFlag(EQFormFlagsType.IsSigned, value);}
		}

		public string ActiveString
		{
			get
			{
				if (_isActive == true)
					return "Y";
				return "N";
			}
		}

		public string RespondentTypeString
   		{
			get
			{
				string outcome = string.Empty;
				// Patient and Provider_Staff get their own labels, and any other respondent type
				// value shows as Any.
				switch (_formRespondentType)
				{
					case EQFormRespondentTypes.Patient:
						outcome = "Patient"; 
						break;
					case EQFormRespondentTypes.Provider_Staff: 
						outcome = "Provider/Staff"; 
						break;
					default:
						outcome = "Any";
						break;
				}
				return outcome;
      		}
		}

		public string CategoryString
		{
			get
			{
				// The category record is loaded by CategoryId on the first read only, and its
				// Description is kept for every later read on this instance.
				if (_catString == null)
				{
					Misc.DefQuestCatRecord category = new Misc.DefQuestCatRecord(_categoryID);
					_catString = category.Description;		
				}
				return _catString;
			}
  		}

		#endregion Properties

		public static EntityCollection<QFormRecord> LoadByFormId(Connection con, int FormId)
		{ return EntityCollection<QFormRecord>.LoadByFilter(con, "LoadByFormId",FormId); }

		public static EntityCollection<QFormRecord> LoadByCategoryId(Connection con, int CategoryId)
		{ return EntityCollection<QFormRecord>.LoadByFilter(con, "LoadByCategory",CategoryId); }

		/// <summary>
		/// Passes 1 as the IsActive value, so active forms of every respondent type are returned.
		/// </summary>
		public static EntityCollection<QFormRecord> LoadActiveForms(Connection con)
		{ return EntityCollection<QFormRecord>.LoadByFilter(con, "LoadByIsActive",1); }

		public static EntityCollection<QFormRecord> LoadActiveForms(EQFormRespondentTypes byRespondentType)
		{
			return LoadActiveForms(byRespondentType, null);
		}
		
		public static EntityCollection<QFormRecord> LoadActiveForms(EQFormRespondentTypes byRespondentType, Connection con)
		{
			Connection dataConnection = con;
			if (con == null)
			{
				Manager manager = new Manager();
				dataConnection = manager.CreateConnection();
			}

			// The columns are listed explicitly, including AutoModifiedTimeStamp, and the
			// respondent type is bound as a short.
			string query = "SELECT FormUniqueId, FormId, FormVersion, VersionDate, IsActive, FormRespondentType, CategoryId, FormFlags, FormName, MonthsToExpiration, FormGUID, AutoModifiedTimeStamp FROM admin.PQ_Form WHERE IsActive = ? AND FormRespondentType = ?"; 
			SPParamTuple[] parameters = { new SPParamTuple("@IsActive", 1),
											new SPParamTuple("@FormRespondentType", (short)byRespondentType)};

			EntityCollection<QFormRecord> retVal = EntityCollection<QFormRecord>.PopulatedCollection(dataConnection.ExecuteSQLQuerySelect<QFormRecord>(query, parameters));

			// Closes only a connection this method created, and only while that connection is
			// still open.
			if (con == null && dataConnection.IsConnectionOpen())
				dataConnection.Close();
			return retVal;      
		}
		
		public int GetMaxVersionId()
		{
			return GetMaxVersionId(null);
		}	

		public int GetMaxVersionId(Connection connection)
		{
			Connection dataConnection = connection;
			if (connection == null)
			{
				Manager manager = new Manager();
				dataConnection = manager.CreateConnection();
				// Unlike the other helpers here, this method opens the connection it creates
				// before running the query.
				dataConnection.Open();
			}

			// Looks across all rows that share this record's FormId, so with versions 1, 2 and 3
			// stored it returns 3, whichever version this instance holds.
			string query = "SELECT MAX(FormVersion) FROM admin.PQ_Form WHERE formid = ?"; 
			SPParamTuple[] parameters = { new SPParamTuple("@formId", FormId) }; 

			int maxVersion = (int)dataConnection.ExecuteSQLScalarQuery(query, parameters);

			if (connection == null)
				dataConnection.Close();
			return maxVersion;      
		}

		public bool HasResponses()
		{
			return HasResponses(null);
		}	

		public bool HasResponses(Connection connection)
		{
			Connection dataConnection = connection;
			if (connection == null)
			{
				Manager manager = new Manager();
				dataConnection = manager.CreateConnection();
			}

			// Counts response sets recorded against this version's FormUniqueId only; responses to
			// other versions with the same FormId are not counted.
			string query = "SELECT COUNT(*) FROM admin.PQ_ResponseSet WHERE FormUniqueId = ?"; 
			SPParamTuple[] parameters = { new SPParamTuple("@FormUniqueId", FormUniqueId) }; 

			int formCount = (int)dataConnection.ExecuteSQLScalarQuery(query, parameters);

			if (connection == null)
				dataConnection.Close();
			return (formCount > 0);    
		}
		
		public override bool Insert(IConnection con = null)
		{
			// A FormId of 0 marks a brand-new form; a nonzero FormId is kept unchanged through the
			// insert.
			bool newForm = (FormId == 0);

			// A missing or empty FormGUID is filled with a new GUID string before saving, and an
			// existing one is kept.
			if (string.IsNullOrEmpty(FormGUID))
				FormGUID = Guid.NewGuid().ToString();

			// For a new form, FormId is written as 2000000000 for the first insert. If base.Insert
			// succeeds and the row has FormUniqueId 57, FormId becomes 57, Update saves it, and
			// the method returns Update's result.
			if (newForm)
				FormId = 2000000000;

			if (base.Insert(con))
			{
				if (newForm)
				{
					FormId = FormUniqueId;
					return (Update(con));
				}
				else
					return (true);
			}
			return (false);
		}
        
		/// <summary>
		/// Only RallatoUtlraGrid produces metadata, and any other type returns null. The metadata
		/// is named after this type's full name plus A. The first argument of each element is the
		/// name of a property on this class, such as ActiveString or CategoryString.
		/// </summary>
		public object QueryMetaData (EMetaDataType type)
		{
			object	obj = null;

			if ( type == EMetaDataType.RallatoUtlraGrid )
			{
				DUGMetaData	dugMD = new DUGMetaData ( this.GetType().ToString() + "A" );

				dugMD.Add(new DUGMetaDataElement("ActiveString", "Active", EDefaultColumnState.Hide, 37,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show,0, 0,EColumnHAlign.Left));
				dugMD.Add(new DUGMetaDataElement("FormName", "Form Name", EDefaultColumnState.Hide, 260,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show,1, 0, EColumnHAlign.Left));
				dugMD.Add(new DUGMetaDataElement("VersionDate", "Date", EDefaultColumnState.Hide, 64,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show,2, 0, EColumnHAlign.Right));
				dugMD.Add(new DUGMetaDataElement("FormId", "Form ID", EDefaultColumnState.Hide, 66,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show,3, 0, EColumnHAlign.Right));
				dugMD.Add(new DUGMetaDataElement("RespondentTypeString", "Type", EDefaultColumnState.Hide, 78,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show, 4, 0, EColumnHAlign.Left));
				dugMD.Add(new DUGMetaDataElement("CategoryString", "Category", EDefaultColumnState.Hide, 100,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show, 5, 0, EColumnHAlign.Left));				
				dugMD.Add(new DUGMetaDataElement("Expiration", "Expiration", EDefaultColumnState.Hide, 100,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show, 6, 0, EColumnHAlign.Left));				

	   			obj = dugMD;
 			}
			return obj;
		} 
	}
}
