/*
 * Reads post-dated cheque rows together with the patient's name, guarantor, address, aging
 * balances and last payment from the v_postdatedcheque view, and decides whether a cheque is due
 * to post. Two named filters declared on the class let LoadByPatId and LoadByGuarId fetch
 * collections by patient id or by guarantor patient id through the framework's filter loader, and
 * the id constructor loads one cheque by key. Setters raise Dirty only when the value changes.
 * Read-only properties derive display names and the PostNow test from the loaded fields, and
 * PostDatedChequeSorter orders loaded cheques by date or by number according to a string set
 * before sorting.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// Each DefineFilter ties a filter name to a WHERE fragment with one placeholder; LoadByPatId
    /// and LoadByGuarId pass the constant name and a single id to fill that placeholder.
    /// </summary>
    [TableMapping("v_postdatedcheque"), DefineFilter(SELBY_PATID, "PatId = ?", "@PatientId")]
    [DefineFilter( SELBY_GUARID, "GuarPatId = ?", "@GuarId")]
    [IgnoreAutoTimestamp]
    public class PostDatedChequeExRecord : Persistent
    {
        /// <summary>
        /// These names must match the DefineFilter attributes exactly; because they are private,
        /// only this class's loaders can refer to them.
        /// </summary>
        private const string SELBY_PATID = "SelByPatId";
        private const string SELBY_GUARID = "SelByGuarId";

        #region Declarations

        /// <summary>
        /// Cheque data proper; the groups that follow hold the guarantor, the address and identity
        /// fields, the aging buckets, and the billing and last-payment details that the view
        /// supplies alongside each cheque.
        /// </summary>
        private int _chequeId;
        private int _patId;
        private DateTime _createDate;
        private DateTime _chequeDate;
        private decimal _chequeAmt;
        private string _chequeNumber;
        private string _bankNumber;
        private string _provId;
        private int _paytypeId;
        private int _allocationMethod;
        private int _splitMethod;
        private string _firstName;
        private string _mi;
        private string _lastName;

        /// <summary>
        /// Guarantor name parts feed GuarantorName_LFM; _guarPatId backs the column that the
        /// SELBY_GUARID filter tests.
        /// </summary>
        private string _guarFirstName;
        private string _guarMI;
        private string _guarLastName;
        private int _guarPatId;

        private int _addrId;
        private string _ssn;
        private string _chartNum;
        private string _street1;
        private string _city;
        private string _state;
        private string _zipCode;
        private string _phone;

        /// <summary>
        /// Balance split into 0-30, 31-60, 61-90 and 91-plus day buckets as the view reports them;
        /// this class keeps them separate and derives no total from them.
        /// </summary>
        private decimal _aging0to30;
        private decimal _aging31to60;
        private decimal _aging61to90;
        private decimal _aging91plus;

        private byte _billingType;

        private DateTime _lastPayDate;
        private decimal _lastPayAmt;

        #endregion

        #region Constructors

        /// <summary>
        /// Empty record; every field keeps its type default (0, null or DateTime.MinValue) until it
        /// is set.
        /// </summary>
        public PostDatedChequeExRecord()
        {
        }

        /// <summary>
        /// Fills this instance from the view row keyed by chequeId through the inherited generic
        /// Load.
        /// </summary>
        public PostDatedChequeExRecord(int chequeId)
        {
            Load<PostDatedChequeExRecord>(chequeId);
        }

        #endregion


        #region Properties

        [ColumnMapping("Chequeid")]
        public int ChequeId
        {
            get { return _chequeId; }
            set
            {
                if (_chequeId != value)
                {
                    // Dirty is raised before the field is written; both happen inside the same
                    // guard, so the order changes nothing. Unlike an AutoNumber key, this id
                    // raises no KeyValueChanged.
                    Dirty = true;
                    _chequeId = value;
                }
            }
        }

        [ColumnMapping("Patid")]
        public int PatId
        {
            get { return _patId; }
            set
            {
                if (_patId != value)
                {
                    Dirty = true;
                    _patId = value;
                }
            }
        }



        [ColumnMapping("Createdate")]
        public DateTime CreateDate
        {
            get { return _createDate; }
            set
            {
                if (_createDate != value)
                {
                    Dirty = true;
                    _createDate = value;
                }
            }
        }

        [ColumnMapping("Chequedate")]
        public DateTime ChequeDate
        {
            get { return _chequeDate; }
            set
            {
                if (_chequeDate != value)
                {
                    Dirty = true;
                    _chequeDate = value;
                }
            }
        }

        [ColumnMapping("ChequeAmt")]
        public decimal ChequeAmount
        {
            get { return _chequeAmt; }
            set
            {
                if (_chequeAmt != value)
                {
                    Dirty = true;
                    _chequeAmt = value;
                }
            }
        }

        [ColumnMapping("Chequenumber")]
        public string ChequeNumber
        {
            get { return _chequeNumber; }
            set
            {
                if (_chequeNumber != value)
                {
                    Dirty = true;
                    _chequeNumber = value;
                }
            }
        }

        [ColumnMapping("Banknumber")]
        public string BankNumber
        {
            get { return _bankNumber; }
            set
            {
                if (_bankNumber != value)
                {
                    Dirty = true;
                    _bankNumber = value;
                }
            }
        }

        [ColumnMapping("Provid")]
        public string ProvId
        {
            get { return _provId; }
            set
            {
                if (_provId != value)
                {
                    Dirty = true;
                    _provId = value;
                }
            }
        }

        [ColumnMapping("Paytypeid")]
        public int PayTypeId
        {
            get { return _paytypeId; }
            set
            {
                if (_paytypeId != value)
                {
                    Dirty = true;
                    _paytypeId = value;
                }
            }
        }

        [ColumnMapping("Allocationmethod")]
        public int AllocationMethod
        {
            get { return _allocationMethod; }
            set
            {
                if (_allocationMethod != value)
                {
                    Dirty = true;
                    _allocationMethod = value;
                }
            }
        }

        [ColumnMapping("Splitmethod")]
        public int SplitMethod
        {
            get { return _splitMethod; }
            set
            {
                if (_splitMethod != value)
                {
                    Dirty = true;
                    _splitMethod = value;
                }
            }
        }

        [ColumnMapping("Firstname")]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    Dirty = true;
                    _firstName = value;
                }
            }
        }

        [ColumnMapping("Mi")]
        public string MI
        {
            get { return _mi; }
            set
            {
                if (_mi != value)
                {
                    Dirty = true;
                    _mi = value;
                }
            }
        }

        [ColumnMapping("Lastname")]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    Dirty = true;
                    _lastName = value;
                }
            }
        }

        [ColumnMapping("Guarfirstname")]
        public string GuarFirstName
        {
            get { return _guarFirstName; }
            set
            {
                if (_guarFirstName != value)
                {
                    Dirty = true;
                    _guarFirstName = value;
                }
            }
        }

        [ColumnMapping("Guarmi")]
        public string GuarMI
        {
            get { return _guarMI; }
            set
            {
                if (_guarMI != value)
                {
                    Dirty = true;
                    _guarMI = value;
                }
            }
        }

        [ColumnMapping("Guarlastname")]
        public string GuarLastName
        {
            get { return _guarLastName; }
            set
            {
                if (_guarLastName != value)
                {
                    Dirty = true;
                    _guarLastName = value;
                }
            }
        }

        /// <summary>
        /// Guarantor's patient id; LoadByGuarId matches its argument against this column, so the
        /// value passed there must be this id as it is stored on each cheque row.
        /// </summary>
        [ColumnMapping("Guarpatid")]
        public int GuarPatId
        {
            get { return _guarPatId; }
            set
            {
                if (_guarPatId != value)
                {
                    Dirty = true;
                    _guarPatId = value;
                }
            }
        }

        [ColumnMapping("Addrid")]
        public int AddrId
        {
            get { return _addrId; }
            set
            {
                if (_addrId != value)
                {
                    Dirty = true;
                    _addrId = value;
                }
            }
        }

        [ColumnMapping("Ssn")]
        public string SSN
        {
            get { return _ssn; }
            set
            {
                if (_ssn != value)
                {
                    Dirty = true;
                    _ssn = value;
                }
            }
        }

        [ColumnMapping("Chartnum")]
        public string ChartNum
        {
            get { return _chartNum; }
            set
            {
                if (_chartNum != value)
                {
                    Dirty = true;
                    _chartNum = value;
                }
            }
        }

        [ColumnMapping("Street1")]
        public string Street1
        {
            get { return _street1; }
            set
            {
                if (_street1 != value)
                {
                    Dirty = true;
                    _street1 = value;
                }
            }
        }

        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    Dirty = true;
                    _city = value;
                }
            }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    Dirty = true;
                    _state = value;
                }
            }
        }

        [ColumnMapping("Zipcode")]
        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                if (_zipCode != value)
                {
                    Dirty = true;
                    _zipCode = value;
                }
            }
        }

        [ColumnMapping("Phone")]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    Dirty = true;
                    _phone = value;
                }
            }
        }

        [ColumnMapping("Aging0to30")]
        public decimal Aging0to30
        {
            get { return _aging0to30; }
            set
            {
                if (_aging0to30 != value)
                {
                    Dirty = true;
                    _aging0to30 = value;
                }
            }
        }

        [ColumnMapping("Aging31to60")]
        public decimal Aging31to60
        {
            get { return _aging31to60; }
            set
            {
                if (_aging31to60 != value)
                {
                    Dirty = true;
                    _aging31to60 = value;
                }
            }
        }

        [ColumnMapping("Aging61to90")]
        public decimal Aging61to90
        {
            get { return _aging61to90; }
            set
            {
                if (_aging61to90 != value)
                {
                    Dirty = true;
                    _aging61to90 = value;
                }
            }
        }

        [ColumnMapping("Aging91plus")]
        public decimal Aging91plus
        {
            get { return _aging91plus; }
            set
            {
                if (_aging91plus != value)
                {
                    Dirty = true;
                    _aging91plus = value;
                }
            }
        }

        /// <summary>
        /// Held as a byte, so only values from 0 to 255 fit.
        /// </summary>
        [ColumnMapping("Billingtype")]
        public byte BillingType
        {
            get { return _billingType; }
            set
            {
                if (_billingType != value)
                {
                    Dirty = true;
                    _billingType = value;
                }
            }
        }

        [ColumnMapping("Lastpaydate")]
        public DateTime LastPayDate
        {
            get { return _lastPayDate; }
            set
            {
                if (_lastPayDate != value)
                {
                    Dirty = true;
                    _lastPayDate = value;
                }
            }
        }

        [ColumnMapping("Lastpayamt")]
        public decimal LastPayAmt
        {
            get { return _lastPayAmt; }
            set
            {
                if (_lastPayAmt != value)
                {
                    Dirty = true;
                    _lastPayAmt = value;
                }
            }
        }

        /// <summary>
        /// Declared beside its property rather than in the declarations block; it still maps to the
        /// Descript column like the other fields.
        /// </summary>
        private string _descript;
        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _descript; }
            set
            {
                if (_descript != value)
                {
                    Dirty = true;
                    _descript = value;
                }
            }
        }

        #endregion

        #region Other properties.
        /// <summary>
        /// Patient Name Last, First MI
        /// </summary>
        public string Name_LFM
        {
            get
            {
                // Builds "Last, First MI" by plain concatenation, where a null part becomes empty:
                // LastName "Ray", FirstName "Ann" and MI null give "Ray, Ann " with a trailing
                // space, and all-null parts give ", " followed by a space.
                return LastName + ", " + FirstName + " " + MI;
            }
        }

        /// <summary>
        /// Guarantor Name Last, First MI
        /// </summary>
        public string GuarantorName_LFM
        {
            get
            {
                // Same pattern for the guarantor, with the same trailing space when GuarMI is null
                // or empty.
                return GuarLastName + ", " + GuarFirstName + " " + GuarMI;
            }
        }

        /// <summary>
        /// We return true if the check was submitted for TODAY or if the date has
        /// already pasted. We will then process the check now.
        /// </summary>
        public bool PostNow
        {
            get
            {
                // DateTime.Today is midnight of the current local day. A ChequeDate of today at
                // 00:00, or any earlier date, returns true; a ChequeDate of today at 09:30 is
                // later than midnight and returns false until the next day. A record that was
                // never loaded has ChequeDate DateTime.MinValue and therefore always returns true.
                return ChequeDate <= DateTime.Today;
            }
        }



        #endregion
        #region Public methods
		public static EntityCollection<PostDatedChequeExRecord> LoadByPatId(int patId)
		{
			// Runs the SELBY_PATID filter, so patId fills the PatId = ? placeholder, and every
			// matching cheque comes back in the collection.
			return EntityCollection<PostDatedChequeExRecord>.LoadByFilter(SELBY_PATID, patId);
		}

		public static EntityCollection<PostDatedChequeExRecord> LoadByGuarId(int guarId)
		{
			// guarId fills the GuarPatId = ? placeholder, so the caller must pass the guarantor's
			// patient id.
			return EntityCollection<PostDatedChequeExRecord>.LoadByFilter(SELBY_GUARID, guarId);
		}
        #endregion
    }

    /// <summary>
    /// Compares two cheques on the field named in SortBy, for use with a comparer-based sort such
    /// as List.Sort.
    /// </summary>
    public class PostDatedChequeSorter : IComparer<PostDatedChequeExRecord>
    {
        // The sort field
        public string SortBy { get; set; }

        public int Compare(PostDatedChequeExRecord x, PostDatedChequeExRecord y)
        {

            // SortBy is matched by exact, case-sensitive equality, so "chequedate" or null does
            // not match and falls through to the exception below.
            if (SortBy == "ChequeDate")
            {
                // Earlier cheque dates sort first; DateTime.CompareTo returns a negative, zero or
                // positive result.
                return x.ChequeDate.CompareTo(y.ChequeDate);
            }
            if (SortBy == "ChequeNumber")
            {
                // Cheque numbers are compared as text under the current culture's rules, so "10"
                // sorts before "9"; a null number sorts before any non-null one, and two nulls
                // compare equal.
                return string.Compare(x.ChequeNumber, y.ChequeNumber);
            }

            // Any other SortBy value, including null or empty, throws on the first comparison, so
            // a sort cannot run until one of the two names is set.
            throw new NotImplementedException();
        }
    }
}
