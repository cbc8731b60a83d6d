/*
 * Maps rows of the histpat table, keyed by Patid, together with the guarantor id and name columns.
 * The ByPatId filter, declared on the class through the BY_PATID constant, backs two loaders. One
 * returns all matching rows and the other returns the first row or null.
 */
namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;

    [TableMapping("histpat")]
    [IgnoreAutoTimestamp]
    [DefineFilter(HistPatRecord.BY_PATID, "PatId = ?", 
        new string[] { "@PatId" })]
    public class HistPatRecord : Persistent
    {
        #region Constants
        // The DefineFilter attribute uses this constant directly, so the declared filter name and
        // the name passed to LoadByFilter cannot drift apart.
        internal const string BY_PATID = "ByPatId";
        #endregion

        #region Fields
        private int _patid;
        private int _guarid;
        private string _lastname;
        private string _firstname;
        private string _mi;
        #endregion

        public HistPatRecord()
        {

        }

        #region DatabaseProperties
        // Patid is the KeyColumn, so changing it raises KeyValueChanged as well as Dirty.
        [ColumnMapping("Patid"), KeyColumn]
        public int Patid
        {
            get { return _patid;}
            set
            {
                if (_patid != value)
                {
                    KeyValueChanged = true; //Ran PK setter
                    Dirty = true;
                    _patid = value;
                }
            }
        }

        [ColumnMapping("Guarid")]
        public int Guarid
        {
            get { return _guarid;}
            set
            {
                if (_guarid != value)
                {
                    Dirty = true;
                    _guarid = value;
                }
            }
        }

        [ColumnMapping("Lastname")]
        public string Lastname
        {
            get { return _lastname;}
            set
            {
                if (_lastname != value)
                {
                    Dirty = true;
                    _lastname = value;
                }
            }
        }

        [ColumnMapping("Firstname")]
        public string Firstname
        {
            get { return _firstname;}
            set
            {
                if (_firstname != value)
                {
                    Dirty = true;
                    _firstname = value;
                }
            }
        }

        [ColumnMapping("Mi")]
        public string Mi
        {
            get { return _mi;}
            set
            {
                if (_mi != value)
                {
                    Dirty = true;
                    _mi = value;
                }
            }
        }
        #endregion

        #region Methods
        // Runs the ByPatId filter for the given patient id on the supplied connection.
        public static EntityCollection<HistPatRecord> LoadAllByPatId(
            int patientId, IConnection con)
        {
            return EntityCollection<HistPatRecord>.LoadByFilter(con,
                HistPatRecord.BY_PATID, patientId);
        }

        // Returns the first loaded row, or null when there is none. If several rows share the
        // PatId, the rest are ignored, and which row comes first depends on the order LoadByFilter
        // returns them in.
        public static HistPatRecord LoadByPatId(int patientId, IConnection con)
        {
            EntityCollection<HistPatRecord> records = LoadAllByPatId(patientId, con);

            if (records.Count > 0)
            {
                return records[0];
            }
            return null;
        }
        #endregion
    }
}
