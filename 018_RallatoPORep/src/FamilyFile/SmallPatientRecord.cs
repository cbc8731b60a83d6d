/*
 * Maps a reduced view of the Patient table onto a Persistent entity that can be loaded by key, or
 * through the named filters in the class attributes by last/first/middle name, by GUID or by
 * guarantor id. Each property setter compares with the stored value and sets Dirty only on a real
 * change, and the key setter also sets KeyValueChanged. Insert and Delete throw
 * NotImplementedException instead of writing. A static helper counts patients with Status 1 by
 * last-visit range, running SQL text on the given connection or on a new one from Manager.
 */
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using System;

namespace Rallato.PORep.FamilyFile
{

    /// <summary>
    /// Each DefineFilter names a WHERE clause whose ? placeholders are bound in the order of its
    /// parameter list; the static loaders below pass arguments in that same order, e.g.
    /// SelectByNameLFM takes last name, first name, then middle initial.
    /// </summary>
    [TableMapping("Patient")]
    [DefineFilter("SelectByNameLFM", "LastName = ? AND FirstName = ? AND MI = ?", new string[]{"@LastName", "@FirstName", "@MI"})]
    [DefineFilter("SelectByGUID", "PatGuid = ?", "@PatGuid")]
    [DefineFilter("SelectByGuarId", "GuarId = ?", "@GuarId")]
    public class SmallPatientRecord : Persistent
    {

        private int _patientId;
        private string _lastName;
        private string _firstName;
        private string _mi;
        private string _prefName;
        private string _primaryProviderId;
        private string _secondaryProviderId;

        private bool _isGuarantor;
        private EPatientStatus _status;
        private int _guarantorId;

        public SmallPatientRecord()
        {
            return;
        }

        // Loads the row whose key is patientId into this instance; this overload passes a null
        // connection, while the one below takes the caller's connection.
        public SmallPatientRecord(int patientId) : base() 
        { 
            this.Load<SmallPatientRecord>(patientId, null);
            return;
        }

        public SmallPatientRecord (int patientId, IConnection con) : base()
        {
            this.Load<SmallPatientRecord>(patientId, con);
            return;
        }

        // This is the only setter that raises KeyValueChanged as well as Dirty, and only when the
        // new id differs, so assigning the same id leaves the record clean.
        [AutoNumber]
        [ColumnMapping("PatId")]
        public int PatientId
        {
            get { return this._patientId; }
            set
            {
                if (this._patientId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._patientId = value;
                }
            }
        }

        // Like every setter below, this compares before writing; string != compares contents, so
        // assigning an equal string does not mark the record dirty.
        [ColumnMapping("LastName")]
        public string LastName
        {
            get
            {
                return this._lastName;
            }
            set
            {
                if (this._lastName != value)
                {
                    this.Dirty = true;
                    this._lastName = value;
                }
            }
        }

        [ColumnMapping("FirstName")]
        public string FirstName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                if (this._firstName != value)
                {
                    this.Dirty = true;
                    this._firstName = value;
                }
            }
        }
        [ColumnMapping("MI")]
        public string MiddleName
        {
            get
            {
                return this._mi;
            }
            set
            {
                if (this._mi != value)
                {
                    this.Dirty = true;
                    this._mi = value;
                }
            }
        }

        [ColumnMapping("PrefName")]
        public string PrefName
        {
            get
            {
                return this._prefName;
            }
            set
            {
                if (this._prefName != value)
                {
                    this.Dirty = true;
                    this._prefName = value;
                }
            }
        }
        [ColumnMapping("ProvId1")]
        public string PrimaryProviderId
        {
            get
            {
                return this._primaryProviderId;
            }
            set
            {
                if (this._primaryProviderId != value)
                {
                    this.Dirty = true;
                    this._primaryProviderId = value;
                }
            }
        }
        [ColumnMapping("ProvId2")]
        public string SecondaryProviderId
        {
            get
            {
                return this._secondaryProviderId;
            }
            set
            {
                if (this._secondaryProviderId != value)
                {
                    this.Dirty = true;
                    this._secondaryProviderId = value;
                }
            }
        }

        [ColumnMapping("IsGuar")]
        public bool IsGuarantor
        {
            get 
            {
                return this._isGuarantor;
            }
            set
            {
                if (this._isGuarantor != value)
                {
                    this.Dirty = true;
                    this._isGuarantor = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public EPatientStatus Status
        {
            get
            {
                return this._status;
            }
            set
            {
                if (this._status != value)
                {
                    this.Dirty = true;
                    this._status = value;
                }
            }
        }

        [ColumnMapping("GuarId")]
        public int GuarantorId
        {
            get
            {
                return this._guarantorId;
            }
            set
            {
                if (this._guarantorId != value)
                {
                    this.Dirty = true;
                    this._guarantorId = value;
                }
            }
        }
        // Both Insert and Delete throw NotImplementedException on any call, so this type cannot
        // create or remove patient rows.
        public override bool Insert(IConnection con = null)
        {
            throw new NotImplementedException("Save not implemented for this class, use patient record");
        }

        public override bool Delete(IConnection con) 
        { 
            throw new NotImplementedException("Patient deletion cannot occur here, do in family file or write a massive stored proc.");
        }

        // Builds "Last, First" and adds " Middle" only when MiddleName is non-null and non-empty;
        // e.g. Lee, Ann, B gives "Lee, Ann B", and a null LastName formats as empty, giving ",
        // Ann".
        public string Name_LFM
        {
            get
            {
                string name = string.Format("{0}, {1}", this.LastName, this.FirstName);
                if (this.MiddleName != null && this.MiddleName.Length > 0)
                {
                    name = name + " " + this.MiddleName;
                }
                return name;
            }
        }

        // Builds "First Middle. Last"; MiddleName?.Length is null for a null middle name, and the
        // comparison is then false, so Ann, B, Lee gives "Ann B. Lee" while Ann, null, Lee gives
        // "Ann Lee".
        public string Name_FML
        {
            get
            {
                string str = this.FirstName + " ";
                if (this.MiddleName?.Length > 0){
                    str = str + this.MiddleName + ". ";
                }
                str += this.LastName;
                return str;
            }
        }

        public static EntityCollection<SmallPatientRecord> SelectByNameLFM(string LastName, string FirstName, string MI)
        {
            return EntityCollection<SmallPatientRecord>.LoadByFilter("SelectByNameLFM", LastName, FirstName, MI);
        }

        // Returns null without querying when GUID is null or empty, null when nothing matches, and
        // the first item of the collection when several rows match.
        public static SmallPatientRecord LoadByGUID(string GUID)
        {
            SmallPatientRecord spr = null;
            if (!System.String.IsNullOrEmpty(GUID))
            {
                EntityCollection<SmallPatientRecord> matches = EntityCollection<SmallPatientRecord>.LoadByFilter("SelectByGUID", GUID);
                if (matches.Count > 0)
                {
                    spr = matches[0];
                }
            }
            return spr;
        }

        // Returns every patient whose GuarId equals guarId, as a collection from the
        // SelectByGuarId filter.
        public static EntityCollection<SmallPatientRecord> LoadByGuarId (int guarId)
        {
            return EntityCollection<SmallPatientRecord>.LoadByFilter("SelectByGuarId", guarId);
        }

        // Counts Patient rows with Status 1 whose LastVisitDate lies between the two dates
        // inclusive; both bounds are written into the SQL text as ODBC date literals by
        // GetSQLDateString rather than bound as parameters, and any time of day on them is
        // dropped.
        public static int GetNumPatientsLastVisit(Connection con, DateTime patDateFrom, DateTime patDateTo)
        {
            //query parameters 
            string query = "Select count(*) from admin.Patient WHERE Status = 1 AND LastVisitDate >= " + GetSQLDateString(patDateFrom) + " AND LastVisitdate <= " + GetSQLDateString(patDateTo);

            //set up connection 
            return ExecuteScalar(con, query, null);

        }

        // Runs a scalar query and unboxes the result as int; with a null con it builds a Manager
        // and creates a fresh connection for this one call, otherwise it uses the caller's
        // connection.
        private static int ExecuteScalar(Connection con, string scalarQuery, SPParamTuple[] parameters)
        {
            if( con == null)
            {
                Manager manager = new Manager();
                Connection localcon = manager.CreateConnection();
                return (int)localcon.ExecuteSQLScalarQuery(scalarQuery, parameters);
            }
            else
            {
                return (int)con.ExecuteSQLScalarQuery(scalarQuery, parameters);
            }
        }

        // Wraps the date in the ODBC escape form { d '...' } as year, then month and day without
        // leading zeros, so the third day of the ninth month gives 9 and 3 rather than 09 and 03.
        public static string GetSQLDateString(DateTime date)
        {
            string dateFormat = "yyyy-M-d";

            return "{ d '" + date.ToString(dateFormat) + "' }";
        }

    }
}
