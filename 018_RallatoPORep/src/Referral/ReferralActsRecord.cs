namespace Rallato.PORep.Referral
{
    using System;

    using Rallato.Common;
    using Rallato.Common.Referral;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Table mapping for the Referral acts table.
    /// </summary>
    [TableMapping("RefActs")]
    [DefineFilter("AllForPatient", "PatId = ?", "@PatId")]
    [DefineFilter("AllForPatientByType", "PatId = ? AND p.RefActsType = ?", "@PatId", "@RefActsType")]
    [DefineFilter("ByReferralPatAndDate", "p.RefId = ? AND PatId = ? AND RefActDate = ?", "@RefId", "@PatId", "@RefActDate")]
    [DefineFilter("RefActsId", "RefActsId =  ?", "@RefActsId")]
    public class ReferralActsRecord : Persistent
    {
        /// <summary>
        /// Filter names must match the DefineFilter attributes on this class exactly. LoadByFilter
        /// finds the filter by this string and binds its arguments in order to the ? placeholders.
        /// </summary>
        private const string SELBY_PAT = "AllForPatient";
        private const string SELBY_PAT_TYPE = "AllForPatientByType";
        private const string SELBY_PAT_DATE = "ByReferralPatAndDate";
        private const string SELBY_REFACTS_ID = "RefActsId";

        private int _referralActsId;
        private int _referralId;
        private int _patientId;
        private EProviderReferralType _type;
        private DateTime _date;
        private EReferralType _byType;

        private string _referralLastName;
        private string _referralFirstName;
        private string _referralMiddleName;
        private byte _referralSpecialtyId;
        private string _referralSpecialty;
        private string _title;

        /// <summary>
        /// empty constructor
        /// </summary>
        public ReferralActsRecord()
        {
        }

        /// <summary>
        /// parameterized constructor
        /// </summary>
        /// <param name="referralActsId">the referral activity ID</param>
        public ReferralActsRecord(int referralActsId)
        {
            // Fills this instance from the RefActs row whose RefActsId equals the given id.
            this.Load<ReferralActsRecord>(referralActsId);
        }

        /// <summary>
        /// Referral Activity ID
        /// </summary>
        [ColumnMapping("RefActsId"), AutoNumber]
        public int ReferralActsId
        {
            get { return this._referralActsId; }
            set
            {
                // Only a real change flags the key. Assigning the same id again leaves the record
                // clean.
                if (this._referralActsId != value)
                {
                    // KeyValueChanged is raised together with Dirty so the persistence layer can
                    // tell a key change from an ordinary column edit.
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    this._referralActsId = value;
                }
            }
        }

        /// <summary>
        /// the referral ID
        /// </summary>
        [ColumnMapping("RefId"), ForeignKey("Referral", "RefId")]
        public int ReferralId
        {
            get { return this._referralId; }
            // Unlike the key setter, this setter and the ones below mark the record dirty even
            // when the value is unchanged.
            set { base.Dirty = true; this._referralId = value; }
        }

        /// <summary>
        /// the Patient ID
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatientId
        {
            get { return this._patientId; }
            set { base.Dirty = true; this._patientId = value; }
        }

        /// <summary>
        /// the type of referral activity
        /// </summary>
        [ColumnMapping("RefActsType")]
        public EProviderReferralType Type
        {
            get { return this._type; }
            set { base.Dirty = true; this._type = value; }
        }

        /// <summary>
        /// the date of the activity
        /// </summary>
        [ColumnMapping("RefActDate")]
        public DateTime Date
        {
            get { return this._date; }
            set { base.Dirty = true; this._date = value; }
        }

        /// <summary>
        /// the by type
        /// </summary>
        [ColumnMapping("RefByType")]
        public EReferralType ByType
        {
            get { return this._byType; }
            set { base.Dirty = true; this._byType = value; }
        }

        /// <summary>
        /// the referrals last name
        /// </summary>
        [ForeignColumn("Referral", "LastName", "RefId")]
        public string ReferralLastName
        {
            // The value comes from the Referral table joined on RefId. It is not a column of
            // RefActs, so setting it changes only this object.
            get { return this._referralLastName; }
            set { base.Dirty = true; this._referralLastName = value; }
        }

        /// <summary>
        /// the referrals first name
        /// </summary>
        [ForeignColumn("Referral", "FirstName", "RefId")]
        public string ReferralFirstName
        {
            get { return this._referralFirstName; }
            set { base.Dirty = true; this._referralFirstName = value; }
        }

        /// <summary>
        /// the referrals middle name
        /// </summary>
        [ForeignColumn("Referral", "MI", "RefId")]
        public string ReferralMiddleName
        {
            get { return this._referralMiddleName; }
            set { base.Dirty = true; this._referralMiddleName = value; }
        }

        /// <summary>
        /// the referrals specialty
        /// </summary>
        public string ReferralSpecialty
        {
            get
            {
                // Lazy load. The first read fetches the description for ReferralSpecialtyId and
                // caches it. Later reads reuse the cache even if ReferralSpecialtyId changes,
                // unless the setter replaces it. A loaded null description is fetched again on
                // every read.
                if (this._referralSpecialty == null)
                {
                    ReferralSpecialtyRecord spec = new ReferralSpecialtyRecord((byte)this.ReferralSpecialtyId);
                    this._referralSpecialty = spec.Description;
                }
                return this._referralSpecialty;
            }
            set { base.Dirty = true; this._referralSpecialty = value; }
        }

        /// <summary>
        /// the referral specialty id
        /// </summary>
        [ForeignColumn("Referral", "SpecialtyId", "RefId")]
        public byte ReferralSpecialtyId
        {
            get { return this._referralSpecialtyId; }
            set { base.Dirty = true; this._referralSpecialtyId = value; }
        }

        /// <summary>
        /// The referral training title
        /// </summary>
        [ForeignColumn("Referral", "Title", "RefId")]
        public string Title
        {
            get { return this._title; }
            set { if (this._title != value) { base.Dirty = true; this._title = value; } }
        }

        /// <summary>
        /// The referral name in title, last, first, middle, (specialty) order
        /// </summary>
        public string ReferralName_TLFMS
        {
            get
            {
                string nameString = string.Empty;
                // The middle name is added only when it is not empty. For example, "Smith, Ann B
                // (Cardiology)" versus "Smith, Ann (Cardiology)".
                if (this.ReferralMiddleName.Length > 0)
                {
                    nameString = string.Format("{0}, {1} {2} ({3})", this.ReferralLastName, this.ReferralFirstName, this.ReferralMiddleName, this.ReferralSpecialty);
                }
                else
                {
                    nameString = string.Format("{0}, {1} ({2})", this.ReferralLastName, this.ReferralFirstName, this.ReferralSpecialty);
                }
                // The title is prefixed last so it leads the whole string, for example "Dr Smith,
                // Ann (Cardiology)".
                if (this.Title.Length > 0)
                    nameString = string.Format("{0} {1}", this.Title, nameString);

                return nameString;
            }
        }

        /// <summary>
        /// Loads all referral which belong to patient by type
        /// </summary>
        /// <param name="con">The connection to use to load the entities (this will use any connections in a transaction)</param>
        /// <param name="patientId">the patientId to filter on </param>
        /// <param name="etype">the referral type</param>
        /// <returns>the collection of entities</returns>
        public static EntityCollection<ReferralActsRecord> LoadAllReferralForPatientByType(IConnection con, int patientId, EProviderReferralType etype)
        {
            // Arguments are bound in the filter's placeholder order: patient first, then activity
            // type.
            return EntityCollection<ReferralActsRecord>.LoadByFilter(con, SELBY_PAT_TYPE, patientId, etype);
        }

        /// <summary>
        /// Loads all referral which belong to patient
        /// </summary>
        /// <param name="con">The connection to use to load the entities (this will use any connections in a transaction)</param>
        /// <param name="patientId">the patientId to filter on </param>
        /// <returns>the collection of entities</returns>
        public static EntityCollection<ReferralActsRecord> LoadAllReferralForPatient(IConnection con, int patientId)
        {
            return EntityCollection<ReferralActsRecord>.LoadByFilter(con, SELBY_PAT, patientId);
        }

        /// <summary>
        /// Loads all the referral acts which belong to the referralID and with the given patientId, by and acts date
        /// </summary>
        /// <param name="con">The connection to use to load the entities (this will use any connections in a transaction)</param>
        /// <param name="referralId">the referralId to filter on </param>
        /// <param name="patientId">the patientId to filter on </param>
        /// <param name="refActDate">the reffralActsDate to filter on </param>
        /// <returns>the collection of entities</returns>
        public static EntityCollection<ReferralActsRecord> LoadByReferralPatientAndDate(IConnection con, int referralId, int patientId, DateTime refActDate)
        {
            // The order referral, patient, date matches the placeholders. The date must equal
            // RefActDate exactly to match.
            return EntityCollection<ReferralActsRecord>.LoadByFilter(con, SELBY_PAT_DATE, referralId, patientId, refActDate);
        }

        /// <summary>
        /// Load by referral Activities ID
        /// </summary>
        /// <param name="RefActsId">the referral Activity ID</param>
        /// <returns>the collection of entities</returns>
        public static EntityCollection<ReferralActsRecord> LoadByRefActsId(int RefActsId)
        {
            // Passes no connection and leaves the choice of connection to the overload and
            // LoadByFilter.
            return LoadByRefActsId(null, RefActsId);
        }

        /// <summary>
        /// Load by referral Activities ID
        /// </summary>
        /// <param name="con">The connection to use to load the entities (this will use any connections in a transaction)</param>
        /// <param name="RefActsId">the referral Activity ID</param>
        /// <returns>the collection of entities</returns>
        public static EntityCollection<ReferralActsRecord> LoadByRefActsId(IConnection con, int RefActsId)
        {
            return EntityCollection<ReferralActsRecord>.LoadByFilter(con, SELBY_REFACTS_ID, RefActsId);
        }

        /// <summary>
        ///  Update the existing ReferralActivity record
        /// </summary>
        ///
        /// <returns>true on success.</returns>
        public bool UpdateReferralActsRec()
        {
            bool ret = false;
            // Re-reads the stored row by this record's id. A ReferralId of 0 on the loaded row is
            // taken to mean no row exists, so nothing is written and false is returned.
            ReferralActsRec referralActsRecord = new ReferralActsRec(_referralActsId);
            if (referralActsRecord.ReferralId != 0)
            {
                // Only these five columns are copied across. The joined name, specialty and title
                // fields are never written by this method.
                referralActsRecord.ReferralId = _referralId;
                referralActsRecord.PatId = _patientId;
                referralActsRecord.RefActDate = _date;
                referralActsRecord.ByType = _byType;
                referralActsRecord.Type = _type;

                ret = referralActsRecord.Update();
            }

            return ret;
        }

        /// <summary>
        ///  Insert a new ReferralActivity record
        /// </summary>
        ///
        /// <returns>true on success.</returns>
        public bool SaveReferralActsRec()
        {
            // The insert goes through a separate ReferralActsRec, not through this object's own
            // persistence.
            ReferralActsRec referralActsRecord = new ReferralActsRec();

            referralActsRecord.ReferralId = _referralId;
            referralActsRecord.PatId = _patientId;
            referralActsRecord.RefActDate = _date;
            referralActsRecord.ByType = _byType;
            referralActsRecord.Type = _type;
            bool ret = referralActsRecord.Insert();
            // Copies the id left on the inserted row back into this instance, so a later
            // UpdateReferralActsRec targets the new row.
            _referralActsId = referralActsRecord.RefActsId;

            return ret;
        }
    }
}
