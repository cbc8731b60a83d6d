using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Practice
{
    /// <summary>
    /// This class represents a physical practice, so we can understand multiple practices, the system is installed on
    /// </summary>
    [TableMapping("Rsc")]
    [ConstantColumnParameter("RscType", (byte)0)]
    public class PracticeRecord : Persistent
    {
        /// <summary>
        /// The record is stored as a row of the shared Rsc table with RscType fixed at 0, so every
        /// query and save is limited to rows of that type.
        /// </summary>
        private string _key;
        private string _title;
        private string _street;
        private string _city;
        private string _country ;
        private string _ext ;
        private string _adminContact ;
        private string _hIPAOfficerId ;
        private byte  _fiscalMonth ;
        private short _statementInfo ;
        private string _state ;
        private string _zip ;
        private string _phone ;
        private string _street2 ;
        private string _depositSlip ;
        private string _serialNumber ;
        private EShowSSN _hideSSN;
        private string _externalId;


        /// <summary>
        /// Loads the single practice row at once, so a new instance is always populated from the
        /// database rather than blank.
        /// </summary>
        public PracticeRecord()
        {
            Load(null);
        }

        /// <summary>
        /// With a null connection this behaves like the parameterless constructor; a caller passes
        /// a connection to load inside its own session.
        /// </summary>
        public PracticeRecord(IConnection con = null)
        {
            Load(con);
        }

        /// <summary>
        /// The flag is per thread, so it is shared by every instance on the same thread, and it is
        /// reset even if the load throws.
        /// </summary>
        [System.ThreadStatic]
        private static bool _alreadyLoading;

        /// <summary>
        /// A nested construction that arrives while a load is already running returns without
        /// loading, which leaves that nested instance empty.
        /// </summary>
        private void Load(IConnection con)
        {
            // We need to check if we're in the middle of loading.  This can become an issue with
            // the Rallato.Persist.CachedItems.
            if (!_alreadyLoading)
            {
                _alreadyLoading = true;
                try
                {
                    // The practice row is always read with the fixed key "-PR-".
                    Load<PracticeRecord>("-PR-", con);
                }
                finally
                {
                    _alreadyLoading = false;
                }
            }
        }

        [ColumnMapping("RscId")]
        [KeyColumn]
        public string Key
        {
            get { return _key; }
            set
            {
                // Changing the key marks the row as both re-keyed and dirty; assigning the same
                // value leaves both flags untouched.
                if (_key != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _key = value;
                }

            }
        }

        /// <summary>
        /// Title of the place
        /// </summary>
        [ColumnMapping("PracticeName")]
        public string Title
        {
            get { return _title; }
            // Unlike the key, this setter and the plain setters below mark the record dirty even
            // when the value is unchanged.
            set { Dirty = true; _title = value; }
        }

        /// <summary>
        /// Address
        /// </summary>
        [ColumnMapping("Street1")]
        public string Street
        {
            get { return _street; }
            set { Dirty = true; _street = value; }
        }

        /// <summary>
        /// City
        /// </summary>
        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set { Dirty = true; _city = value; }
        }

        /// <summary>
        /// Country
        /// </summary>
        [ColumnMapping("Country")]
        public string Country
        {
            get { return _country; }
            set { Dirty = true; _country = value; }
        }

        

        /// <summary>
        /// Phone Extension
        /// </summary>
        [ColumnMapping("PhoneExt")]
        public string Ext
        {
            get { return _ext; }
            set { Dirty = true; _ext = value; }
        }

        /// <summary>
        /// Stored in the Medicaid column of the Rsc row even though the property is named
        /// AdminContact.
        /// </summary>
        [ColumnMapping("Medicaid")]
        public string AdminContact
        {
            get { return _adminContact; }
            set { Dirty = true; _adminContact = value; }
        }

        /// <summary>
        /// Stored in the DrugId column of the Rsc row.
        /// </summary>
        [ColumnMapping("DrugId")]
        public string HIPAOfficerId
        {
            get { return _hIPAOfficerId; }
            set { Dirty = true; _hIPAOfficerId = value; }
        }

        /// <summary>
        /// Stored in the rscclass column.
        /// </summary>
        [ColumnMapping("rscclass")]
        public byte FiscalMonth
        {
            get { return _fiscalMonth; }
            set { Dirty = true; _fiscalMonth = value; }
        }

        [ColumnMapping("StatementInfo")]
        public short StatementInfo
        {
            get { return _statementInfo; }
            set { Dirty = true; _statementInfo = value; }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set { Dirty = true; _state = value; }
        }

        /// <summary>
        /// Zip code
        /// </summary>
        [ColumnMapping("ZipCode")]
        [FormatAsZip]
        public string Zip
        {
            get { return _zip; }
            set { Dirty = true; _zip = value; }
        }

        /// <summary>
        /// 10 digits phone number containing all punctuation
        /// </summary>
        [ColumnMapping("Phone")]
        [FormatAsPhone]
        public string Phone
        {
            get { return _phone; }
            set { Dirty = true; _phone = value; }
        }

        [ColumnMapping("Street2")]
        public string Street2
        {
            get { return _street2; }
            set { Dirty = true; _street2 = value; }
        }

        [ColumnMapping("DepositSlip")]
        public string DepositSlip
        {
            get { return _depositSlip; }
            set { Dirty = true; _depositSlip = value; }
        }

        /// <summary>
        /// Visible only in Setup
        /// </summary>
        [ColumnMapping("ID1")]
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                // Only a real change sets Dirty, so assigning the same serial number causes no
                // save.
                if (_serialNumber != value)
                {
                    _serialNumber = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Controls whether to show the SSN of a patient
        /// </summary>
        [ColumnMapping("ShowSSNFlag")]
        public EShowSSN HideSSN
        {
            get { return _hideSSN; }
            set
            {
                if (_hideSSN != value)
                {
                    _hideSSN = value;
                    Dirty = true;
                }
            }
        }

		/// <summary>
		/// Used by individual 3PU Providers to look up Practices
		/// </summary>
		[ColumnMapping("ExternalId")]
        public string ExternalId
        {
            get { return _externalId; }
            // Only a real change sets Dirty; null is stored as given.
            set { if (this._externalId != value) { this._externalId = value; this.Dirty = true; } }
        }

    }
}
