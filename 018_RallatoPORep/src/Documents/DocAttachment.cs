/*
 * Maps the DocAttach table three ways, each class joining an attachment row to one kind of owner:
 * a patient, an employer or an insurance carrier, whose name column is pulled in through
 * ForeignColumn. Each class declares its own SQL filters by attribute. Its static LoadByRange
 * chooses one of them by which name bounds are given, and falls back to LoadAll when neither is.
 * Property setters record changes in the Persistent Dirty and KeyValueChanged flags.
 * GetAttachmentSubRecord copies a row's own DocAttach columns, with those flags, into a plain
 * DocAttachmentRecord.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Common.Documents;
using Rallato.Persist.Core;

namespace Rallato.PORep.Documents
{
    /// <summary>
    /// Every filter here fixes the owner kind: the type-only filter takes it as a parameter, while
    /// the three name-range filters hard-code AttachToType = 1 in their SQL and compare LastName,
    /// the column brought in from Patient.
    /// </summary>
    [TableMapping("DocAttach")]
    [DefineFilter("OnlyPatientTypes", "AttachToType = ?", "@AttachToType")]
    [DefineFilter("NameRangeLower&Upper", "LastName >= ? and LastName <= ? and AttachToType = 1", "@LastNameBegin", "@LastNameEnd")]
    [DefineFilter("NameRangeLowerOnly", "LastName >= ? and AttachToType = 1", "@LastName")]
    [DefineFilter("NameRangeUpperOnly", "LastName <= ? and AttachToType = 1", "@LastName")]
    public class PatientAttachmentOJRecord : Persistent, IGetAttachmentSubRecord
    {
        #region Member Variables
        /// <summary>
        /// These names must match the DefineFilter attribute strings above character for character;
        /// the same names appear on the other two classes, each bound there to different SQL.
        /// </summary>
        internal const string FN_ONLY_PATIENT_TYPES = "OnlyPatientTypes";
        internal const string FN_LASTNAME_RANGE_LU = "NameRangeLower&Upper";
        internal const string FN_LASTNAME_RANGE_LO = "NameRangeLowerOnly";
        internal const string FN_LASTNAME_RANGE_UO = "NameRangeUpperOnly";

        /// <summary>
        /// _patientId is filled through the ForeignColumn join on Patient.PatId, while _attachToId
        /// holds the DocAttach column that the ForeignKey on AttachToId links to that same PatId.
        /// </summary>
        private int _patientId;
        private string _lastName;
        private int _autoIncKey;
        private int _documentId;
        private EAttachmentEntityType _attachedToType;
        private int _attachToId;
        private DateTime _modifiedDate;
        private int _signatureId;
        #endregion
        #region Constructors

        public PatientAttachmentOJRecord()
        {

        }

        public PatientAttachmentOJRecord(int id)
        {
            Load<PatientAttachmentOJRecord>(id);
        }
        #endregion
        #region Public Properties

        [ForeignColumn("Patient", "PatId", "PatId")]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                // Only a real change marks the record; like AutoIncKey, this setter also raises
                // KeyValueChanged, which the other column setters leave alone.
                if (_patientId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ForeignColumn("Patient", "LastName", "PatId")]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                // Unlike the other setters, this one marks the record dirty on every assignment,
                // even when the value is unchanged.
                Dirty = true;
                _lastName = value;
            }
        }

        /// <summary>
        /// AttachId is the table's auto-numbered key; its setter raises KeyValueChanged when the
        /// key changes.
        /// </summary>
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
                    _autoIncKey = value;
                }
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
                    _documentId = value;
                }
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
                    _attachedToType = value;
                }
            }

        }

        /// <summary>
        /// ForeignKey links AttachToEntityId to Patient.PatId, the same Patient column named as the
        /// join column by the two ForeignColumn attributes above.
        /// </summary>
        [ForeignKey("Patient", "PatId")]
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
                    _attachToId = value;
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
                    _signatureId = value;
                }
            }

        }

        /// <summary>
        /// Builds a DocAttachmentRecord holding only the DocAttach columns; ModifiedDate, the
        /// patient id and LastName are not carried over. Dirty and KeyValueChanged are assigned
        /// last on purpose: the earlier assignments run the new record's setters, which may set
        /// both flags, and these two lines then overwrite them with this record's own state. For a
        /// clean loaded record with AutoIncKey 42, copying 42 onto the new record's 0 raises both
        /// flags, and the final two assignments reset them to false.
        /// </summary>
        public DocAttachmentRecord GetAttachmentSubRecord()

        {
            return new DocAttachmentRecord()

            {
                AttachedToType = AttachedToType,
                AttachToId = AttachToId,
                AutoIncKey = AutoIncKey,
                DocumentId = DocumentId,

                SignatureId = SignatureId,
                Dirty = Dirty,
                KeyValueChanged = KeyValueChanged
            };
        }
        #endregion
        #region Static Methods

        public static EntityCollection<PatientAttachmentOJRecord> LoadAll()
        {
            // Uses the type-only filter with EAttachmentEntityType.Patient, so every DocAttach row
            // of that kind comes back whatever its name.
            return EntityCollection<PatientAttachmentOJRecord>.LoadByFilter(FN_ONLY_PATIENT_TYPES, EAttachmentEntityType.Patient);
        }

        /// <summary>
        /// rs and re are the lower and upper LastName bounds, both inclusive since the filters use
        /// &gt;= and &lt;=; a null or empty bound counts as absent.
        /// </summary>
        public static EntityCollection<PatientAttachmentOJRecord> LoadByRange(string rs, string re)
        {
            Manager m = new Manager();
            Connection con = m.CreateConnection();

            EntityCollection<PatientAttachmentOJRecord> pats = EntityCollection<PatientAttachmentOJRecord>.EmptyCollection();

            // Both bounds absent: no range filter applies, so the full patient list from LoadAll
            // is returned instead of the collection created above.
            if (String.IsNullOrEmpty(rs) && String.IsNullOrEmpty(re))
            {
                return LoadAll();
            }
            else if (String.IsNullOrEmpty(rs))
            {
                // Only an upper bound: for re = "M" this runs NameRangeUpperOnly and keeps rows
                // whose LastName is <= "M".
                pats.AddRange(con.GetEntities<PatientAttachmentOJRecord>(FN_LASTNAME_RANGE_UO, re));
            }
            else if (String.IsNullOrEmpty(re))
            {
                // Only a lower bound, passed as the single @LastName parameter of
                // NameRangeLowerOnly.
                pats.AddRange(con.GetEntities<PatientAttachmentOJRecord>(FN_LASTNAME_RANGE_LO, rs));
            }
            else
            {
                // Both bounds: arguments go in the order of the ? marks, rs then re. With rs = "A"
                // and re = "C", a LastName of "Baker" matches but "Cole" does not, because "Cole"
                // sorts after "C".
                pats.AddRange(con.GetEntities<PatientAttachmentOJRecord>(FN_LASTNAME_RANGE_LU, rs, re));
            }

            return pats;
        }
        #endregion
    }

    /// <summary>
    /// Same DocAttach mapping for employer owners: the range filters compare Employer.Name and
    /// hard-code AttachToType = 3, while the type-only filter takes the type as a parameter.
    /// </summary>
    [TableMapping("DocAttach")]
    [DefineFilter("OnlyEmployerTypes", "AttachToType = ?", "@AttachToType")]
    [DefineFilter("NameRangeLower&Upper", "Name >= ? and Name <= ? and AttachToType = 3", "@LastNameBegin", "@LastNameEnd")]
    [DefineFilter("NameRangeLowerOnly", "Name >= ? and AttachToType = 3", "@LastName")]
    [DefineFilter("NameRangeUpperOnly", "Name <= ? and AttachToType = 3", "@LastName")]
    public class EmployerAttachmentOJRecord : Persistent, IGetAttachmentSubRecord
    {
        #region Member Variables
        /// <summary>
        /// Must equal the DefineFilter names above; they repeat the patient class's range names
        /// with employer SQL behind them.
        /// </summary>
        internal const string FN_ONLY_EMPLOYER_TYPES = "OnlyEmployerTypes";
        internal const string FN_NAME_RANGE_LU = "NameRangeLower&Upper";
        internal const string FN_NAME_RANGE_LO = "NameRangeLowerOnly";
        internal const string FN_NAME_RANGE_UO = "NameRangeUpperOnly";
        private int _employerId;
        private string _name;
        private int _autoIncKey;
        private int _documentId;
        private EAttachmentEntityType _attachedToType;
        private int _attachToId;
        private DateTime _modifiedDate;
        private int _signatureId;
        #endregion
        #region Constructors

        public EmployerAttachmentOJRecord()
        {

        }

        public EmployerAttachmentOJRecord(int id)
        {
            Load<EmployerAttachmentOJRecord>(id);
        }
        #endregion
        #region Public Properties

        [ForeignColumn("Employer", "EmpId", "EmpId")]
        public int EmployerId
        {
            get { return _employerId; }
            set
            {
                if (_employerId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _employerId = value;
                }
            }
        }

        [ForeignColumn("Employer", "Name", "EmpId")]
        public string Name
        {
            get { return _name; }
            set
            {
                // Unlike the patient LastName setter, Name marks the record dirty only when the
                // value differs.
                if (_name != value)
                {
                    Dirty = true;
                    _name = value;
                }
            }
        }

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
                    _autoIncKey = value;
                }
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
                    _documentId = value;
                }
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
                    _attachedToType = value;
                }
            }

        }

        /// <summary>
        /// Links AttachToEntityId to Employer.EmpId, the join column named in the two ForeignColumn
        /// attributes above.
        /// </summary>
        [ForeignKey("Employer", "EmpId")]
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
                    _attachToId = value;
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
                    _signatureId = value;
                }
            }

        }

        /// <summary>
        /// Same copy as the patient version: DocAttach columns only, with Dirty and KeyValueChanged
        /// assigned after the setters have run so the copy keeps this record's flags.
        /// </summary>
        public DocAttachmentRecord GetAttachmentSubRecord()
        {
            return new DocAttachmentRecord()
            {
                AttachedToType = AttachedToType,
                AttachToId = AttachToId,
                AutoIncKey = AutoIncKey,
                DocumentId = DocumentId,
                SignatureId = SignatureId,
                Dirty = Dirty,
                KeyValueChanged = KeyValueChanged
            };
        }

        #endregion
        #region Static Methods

        /// <summary>
        /// Unlike the patient LoadAll, this opens its own Connection and wraps the GetEntities
        /// result with PopulatedCollection, passing EAttachmentEntityType.Employer to the type-only
        /// filter.
        /// </summary>
        public static EntityCollection<EmployerAttachmentOJRecord> LoadAll()
        {
            Manager m = new Manager();
            Connection con = m.CreateConnection();

            return EntityCollection<EmployerAttachmentOJRecord>.PopulatedCollection(con.GetEntities<EmployerAttachmentOJRecord>(FN_ONLY_EMPLOYER_TYPES, EAttachmentEntityType.Employer));
        }

        /// <summary>
        /// Picks a filter from which of rs and re are non-empty, as in the patient version; bounds
        /// are inclusive and matched against Employer.Name.
        /// </summary>
        public static EntityCollection<EmployerAttachmentOJRecord> LoadByRange(string rs, string re)
        {
            Manager m = new Manager();
            Connection con = m.CreateConnection();

            EntityCollection<EmployerAttachmentOJRecord> pats = EntityCollection<EmployerAttachmentOJRecord>.EmptyCollection();

            // Neither bound: return LoadAll's own collection rather than pats.
            if (String.IsNullOrEmpty(rs) && String.IsNullOrEmpty(re))
            {
                return LoadAll();
            }
            else if (String.IsNullOrEmpty(rs))
            {
                pats.AddRange(con.GetEntities<EmployerAttachmentOJRecord>(FN_NAME_RANGE_UO, re));
            }
            else if (String.IsNullOrEmpty(re))
            {
                pats.AddRange(con.GetEntities<EmployerAttachmentOJRecord>(FN_NAME_RANGE_LO, rs));
            }
            else
            {
                // Both bounds in ? order: rs binds @LastNameBegin and re binds @LastNameEnd.
                pats.AddRange(con.GetEntities<EmployerAttachmentOJRecord>(FN_NAME_RANGE_LU, rs, re));
            }

            return pats;
        }
        #endregion
    }

    /// <summary>
    /// Insurance carriers differ from the other two kinds: no AttachToType value is written into
    /// the SQL, so every filter takes the attachment type as its last parameter and callers choose
    /// which type to read.
    /// </summary>
    [TableMapping("DocAttach")]
    [DefineFilter("OnlyInsuranceTypes", "AttachToType = ?", "@AttachToType")]
    [DefineFilter("NameRangeLower&Upper", "InsCoName >= ? and InsCoName <= ? and AttachToType = ?", "@LastNameBegin", "@LastNameEnd", "@AttachToType")]
    [DefineFilter("NameRangeLowerOnly", "InsCoName >= ? and AttachToType = ?", "@LastName", "@AttachToType")]
    [DefineFilter("NameRangeUpperOnly", "InsCoName <= ? and AttachToType = ?", "@LastName", "@AttachToType")]
    public class InsuranceAttachmentOJRecord : Persistent, IGetAttachmentSubRecord
    {
        #region Member Variables
        /// <summary>
        /// Filter names matching the attributes above; each range filter here expects the type
        /// argument after its name bounds.
        /// </summary>
        internal const string FN_ONLY_INSURANCE_TYPES = "OnlyInsuranceTypes";
        internal const string FN_NAME_RANGE_LU = "NameRangeLower&Upper";
        internal const string FN_NAME_RANGE_LO = "NameRangeLowerOnly";
        internal const string FN_NAME_RANGE_UO = "NameRangeUpperOnly";
        private int _insuranceId;
        private string _name;
        private int _autoIncKey;
        private int _documentId;
        private EAttachmentEntityType _attachedToType;
        private int _attachToId;
        private DateTime _modifiedDate;
        private int _signatureId;
        #endregion
        #region Constructors

        public InsuranceAttachmentOJRecord()
        {

        }

        public InsuranceAttachmentOJRecord(int id)
        {
            Load<InsuranceAttachmentOJRecord>(id);
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Reads InsCarrier.InsId through the join; its setter, like AutoIncKey's, raises
        /// KeyValueChanged.
        /// </summary>
        [ForeignColumn("InsCarrier", "InsId", "InsId")]
        public int InsuranceId
        {
            get { return _insuranceId; }
            set
            {
                if (_insuranceId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _insuranceId = value;
                }
            }
        }

        [ForeignColumn("InsCarrier", "InsCoName", "InsId")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    Dirty = true;
                    _name = value;
                }
            }
        }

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
                    _autoIncKey = value;
                }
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
                    _documentId = value;
                }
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
                    _attachedToType = value;
                }
            }

        }

        /// <summary>
        /// Links AttachToEntityId to InsCarrier.InsId, the join column of the two ForeignColumn
        /// attributes above.
        /// </summary>
        [ForeignKey("InsCarrier", "InsId")]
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
                    _attachToId = value;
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
                    _signatureId = value;
                }
            }

        }

        /// <summary>
        /// Copies the DocAttach columns into a DocAttachmentRecord. The type copied is whatever was
        /// loaded, since this class does not fix it. Flags are assigned last so the setters'
        /// changes to them are overwritten.
        /// </summary>
        public DocAttachmentRecord GetAttachmentSubRecord()
        {
            return new DocAttachmentRecord()
            {
                AttachedToType = AttachedToType,
                AttachToId = AttachToId,
                AutoIncKey = AutoIncKey,
                DocumentId = DocumentId,
                SignatureId = SignatureId,
                Dirty = Dirty,
                KeyValueChanged = KeyValueChanged
            };
        }
        #endregion
        #region Static Methods

        /// <summary>
        /// attachtype fills the single ? of the type-only filter, so the caller decides which
        /// attachment kind is listed.
        /// </summary>
        public static EntityCollection<InsuranceAttachmentOJRecord> LoadAll(EAttachmentEntityType attachtype)
        {
            Manager m = new Manager();
            Connection con = m.CreateConnection();

            return EntityCollection<InsuranceAttachmentOJRecord>.PopulatedCollection(con.GetEntities<InsuranceAttachmentOJRecord>(FN_ONLY_INSURANCE_TYPES, attachtype));
        }

        /// <summary>
        /// Same bound rules as the other LoadByRange methods, plus attachtype, which is forwarded
        /// to every branch including the LoadAll fallback.
        /// </summary>
        public static EntityCollection<InsuranceAttachmentOJRecord> LoadByRange(string rs, string re, EAttachmentEntityType attachtype)
        {
            Manager m = new Manager();
            Connection con = m.CreateConnection();

            EntityCollection<InsuranceAttachmentOJRecord> pats = EntityCollection<InsuranceAttachmentOJRecord>.EmptyCollection();

            if (String.IsNullOrEmpty(rs) && String.IsNullOrEmpty(re))
            {
                return LoadAll(attachtype);
            }
            else if (String.IsNullOrEmpty(rs))
            {
                // Argument order follows the SQL: the upper bound for @LastName first, then
                // attachtype for @AttachToType.
                pats.AddRange(con.GetEntities<InsuranceAttachmentOJRecord>(FN_NAME_RANGE_UO, re, attachtype));
            }
            else if (String.IsNullOrEmpty(re))
            {
                pats.AddRange(con.GetEntities<InsuranceAttachmentOJRecord>(FN_NAME_RANGE_LO, rs, attachtype));
            }
            else
            {
                // Three parameters in SQL order: rs, re, then attachtype. For rs = "A", re = "F"
                // and a given type, only carriers named from "A" to "F" with that attachment type
                // are returned.
                pats.AddRange(con.GetEntities<InsuranceAttachmentOJRecord>(FN_NAME_RANGE_LU, rs, re, attachtype));
            }

            return pats;
        }
        #endregion
    }
}
