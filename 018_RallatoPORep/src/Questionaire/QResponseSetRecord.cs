/*
 * Maps a PQ_ResponseSet row, one respondent's answers to one version of a questionnaire form, and
 * adds display values loaded lazily on top of the mapped columns. Form name, id, date, category
 * and expiration come from a QFormRecord created on first use from FormUniqueId and reused
 * afterward. Patient names come from a SmallPatientRecord when RespondentPatientId is set;
 * otherwise they are read from this set's QResponseRecord rows, which SavePatientInfo writes.
 * Several bool properties are views over one flags column, and Insert and Update stamp the date
 * columns before handing off to the base persistence.
 */
using System;

using Rallato.Persist;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

using Rallato.PORep.FamilyFile;

using Rallato.PORep.Misc;


namespace Rallato.PORep.Questionaire
{
    /// <summary>
    /// RespondentType 2 marks provider respondents and 1 patient respondents in these filters. The
    /// signed-by-date filter compares ResponseSetProvId with LIKE, so the provider argument may
    /// carry a wildcard pattern, and it keeps only rows with a positive RespondentPatId.
    /// </summary>
    [DefineFilter(SELBY_FORMUID, "FormUniqueId = ?", "@FormUniqueId")]
    [DefineFilter(SELBY_PAT, "RespondentPatId = ?", "@RespondentPatId")]
    [DefineFilter(SELBY_PROV, "RespondentProvId = ? AND RespondentType = 2", "@RespondentProvId")]
    [DefineFilter(SELBY_NEWPAT_GUID, "NewPatGUID = ?", "@NewPatGUID")]
    [DefineFilter(SELBY_PROV_RECENTDATE, "RespondentProvId = ? AND ResponseDate >= ?", new string[] { "@RespondentProvId", "@ResponseDate" })]
    [DefineFilter(SELBY_MOSTRECENTPAT, "ResponseDate >= ? AND RespondentType = 1", "@ResponseDate")]
    [DefineFilter(SELBY_SIGNED_MRDATE, "ResponseSetProvId LIKE ? AND ResponseDate >= ? AND RespondentPatId > 0", new string[] { "@RespondentProvId", "@ResponseDate" })]
    [TableMapping("PQ_ResponseSet")]
	public class QResponseSetRecord : Persistent
	{
        #region Constants
        // Filter names are constants so the attributes above and the static loaders below refer to
        // the same string; a typo in either place would make the loader miss its filter.
        private const string SELBY_FORMUID = "LoadByFormUID";
        private const string SELBY_PAT		= "LoadByPatient";
        private const string SELBY_PROV		= "LoadByProvider";
        private const string SELBY_PROV_RECENTDATE = "LoadByProviderAndRecentResponseDate";
        private const string SELBY_MOSTRECENTPAT = "LoadMostRecentForPatients";
        private const string SELBY_SIGNED_MRDATE = "LoadSignedProviderRSRecordsByDate";
        private const string SELBY_NEWPAT_GUID = "LoadByNewPatGUID";
        #endregion

        #region Variables
        private int _responseSetUniqueID;
		private EQFormRespondentTypes _respondentType;
		private int _respondentPatientId;
		private string _respondentProviderId;		
		private int _formUniqueID;	
		private DateTime _responseDate;			
		// Bit field behind the bool flag properties further down; callers should go through those
		// properties rather than this value.
		private EQResponseSetFlag _responseSetFlags_DO_NOT_USE;
		private string _expirationDate;
		private int _PatientSignatureId;
		private string _responseSetProviderId;		
		private int _ProviderSignatureId;
		private string _signRelationToPatient;
		private int _WitnessSignatureId;			
		private DateTime _entryDate;					
		private DateTime _modifiedDate;	
		private DateTime _apptDate;
        private string _newPatGUID;
        // Lazily created helper records, cached for the life of this object.
        private QFormRecord _formRecord;
        private DefQuestCatRecord _categoryRecord;
        private SmallPatientRecord _smallPatientRecord;
        #endregion
	
		#region Constructors
		public QResponseSetRecord()
		{} 

		// Chains to the loading constructor with a null connection.
		public QResponseSetRecord(int ResponseSetUniqueId) : this (ResponseSetUniqueId, null)
		{}

		// Loads the row, then builds the form record from the freshly loaded FormUniqueId on the
		// same connection and the category record from that form's CategoryId.
		public QResponseSetRecord(int ResponseSetUniqueId, Connection con)
		{
			Load<QResponseSetRecord>(ResponseSetUniqueId, con);

            _formRecord = new QFormRecord(_formUniqueID, con);
            if (_formRecord != null)
            {
                _categoryRecord = new DefQuestCatRecord(_formRecord.CategoryId);
            }
        }
		#endregion

        #region DB Properties

        [ColumnMapping("ResponseSetUniqueId"), AutoNumber]
        public int  ResponseSetUniqueId
		{
			get { return _responseSetUniqueID; }
			set 
			{
				if (_responseSetUniqueID != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_responseSetUniqueID = value;
				}
			}
		}

        [ColumnMapping("RespondentType")]
        public EQFormRespondentTypes  RespondentType
		{
			get { return _respondentType; }
			set 
			{
				if (_respondentType != value)
				{
					Dirty = true;
					_respondentType = value;
				}
			}
		}
		
        [ColumnMapping("RespondentPatId")]
        public int  RespondentPatientId
		{
			get { return _respondentPatientId; }
			set 
			{
				if (_respondentPatientId != value)
				{
					Dirty = true;
					_respondentPatientId = value;
				}
			}
		}
		
        [ColumnMapping("RespondentProvId")]
        public string RespondentProviderId
		{
			get { return _respondentProviderId; }
			set 
			{
				if (_respondentProviderId != value)
				{
					Dirty = true;
					_respondentProviderId = value;
				}
			}
		}
		
        [ColumnMapping("FormUniqueId")]
        public int FormUniqueId
		{
			get { return _formUniqueID; }
			set 
			{
				if (_formUniqueID != value)
				{
					Dirty = true;
					_formUniqueID = value;
				}
			}
		}
		
        [ColumnMapping("ResponseDate")]
        public DateTime ResponseDate
		{
			get { return _responseDate;  }
			set 
			{
				if (_responseDate != value)
				{
					Dirty = true;
                    // Dirty and the assignment happen before the time fix below, so a later set of
                    // the same midnight value still counts as a change, because the stored value
                    // now carries a time.
                    _responseDate = value;  // May be modified below

                    // Make Time part sane, if it's not (for web app, the time part is ignored).
                    if (_responseDate.TimeOfDay.Ticks == 0)
                    {
                        DateTime dateNow = DateTime.Now;
                        _responseDate = new DateTime(_responseDate.Year, _responseDate.Month, _responseDate.Day, dateNow.Hour, dateNow.Minute, dateNow.Second);
                    }
				}
			}
		}

        // Written directly only by the flag properties; each flag change arrives here as a whole
        // new flag value.
        [ColumnMapping("ResponseSetFlags")]
        public EQResponseSetFlag ResponseSetFlags_DO_NOT_USE
		{
			get { return _responseSetFlags_DO_NOT_USE; }
			set 
			{
				if (_responseSetFlags_DO_NOT_USE != value)
				{
					Dirty = true;
					_responseSetFlags_DO_NOT_USE = value;
				}
			}
		}

        [ColumnMapping("PatSignatureId")]
        public int PatientSignatureId
		{
			get { return _PatientSignatureId; }
			set 
			{
				if (_PatientSignatureId != value)
				{
					Dirty = true;
					_PatientSignatureId = value;
				}
			}
		}
        [ColumnMapping("ResponseSetProvId")]
        public string ResponseSetProviderId
		{
			get { return _responseSetProviderId; }
			set 
			{
				if (_responseSetProviderId != value)
				{
					Dirty = true;
					_responseSetProviderId = value;
				}
			}
		}

        [ColumnMapping("ProvSignatureId")]
        public int ProviderSignatureId
		{
			get { return _ProviderSignatureId; }
			set 
			{
				if (_ProviderSignatureId != value)
				{
					Dirty = true;
					_ProviderSignatureId = value;
				}
			}
		}

        [ColumnMapping("SignRelationToPat")]
        public string SignRelationToPatient
		{
			get { return _signRelationToPatient; }
			set 
			{
				if (_signRelationToPatient != value)
				{
					Dirty = true;
					_signRelationToPatient = value;
				}
			}
		}

        [ColumnMapping("WitnessSignatureId")]
        public int WitnessSignatureId
		{
			get { return _WitnessSignatureId; }
			set 
			{
				if (_WitnessSignatureId != value)
				{
					Dirty = true;
					_WitnessSignatureId = value;
				}
			}
		}

        [ColumnMapping("EntryDate")]
        public DateTime EntryDate
		{
			get { return _entryDate; }
			set 
			{
				if (_entryDate != value)
				{
					Dirty = true;
					_entryDate = value;
				}
			}
		}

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

        [ColumnMapping("ApptDate")]
        public DateTime ApptDate
		{
			get { return _apptDate; }
			set 
			{
				if (_apptDate != value)
				{
					Dirty = true;
					_apptDate = value;
				}
			}
		}

        [ColumnMapping("NewPatGUID")]
        public string NewPatientGUID
		{
			get { return _newPatGUID; }
			set 
			{
				if (_newPatGUID != value)
				{
					Dirty = true;
					_newPatGUID = value;
				}
			}
		}


        #endregion

        #region Supplementary Properties
        // Read-only alias for ResponseSetProviderId.
        public string Provider
        { get { return ResponseSetProviderId; } }


        // Whenever FormUniqueId is non-zero, each get overwrites the cached name from the form
        // record, so a set value only survives while FormUniqueId is 0. The form record is loaded
        // once, and changing FormUniqueId afterward does not reload it.
        protected string _formName;
        public virtual string FormName
        { 
            get 
            {
                if (_formUniqueID != 0)
                {
                    if (_formRecord == null) _formRecord = new QFormRecord(_formUniqueID);
                    _formName = _formRecord.FormName;
                }

                return _formName; 
            } 
            set { _formName = value; }
        }

        private int _formID;
        // Same lazy rule as FormName: the form record wins when FormUniqueId is non-zero.
        public virtual int FormId
        {
            get
            {
                if (_formUniqueID != 0)
                {
                    if (_formRecord == null) _formRecord = new QFormRecord(_formUniqueID);
                    _formID = _formRecord.FormId;
                }

                return _formID;
            }
            set { _formID = value; }
        }

        private DateTime _formDate;
        public virtual DateTime FormDate
        {
            get
            {
                if (_formUniqueID != 0)
                {
                    if (_formRecord == null) _formRecord = new QFormRecord(_formUniqueID);
                    _formDate = _formRecord.VersionDate;
                }

                return _formDate;
            }
            set { _formDate = value; }
        }

        private string _categoryDesc;
        public virtual string Category
        { 
            get 
            {
                if (_formUniqueID != 0)
                {
                    if (_formRecord == null) _formRecord = new QFormRecord(_formUniqueID);
                    _categoryDesc = _formRecord.CategoryString;
                }

                return _categoryDesc; 
            }
            set { _categoryDesc = value; }
        }


        // The text is recomputed on each get while a form is known; with FormUniqueId 0 it returns
        // whatever was last set, which is null by default.
        public string ExpirationDateString
        {
            get
            {
                if (_formUniqueID != 0)
                {
                    if (_formRecord == null) _formRecord = new QFormRecord(_formUniqueID);

                    // Only calc if timespan > 0
                    if (_formRecord.ExpirationTimeSpan > 0)
                    {
                        // The span counts months, so a span of 12 on a response dated the 15th
                        // gives the 15th of the same month one year later, as a short date string.
                        DateTime expirationDate = ResponseDate.AddMonths(_formRecord.ExpirationTimeSpan);
                        _expirationDate = expirationDate.ToShortDateString();
                    }
                    else
                    {
                        _expirationDate = "No Expiration";
                    }
                }

                return _expirationDate;
            }
            set { _expirationDate = value; }
        }
     
        // The getter loads all three name parts the first time any of them is still null; the
        // setter discards whatever is assigned.
        public virtual string PatientLastName
        {
            get { if (_LastName == null) UpdatePatientName(); return _LastName; }
            set { return; }
        }

        public virtual string PatientFirstName
        {
            get { if (_FirstName == null) UpdatePatientName(); return _FirstName; }
            set { return; }
        }

        public virtual string PatientMiddleInitial
        {
            get { if (_MiddleInitial == null) UpdatePatientName(); return _MiddleInitial; }
            set { return; }
        }

        private string _PatientName;
        public string PatientName
        {
            get 
            {
                // Built once and cached, so later name changes are not reflected here.
                if (_PatientName == null)
                {
                    // For example, last "Last", first "First" and middle "M" produce "Last, First
                    // M"; with no middle initial the result stays "Last, First".
                    _PatientName = string.Format("{0}, {1}", PatientLastName, PatientFirstName);

                    if (!string.IsNullOrEmpty(PatientMiddleInitial))
                        _PatientName += " " + PatientMiddleInitial;
                }

                return _PatientName; 
            }
        }

        protected string _LastName;
        protected string _FirstName;
        protected string _MiddleInitial;

        // A non-zero RespondentPatientId means an existing patient record exists; zero means the
        // name was captured as answers in this set.
        private void UpdatePatientName()
        {
            // Load appropriately
            if (_respondentPatientId != 0)
            {
                UpdateExistingPatientName();
            }
            else
            {
                UpdateNewPatientName();
            }
        }
        // Reads this set's answer rows, taking the last, first and middle-initial answers by their
        // ResponseType.
        private void UpdateNewPatientName()
        {
            // Response records will have the infomration. Look 'em up!
            Manager persMgr = new Manager();
            // This connection is opened here and closed once the response rows are read.
            Connection con = persMgr.CreateConnection();

            // Depends on ResponseSetUniqueId being loaded; for an unsaved set (id 0) this looks up
            // answers for set 0.
            EntityCollection<QResponseRecord> responseRecords
                    = QResponseRecord.LoadAllForSet(con, _responseSetUniqueID);

            if (responseRecords != null)
                foreach (QResponseRecord r in responseRecords)
                {
                    // If a type appears more than once, the later row in question-id order
                    // replaces the earlier one, unless all three parts were already found and the
                    // loop stopped.
                    if (r.ResponseType == EQNewPatientInfoTypes.last)
                    {
                        _LastName = r.ResponseInfo;
                    }
                    else if (r.ResponseType == EQNewPatientInfoTypes.first)
                    {
                        _FirstName = r.ResponseInfo;
                    }
                    else if (r.ResponseType == EQNewPatientInfoTypes.mi)
                    {
                        _MiddleInitial = r.ResponseInfo;
                    }

                    // If we ever find everything, then quit.
                    if (_LastName != null && _FirstName != null
                        && _MiddleInitial != null)
                        break;
                }

            // The collection is fully read before the connection is closed.
            con.Close();

            // Make sure we are not still null
            _LastName   = _LastName     ?? string.Empty;
            _FirstName  = _FirstName    ?? string.Empty;
            _MiddleInitial = _MiddleInitial ?? string.Empty;
        }
        private void UpdateExistingPatientName()
        {
            // Create if required
            if (_smallPatientRecord == null)
                _smallPatientRecord = new SmallPatientRecord(_respondentPatientId);

            // These values are copied each time the getters find a null, but the patient record
            // itself is fetched only once.
            _LastName   = _smallPatientRecord.LastName;
            _FirstName  = _smallPatientRecord.FirstName;
            _MiddleInitial = _smallPatientRecord.MiddleName;
        }

        #endregion

        #region Misc Obeject References
        // Writes the new-patient name as answer rows that UpdateNewPatientName later reads. It
        // requires a saved set (non-zero id), skips null or empty parts, and stops at the first
        // failed insert, returning false while any rows already inserted remain.
        public bool SavePatientInfo(string last, string first, string mi)
        {
            // Nonsense?
            if (this.ResponseSetUniqueId == 0) return false;

            // Save those object references
            if (last != null && last.Length > 0
                    && !SaveResponseRecord(last, EQNewPatientInfoTypes.last))
                return false;

            if (first != null && first.Length > 0
                    && !SaveResponseRecord(first, EQNewPatientInfoTypes.first))
                return false;

            if (mi != null && mi.Length > 0
                    && !SaveResponseRecord(mi, EQNewPatientInfoTypes.mi))
                return false;

            return true;
        }

        // Inserts one new answer row tied to this set. QuestionUniqueId is left at 0, and only
        // ResponseType marks which name part the row holds.
        private bool SaveResponseRecord(string value, EQNewPatientInfoTypes type)
        {
            QResponseRecord resp = new QResponseRecord();
            resp.ResponseSetUniqueId    = this.ResponseSetUniqueId;
            resp.ResponseType           = type;
            resp.ResponseInfo           = value;

            return resp.Insert();
        }
        #endregion
        
        #region Response Set Indicator Flags
        // Each flag property reads or sets one bit through the flags property, so a changed bit
        // also marks the record dirty.
        public bool FormHasPatientInfo
        {
            get
            {
                return ResponseSetFlags_DO_NOT_USE.IsFlagSet(EQResponseSetFlag.HasPatientInfo);
            }
            set
            {
                ResponseSetFlags_DO_NOT_USE = ResponseSetFlags_DO_NOT_USE.SetFlag(EQResponseSetFlag.HasPatientInfo, value);
            }
        }

        public bool PatientInfoHasUpdated
        {
            get
            {
                return ResponseSetFlags_DO_NOT_USE.IsFlagSet(EQResponseSetFlag.UpdateDone);
            }
            set
            {
                ResponseSetFlags_DO_NOT_USE = ResponseSetFlags_DO_NOT_USE.SetFlag(EQResponseSetFlag.UpdateDone, value);
            }
        }
        public bool HasResponses
        {
            get
            {
                return ResponseSetFlags_DO_NOT_USE.IsFlagSet(EQResponseSetFlag.HasReponses);
            }
            set
            {
                ResponseSetFlags_DO_NOT_USE = ResponseSetFlags_DO_NOT_USE.SetFlag(EQResponseSetFlag.HasReponses, value);
            }
        }
        public bool NewPatient
        {
            get
            {
                return ResponseSetFlags_DO_NOT_USE.IsFlagSet(EQResponseSetFlag.IsNewPatient);
            }
            set
            {
                ResponseSetFlags_DO_NOT_USE = ResponseSetFlags_DO_NOT_USE.SetFlag(EQResponseSetFlag.IsNewPatient, value);
            }
        }
        // Display text: "Yes" for a new patient, otherwise empty.
        public string IsNewPatient
        {
            get
            {
                if (!NewPatient)
                    return string.Empty;
                else
                    return "Yes";
            }
        }
        public bool WebResponse
        {
            get
            {
                return ResponseSetFlags_DO_NOT_USE.IsFlagSet(EQResponseSetFlag.IsWebResponse);
            }
            set
            {
                ResponseSetFlags_DO_NOT_USE = ResponseSetFlags_DO_NOT_USE.SetFlag(EQResponseSetFlag.IsWebResponse, value);
            }
        }
        // Display text: "Yes" for a web response, otherwise empty.
        public string IsWebResponse
        {
            get
            {
                if (!WebResponse)
                    return string.Empty;
                else
                    return "Yes";
            }
        }
        #endregion Indicator Flags


        #region Static Methods
        // Loads every response set filed against the given form version id.
        public static EntityCollection<QResponseSetRecord> LoadByFormUID(IConnection con, int FormUId)
        {
            return EntityCollection<QResponseSetRecord>.LoadByFilter(con, SELBY_FORMUID, FormUId);
        }
        public static EntityCollection<QResponseSetRecord> LoadByPatient(IConnection con, int PatId)
        {
            return EntityCollection<QResponseSetRecord>.LoadByFilter(con, SELBY_PAT, PatId);
        }

        // Only rows whose respondent is a provider (RespondentType 2) are returned.
        public static EntityCollection<QResponseSetRecord> LoadByProvider(IConnection con, string ProvId)
        {
            return EntityCollection<QResponseSetRecord>.LoadByFilter(con, SELBY_PROV, ProvId);
        }

        public static EntityCollection<QResponseSetRecord> LoadByNewPatGUID(IConnection con, string strGUID)
        {
            return EntityCollection<QResponseSetRecord>.LoadByFilter(con, SELBY_NEWPAT_GUID, strGUID);
        }

        // Records are only returned of they are signed
        public static EntityCollection<QResponseSetRecord> LoadSignedProviderRSRecordsByDate(IConnection con, string ProvId, DateTime Date)
        {
            // The two values fill the filter's placeholders in order: provider pattern, then
            // earliest response date.
            return EntityCollection<QResponseSetRecord>.LoadByFilter(con, SELBY_SIGNED_MRDATE,  new object[] { ProvId, Date });
        }

        // Only does most recent rec fromt he patient side.
        public static EntityCollection<QResponseSetRecord> LoadMostRecentForPatients(Connection con, DateTime Date)
        {
            // Returns patient-respondent sets (RespondentType 1) dated on or after Date, possibly
            // several per patient.
            return EntityCollection<QResponseSetRecord>.LoadByFilter(con, SELBY_MOSTRECENTPAT,  Date);
        }

		//Get most recent response set by patient id and form uniqueId (all versions)
        public static EntityCollection<QResponseSetRecord> LoadMostRecentPatientRSRecordForFormId(IConnection con, int PatId, int UniqueFormId)
		{
            // When con is null, a connection is created and opened here and closed in the finally
            // block below; a caller's connection is left open.
            IConnection actual = con;
            if (con == null) { actual = (new Manager()).CreateConnection(); actual.Open(); }

            EntityCollection<QResponseSetRecord> ecReturn = null;
            try
            {
                // The inner subqueries find the formid of the given form version and then every
                // formuniqueid sharing it, so answers to any version count. TOP 1 with ORDER BY
                // responsedate DESC keeps only the latest.
                string strQuery = "SELECT TOP 1 ResponseSetUniqueId, RespondentType, RespondentPatId, RespondentProvId, FormUniqueId, ResponseDate, ResponseSetFlags, PatSignatureId, ResponseSetProvId, ProvSignatureId, SignRelationToPat, WitnessSignatureId, EntryDate, ModifiedDate, ApptDate, NewPatGUID, AutoModifiedTimeStamp FROM admin.pq_responseset WHERE respondentpatid = " + PatId.ToString() 
                    + " AND formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formid IN "
                    + "(SELECT formid FROM admin.pq_form WHERE formuniqueid = " + UniqueFormId.ToString() + ")) "
                    + "ORDER BY responsedate DESC";
                // The result holds at most one record.
                ecReturn = EntityCollection<QResponseSetRecord>.PopulatedCollection(actual.ExecuteSQLQuerySelect<QResponseSetRecord>(strQuery));
            }
            catch (Exception e)
			{
				// Errors are written to the console and not rethrown, so the caller receives null.
				Console.WriteLine("Error getting previous response set: " + e.Message);
			}
            finally
            {
                if (con == null) { actual.Close(); }
            }

            return ecReturn;
		}

        // ModifiedDate and EntryDate get the same server time value before the base insert writes
        // them.
        public override bool Insert(IConnection con = null)
        {
            ModifiedDate = ServerTime.Now;
            EntryDate = ModifiedDate;

            return base.Insert(con);
        }

        public override bool Update(IConnection con = null)
        {
            // Setting ModifiedDate marks the record dirty whenever the time differs, so the base
            // update has a change to write.
            ModifiedDate = DateTime.Now;

            return base.Update(con);
        }

        #endregion Static Methods
        
        #region Misc. Copying
        // MemberwiseClone is a shallow copy of every field, including the response set id and the
        // cached form, category and patient records, which the copy shares with the original.
        public QResponseSetRecord Copy()
        {
            // Simple memberwise clone is plenty for now. We'll retain and copy the uid of the FORM
            // but not the response set
            return (QResponseSetRecord)MemberwiseClone();
        }

        #endregion
    }
}
