/*
 * Persists a prescription row of the RxRec table, used both for reusable templates (IsTemplate
 * true) and for prescriptions written for a patient. Property setters mark the record Dirty only
 * when a value changes, and changing RxId or RxGUID also flags a key change. Insert validates,
 * then calls one of two stored procedures depending on IsTemplate and copies the generated id,
 * GUID and creation date back onto the record, while Delete routes patient prescriptions to a
 * stored procedure with an audit provider and templates to a plain entity delete. Static loaders
 * query by the template flag or by patient id.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;


namespace Rallato.PORep.Rx
{
    /// <summary>
    /// The two filters defined here back the static loaders: RX_BY_PAT binds a patient id,
    /// RX_TEMPLATES_FLAG binds true or false for IsTemplate.
    /// </summary>
    [TableMapping("RxRec")]
    [DefineFilter(RX_BY_PAT, "PatId = ? ", "@PatId")]
    [DefineFilter(RX_TEMPLATES_FLAG, "IsTemplate = ? ", "@IsTemplate")]
    public class RxRecord : Persistent, IPrescriptionData
    {
        #region strings
        internal const string RX_BY_PAT = "RXBYPAT";
        internal const string RX_TEMPLATES_FLAG = "RXTEMPLATE_FLGS";
        #endregion

        #region vars
        /// <summary>
        /// Zero means the record has no database id yet; ValidateForDelete refuses a zero id and
        /// the insert paths treat a zero id as failure.
        /// </summary>
        private Int32 _rxId = 0;
        private Boolean _isTemplate = false;
        private Boolean _isStandard = false;
        /// <summary>
        /// Both dates start at DateTime.MinValue until loaded or set; CreatedDate is filled from
        /// the insert procedure's result.
        /// </summary>
        private DateTime _createdDate = DateTime.MinValue;
        private DateTime _rxDate = DateTime.MinValue;
        private String _drugName;
        private String _description;
        private String _dispense;
        private Boolean _dispenseAsWritten = false;
        private Int32 _refills = 0;
        private Int32 _patientId = 0;
        private String _providerId;
        private String _rxGUID;
        private String _sig;
        private String _note;
        #endregion
        #region internal vars, unbound
        private String _auditProv;
        #endregion

        #region Constructors
        #region default
        public RxRecord() : base() { }
        #endregion

        #region lookup with key(s)
        public RxRecord(Int32 rxId)
        {
            Load<RxRecord>(rxId);
            // Set after loading, so a loaded record passes an empty rather than null audit
            // provider if Delete(IConnection) is called directly.
            _auditProv = String.Empty;
        }
        #endregion
        #endregion

        #region public props

        // KEYS

        [ColumnMapping("Rxid")]
        [AutoNumber()]
        public Int32 RxId
        {
            get { return _rxId; }
            set
            {
                // Changing the id also raises KeyValueChanged; assigning the same value leaves
                // both flags untouched.
                if (_rxId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _rxId = value;
                }
            }
        }


        [ColumnMapping("Istemplate")]
        public Boolean IsTemplate
        {
            get { return _isTemplate; }
            set
            {
                // As in every other setter here, Dirty is set only on an actual change, so
                // reassigning an identical value doesn't mark the record for saving.
                if (_isTemplate != value)
                {
                    Dirty = true;
                    _isTemplate = value;
                }
            }
        }


        [ColumnMapping("Isstandard")]
        public Boolean IsStandard
        {
            get { return _isStandard; }
            set
            {
                if (_isStandard != value)
                {
                    Dirty = true;
                    _isStandard = value;
                }
            }
        }


        [ColumnMapping("Createdate")]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                if (_createdDate != value)
                {
                    Dirty = true;
                    _createdDate = value;
                }
            }
        }


        [ColumnMapping("Rxdate")]
        public DateTime RxDate
        {
            get { return _rxDate; }
            set
            {
                if (_rxDate != value)
                {
                    Dirty = true;
                    _rxDate = value;
                }
            }
        }


        [ColumnMapping("Drugname")]
        public String DrugName
        {
            get { return _drugName; }
            set
            {
                if (_drugName != value)
                {
                    Dirty = true;
                    _drugName = value;
                }
            }
        }


        [ColumnMapping("Descript")]
        public String Description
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


        [ColumnMapping("Dispense")]
        public String Dispense
        {
            get { return _dispense; }
            set
            {
                if (_dispense != value)
                {
                    Dirty = true;
                    _dispense = value;
                }
            }
        }


        [ColumnMapping("Dispenseaswritten")]
        public Boolean DispenseAsWritten
        {
            get { return _dispenseAsWritten; }
            set
            {
                if (_dispenseAsWritten != value)
                {
                    Dirty = true;
                    _dispenseAsWritten = value;
                }
            }
        }


        [ColumnMapping("Refills")]
        public Int32 Refills
        {
            get { return _refills; }
            set
            {
                if (_refills != value)
                {
                    Dirty = true;
                    _refills = value;
                }
            }
        }


        [ColumnMapping("Patid")]
        public Int32 PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    Dirty = true;
                    _patientId = value;
                }
            }
        }


        [ColumnMapping("Provid")]
        public String ProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId != value)
                {
                    Dirty = true;
                    _providerId = value;
                }
            }
        }


        [ColumnMapping("Rxguid")]
        public String RxGUID
        {
            get { return _rxGUID; }
            set
            {
                // The GUID is treated as a key like RxId: a change flags KeyValueChanged as well
                // as Dirty.
                if (_rxGUID != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _rxGUID = value;
                }
            }
        }


        [ColumnMapping("Sigtext")]
        public String Sig
        {
            get { return _sig; }
            set
            {
                if (_sig != value)
                {
                    Dirty = true;
                    _sig = value;
                }
            }
        }


        [ColumnMapping("Notetext")]
        public String Note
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
        #endregion public props

        #region Data Rules
        public override bool ValidateForDelete(IConnection con)
        {
            // Both identifiers are required, so Delete skips a record missing either a GUID or a
            // nonzero id; the connection argument is not consulted.
            return !(String.IsNullOrEmpty(RxGUID) || this.RxId == 0);
        }

        public override bool Delete(IConnection con)
        {
            // Starts true and is cleared only in the catch block, so the result tells whether an
            // exception occurred, not whether a row was removed.
            Boolean useSuccessful = true;
            try
            {
                // Uses the caller's connection when given; otherwise creates one that is closed
                // below.
                IConnection useConnection = con ?? (new Manager()).CreateConnection();
                // data validation
                if (ValidateForDelete(useConnection))
                {
                    // Patient prescriptions are removed through the stored procedure with the GUID
                    // and audit provider; templates go through the generic entity delete.
                    if (!this.IsTemplate)
                    {
                        SPParamTuple guid = new SPParamTuple("@RxGUID", RxGUID);
                        SPParamTuple prov = new SPParamTuple("@PROVID", _auditProv);

                        useConnection.ExecuteStoredProc("admin.p_sp_deletepatientprescription(?,?)", new SPParamTuple[] { guid, prov });
                    }
                    else
                    {
                        useConnection.DeleteEntity(this);
                    }
                }
                // close connection
                if (con == null)
                {
                    useConnection.Close();
                }
            }
            catch (Exception)
            {
                useSuccessful = false;
            }
            return useSuccessful;
        }

        /// <summary>
        /// Passes no connection, so the delete creates and closes its own.
        /// </summary>
        public Boolean Delete(String auditProv)
        {
            return this.Delete(auditProv, null);
        }

        /// <summary>
        /// The audit provider must be stored before delegating, because the IConnection overload
        /// reads it from _auditProv; a null Connection reaches that overload as null, which makes
        /// it create its own.
        /// </summary>
        public Boolean Delete(String auditProv, Connection con)
        {
            _auditProv = auditProv;
            return this.Delete((IConnection)con);
        }

        public override Boolean Insert()
        {
            // A plain insert has no template GUID; an empty string is passed to the patient
            // procedure's @template_guid.
            return this.Insert(String.Empty, null);
        }

        /// <summary>
        /// The template GUID is used only on the patient prescription path; the template path
        /// ignores it.
        /// </summary>
        public Boolean Insert(String templateGUID)
        {
            return this.Insert(templateGUID, null);
        }

        public Boolean Insert(String templateGUID, Connection con)
        {
            Boolean saveSuccessful = false;
            // Connection ownership works as in Delete: a connection created here is closed before
            // returning, a caller's is left open.
            Connection useCon = con ?? (new Manager()).CreateConnection();
            // Failed validation skips both procedures and returns false, after the messages
            // ValidateForInsert printed.
            if (ValidateForInsert(useCon))
            {
                if (this.IsTemplate)
                {
                    // prescription template
                    saveSuccessful = InsertPrescriptionTemplate(useCon);
                }
                else
                {   // patient prescription
                    saveSuccessful = InsertPatientPrescription(templateGUID, useCon);
                }
            }
            if (con == null)
            {
                useCon.Close();
            }
            return saveSuccessful;
        }

        private Boolean InsertPrescriptionTemplate(Connection useConnection)
        {
            Boolean useSuccessful = false;
            // unbound parameter
            this.RxGUID = Guid.NewGuid().ToString();

            // The locally generated GUID is not among these parameters; it is overwritten by the
            // GUID the procedure returns, and the flags its assignment set are cleared afterwards.
            SPParamTuple drug = new SPParamTuple("@drug_name", DrugName);
            SPParamTuple desc = new SPParamTuple("@description", Description);
            SPParamTuple disp = new SPParamTuple("@dispense", Dispense);
            SPParamTuple withn = new SPParamTuple("@as_written", DispenseAsWritten);
            SPParamTuple refl = new SPParamTuple("@refills", Refills);
            SPParamTuple sigc = new SPParamTuple("@rx_sig", Sig);
            SPParamTuple note = new SPParamTuple("@rx_note", Note);

            try
            {
                // The connection is opened and a transaction begun here, whether it came from the
                // caller or was created in Insert.
                useConnection.Open();
                useConnection.BeginTransaction();
                // The array puts refills ahead of as_written, unlike the declaration order above;
                // seven values fill the seven placeholders, and only the first returned row is
                // used.
                var results = useConnection.ExecuteSQLQuerySelect<RxInsertTemplateResults>(
                                "call admin.p_sp_addpracticeprescription(?,?,?,?,?,?,?)",
                                new SPParamTuple[] { drug, desc, disp, refl, withn, sigc, note })[0];
                // The transaction is committed before the returned values are copied onto the
                // record.
                useConnection.Commit();
                this.RxGUID = results.Guid;
                this.RxId = results.Key;
                this.IsStandard = true; // templates are NEVER EPrescriptions.
                this.CreatedDate = results.CreateDate;
                // Setting the id and GUID above raised both flags; clearing them marks the record
                // as matching the stored row.
                this.KeyValueChanged = false;
                this.Dirty = false;
                // Success requires a nonzero id back from the procedure, even when no exception
                // occurred.
                if (this.RxId != 0)
                {
                    useSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to add patient prescription : " + ex.Message);
                useSuccessful = false;
            }

            return useSuccessful;
        }

        private Boolean InsertPatientPrescription(String templateGUID, Connection useConnection)
        {
            Boolean useSuccessful = false;
            try
            {
                // The patient's GUID is looked up through PatientId first, inside the try, so a
                // failing lookup is reported like a failed insert.
                SPParamTuple ptid = new SPParamTuple("@patient_guid", RetrievePatientGuid(useConnection));
                SPParamTuple date = new SPParamTuple("@rx_date", RxDate);
                SPParamTuple temp = new SPParamTuple("@template_guid", templateGUID);
                SPParamTuple drug = new SPParamTuple("@drug_name", DrugName);
                SPParamTuple desc = new SPParamTuple("@description", Description);
                SPParamTuple disp = new SPParamTuple("@dispense", Dispense);
                SPParamTuple withn = new SPParamTuple("@as_written", DispenseAsWritten);
                SPParamTuple refl = new SPParamTuple("@refills", Refills);
                SPParamTuple prov = new SPParamTuple("@provider_id", ProviderId);
                SPParamTuple sigc = new SPParamTuple("@rx_sig", Sig);
                SPParamTuple note = new SPParamTuple("@rx_note", Note);

                useConnection.Open();
                useConnection.BeginTransaction();
                // Eleven values fill the eleven placeholders, in the same order as the
                // declarations above.
                var results = useConnection.ExecuteSQLQuerySelect<RxInsertResults>( "call admin.p_sp_addpatientprescription(?,?,?,?,?,?,?,?,?,?,?)",
                    new SPParamTuple[] { ptid, date, temp, drug, desc, disp, withn, refl, prov, sigc, note } )[0];
                useConnection.Commit();
                this.RxGUID = results.Guid;
                this.RxId = results.Key;
                // Unlike the template path, the standard flag here comes from the procedure's
                // result.
                this.IsStandard = results.IsStandard;
                this.CreatedDate = results.CreateDate;
                this.KeyValueChanged = false;
                this.Dirty = false;
                if (this.RxId != 0)
                {
                    useSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine( "Unable to add patient prescription : " + ex.Message );
                useSuccessful = false;
            }

            return useSuccessful;
        }

        /// <summary>
        /// Loads the patient by PatientId on the given connection and returns its GuidId; the value
        /// returned by Load is discarded.
        /// </summary>
        private String RetrievePatientGuid(IConnection con )
        {
            FamilyFile.PatientRecord _pat = new FamilyFile.PatientRecord();
            _ = _pat.Load<FamilyFile.PatientRecord>(PatientId, con);
            return _pat.GuidId;
        }

        public override bool ValidateForInsert()
        {
            // Passes a null connection; the checks below don't use one.
            return this.ValidateForInsert((IConnection)null);
        }

        public override bool ValidateForInsert(IConnection con)
        {
            Boolean isValid = true;
            // Drug name and description are required for every record; whitespace-only text counts
            // as missing.
            if (String.IsNullOrWhiteSpace(Description) || String.IsNullOrWhiteSpace(DrugName))
            {
                Console.WriteLine( "drug name and description fields must be populated." );
                isValid = false;
            }

            // Patient prescriptions also need a provider id and a nonzero patient id, while
            // templates skip this check; both checks always run, so both messages can print.
            if (!this.IsTemplate)
            {
                if (String.IsNullOrWhiteSpace(ProviderId) || this.PatientId == 0)
                {
                    Console.WriteLine("a patient prescription must have a valid patientid and a provider id.");
                    isValid = false;
                }
            }

            return isValid;
        }

        public override bool ValidateForUpdate()
        {
            return this.ValidateForUpdate((IConnection)null);
        }

        public override bool ValidateForUpdate(IConnection con)
        {
            Boolean isValid = true;
            // An update needs the GUID the insert assigned; with one present, the insert rules
            // decide the result.
            if (String.IsNullOrWhiteSpace(this.RxGUID))
            {
                Console.WriteLine("The template must already have a GUID to be updated.");
                isValid = false;
            }
            else
            {
                isValid = this.ValidateForInsert(con);
            }
            return isValid;
        }

        public static EntityCollection<RxRecord> LoadAllTemplates()
        {
            return LoadAllTemplates((IConnection)null);
        }

        public static EntityCollection<RxRecord> LoadAllTemplates(IConnection con)
        {
            // Binds true to IsTemplate, returning only templates; LoadAllPrescriptions binds false
            // for everything else.
            return (EntityCollection<RxRecord>)(EntityCollection<RxRecord>.LoadByFilter(con, RX_TEMPLATES_FLAG, new object[] { true }));
        }

        public static EntityCollection<RxRecord> LoadAllPrescriptions()
        {
            return LoadAllPrescriptions((IConnection)null);
        }
        public static EntityCollection<RxRecord> LoadAllPrescriptions(IConnection con)
        {
            return (EntityCollection<RxRecord>)(EntityCollection<RxRecord>.LoadByFilter(con, RX_TEMPLATES_FLAG, new object[] { false }));
        }

        public static EntityCollection<RxRecord> LoadPatientPrescriptions(Int32 patientId)
        {
            return LoadPatientPrescriptions(patientId, (IConnection)null);
        }

        public static EntityCollection<RxRecord> LoadPatientPrescriptions(Int32 patientId, IConnection con)
        {
            // The RX_BY_PAT filter matches PatId only and does not filter on IsTemplate.
            return (EntityCollection<RxRecord>)(EntityCollection<RxRecord>.LoadByFilter(con, RX_BY_PAT, new Object[] { patientId }));
        }
        #endregion

        #region rx types
        /// <summary>
        /// Maps the single row the patient insert procedure returns into the id, GUID, standard
        /// flag and creation date copied onto the record.
        /// </summary>
        public class RxInsertResults : Persistent
        {
            [ColumnMapping("prescritionGuid")]
            public String Guid { get; set; }

            [ColumnMapping("prescritionId")]
            public Int32 Key { get; set; }

            [ColumnMapping("isStandard")]
            public Boolean IsStandard { get; set; }

            [ColumnMapping("createDate")]
            public DateTime CreateDate { get; set; }
        }

        /// <summary>
        /// Same as RxInsertResults without isStandard, since the template insert sets IsStandard to
        /// true itself.
        /// </summary>
        public class RxInsertTemplateResults : Persistent
        {
            [ColumnMapping("prescritionGuid")]
            public String Guid { get; set; }

            [ColumnMapping("prescritionId")]
            public Int32 Key { get; set; }

            [ColumnMapping("createDate")]
            public DateTime CreateDate { get; set; }
        }
        #endregion

        #region IPrescription implementation
        /// <summary>
        /// Always false, so no record of this type reports an electronic prescription.
        /// </summary>
        public bool EPrescribeScript => false;

        /// <summary>
        /// Derived from IsStandard, so a template inserted here always reports false.
        /// </summary>
        public bool NotStandardRx => !IsStandard;

        #endregion
    }
}
