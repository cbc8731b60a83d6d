/*
 * Maps PALink rows that link an alert id to a guarantor and a patient, keyed by the PALinkId
 * column, which the class exposes as Uid. LoadByAlertuId returns all links for one alert through
 * the filter of the same name.
 */
namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;

    [TableMapping("PALink")]
    [IgnoreAutoTimestamp]
    [DefineFilter("LoadByAlertuId", "Alertuid = ?", new string[] { "@AlertuId" })]
    public class PatAlertLink : Persistent
    {
        #region fields
        private int _uid;
        private int _alertuid;
        private int _guarid;
        private int _patid;
        #endregion

        public PatAlertLink()
        {
        }

        #region properties
        // Uid reads and writes the PALinkId column; a change raises KeyValueChanged along with
        // Dirty.
        [ColumnMapping("PALinkId"), KeyColumn]
        public int Uid
        {
            get { return _uid; }
            set
            {
                if (_uid != value)
                {
                    KeyValueChanged = true; //Ran PK setter
                    Dirty = true;
                    _uid = value;
                }
            }
        }

        // Alertuid is the column the LoadByAlertuId filter matches.
        [ColumnMapping("Alertuid")]
        public int Alertuid
        {
            get { return _alertuid; }
            set
            {
                if (_alertuid != value)
                {
                    Dirty = true;
                    _alertuid = value;
                }
            }
        }

        [ColumnMapping("Guarid")]
        public int Guarid
        {
            get { return _guarid; }
            set
            {
                if (_guarid != value)
                {
                    Dirty = true;
                    _guarid = value;
                }
            }
        }

        [ColumnMapping("Patid")]
        public int Patid
        {
            get { return _patid; }
            set
            {
                if (_patid != value)
                {
                    Dirty = true;
                    _patid = value;
                }
            }
        }
        #endregion

        #region Methods

        // Passes no connection, calling the LoadByFilter overload that takes only the filter name
        // and argument. The name string must match the DefineFilter attribute, which repeats it as
        // a literal.
        public static EntityCollection<PatAlertLink> LoadByAlertuId(int alertuId)
        {
            return EntityCollection<PatAlertLink>.LoadByFilter("LoadByAlertuId", alertuId);
        }

        #endregion
    }
}
