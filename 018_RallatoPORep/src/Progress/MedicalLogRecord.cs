namespace Rallato.PORep.Progress
{
    using System;

    using Rallato.Common.Progress;
    using Rallato.Persist;

    /// <summary>
    /// The basic storage record for a progress entry
    /// </summary>
    [TableMapping("MedLog")]
    [DefineFilter("LoadByProcId", "ProcId = ?", "@procId")]
    public class MedicalLogRecord : Persistent
    {
        /// <summary>
        /// Method to allow simple comparison for Loading Procedure log By ID
        /// </summary>
        private const string SELBY_PROCID = "LoadByProcId";

        /// <summary>
        /// The procedure id for the specific record
        /// </summary>
        private int _procedureId;

        /// <summary>
        /// The Id of the claim the procedure exists within
        /// </summary>
        private int _claimId;

        /// <summary>
        /// The Id of the patient counted
        /// </summary>
        private int _patientId;

        /// <summary>
        /// The end date of the procedure
        /// </summary>
        private DateTime _endDate;

        /// <summary>
        /// AMA Code is really the CPT Code
        /// </summary>
        private string _amaCptCode;

        /// <summary>
        /// ICD Code 1
        /// </summary>
        private string _icd9CmCode1;

        /// <summary>
        /// ICD Code 2
        /// </summary>
        private string _icd9CmCode2;

        /// <summary>
        /// ICD Code 3
        /// </summary>
        private string _icd9CmCode3;

        /// <summary>
        /// ICD Code 4
        /// </summary>
        private string _icd9CmCode4;

        /// <summary>
        /// Miscellaneous Medical Descriptor #1
        /// </summary>
        private string _modifiers1;

        /// <summary>
        /// Miscellaneous Medical Descriptor #2
        /// </summary>
        private string _modifiers2;

        /// <summary>
        /// Miscellaneous Medical Descriptor #3
        /// </summary>
        private string _modifiers3;

        /// <summary>
        /// Service Type of the procedure
        /// </summary>
        private string _serviceType;

        /// <summary>
        /// Location service was rendered
        /// </summary>
        private string _servicePlace;

        /// <summary>
        /// Units - a value greater than or equal to 0.
        /// </summary>
        private byte _numOfUnits;

        /// <summary>
        /// The Authorization status of the procedure
        /// </summary>
        private EPreAuthStatus _authStatus;

        /// <summary>
        /// The PreAuthorization ID
        /// </summary>
        private int _preauthId;

        /// <summary>
        /// Same as AuthStatus but for a second insurance
        /// </summary>
        private EPreAuthStatus _authStatus2;

        /// <summary>
        /// Amount of insurance one paid in dollars
        /// </summary>
        private decimal _amtPrimInsPaid;

        /// <summary>
        /// Amount of insurance two paid in dollars
        /// </summary>
        private decimal _amtSecInsPaid;

        /// <summary>
        /// The amount of insurance preauthorized for insurance 1, in dollars
        /// </summary>
        private decimal _amtPreauth;

        /// <summary>
        /// The number of of dollars preauthorized, for Insurance Two
        /// </summary>
        private short _amtSecInsPreauthBills;

        /// <summary>
        /// the number of cents preauthorized, for insurance 2, as an unsigned integer
        /// </summary>
        private byte _amtSecInsPreauthCents;

        /// <summary>
        /// The total of _amtSecInsPreauthBills and _amtSecInsPreauthCents
        /// </summary>
        private decimal _amtSecInsPreAuth;

        /// <summary>
        /// The number of minutes for an Anesthesia procedure
        /// </summary>
        private short _anestMinutes;

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public MedicalLogRecord()
        {
        }

        /// <summary>
        /// Parameterized Constructor will attempt to Load the Medical Log record
        /// </summary>
        public MedicalLogRecord(int procedureId)
        {
            // Fills this instance from the MedLog row whose ProcId equals the given id.
            this.Load<MedicalLogRecord>(procedureId);
        }

        /// <summary>
        /// The procedure unique ID
        /// </summary>
        [ColumnMapping("ProcId"), KeyColumn]
        public int ProcedureId
        {
            get
            {
                return this._procedureId;
            }

            set
            {
                // ProcId is a key column without AutoNumber, and this setter does not raise
                // KeyValueChanged. No value is generated here, so the id comes from whoever sets
                // it.
                if (this._procedureId != value)
                {
                    this.Dirty = true;
                    this._procedureId = value;
                }
            }
        }

        /// <summary>
        /// Claim ID for the procedure
        /// </summary>
        [ColumnMapping("ClaimId")]
        public int ClaimId
        {
            get
            {
                return this._claimId;
            }
            set
            {
                if (this._claimId != value)
                {
                    this.Dirty = true;
                    this._claimId = value;
                }
            }
        }

        /// <summary>
        /// Patient ID for the procedure
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatientId
        {
            get
            {
                return this._patientId;
            }
            set
            {
                if (this._patientId != value)
                {
                    this.Dirty = true;
                    this._patientId = value;
                }
            }
        }

        /// <summary>
        /// For Anesthesia end on date
        /// For nearly everything else this is the Only date processed
        /// </summary>
        [ColumnMapping("EndDate")]
        public DateTime EndDate
        {
            // Holds the end date for anesthesia and the only date for nearly everything else.
            get
            {
                return this._endDate;
            }
            set
            {
                if (this._endDate != value)
                {
                    this.Dirty = true;
                    this._endDate = value;
                }
            }
        }

        /// <summary>
        /// CPT Code for the procedure
        /// </summary>
        [ColumnMapping("AmaCptCode")]
        public string AMACode
        {
            get
            {
                // The CPT code is kept as a string, so leading zeros and letters survive as
                // entered.
                return this._amaCptCode;
            }
            set
            {
                if (this._amaCptCode != value)
                {
                    this.Dirty = true;
                    this._amaCptCode = value;
                }
            }
        }

        /// <summary>
        /// The primary ICD code
        /// </summary>
        [ColumnMapping("Icd9CmCode1")]
        public string Icd9CmCode1
        {
            get
            {
                // The ICD and modifier strings are stored as given. Null and empty are not
                // normalized to each other.
                return this._icd9CmCode1;
            }
            set
            {
                if (this._icd9CmCode1 != value)
                {
                    this.Dirty = true;
                    this._icd9CmCode1 = value;
                }
            }
        }

        /// <summary>
        /// First secondary ICD code
        /// </summary>
        [ColumnMapping("Icd9CmCode2")]
        public string Icd9CmCode2
        {
            get
            {
                return this._icd9CmCode2;
            }
            set
            {
                if (this._icd9CmCode2 != value)
                {
                    this.Dirty = true;
                    this._icd9CmCode2 = value;
                }
            }
        }

        /// <summary>
        /// Second Secondary ICD Code
        /// </summary>
        [ColumnMapping("Icd9CmCode3")]
        public string Icd9CmCode3
        {
            get
            {
                return this._icd9CmCode3;
            }
            set
            {
                if (this._icd9CmCode3 != value)
                {
                    this.Dirty = true;
                    this._icd9CmCode3 = value;
                }
            }
        }

        /// <summary>
        /// Third Secondary ICD Code
        /// </summary>
        [ColumnMapping("Icd9CmCode4")]
        public string Icd9CmCode4
        {
            get
            {
                return this._icd9CmCode4;
            }
            set
            {
                if (this._icd9CmCode4 != value)
                {
                    this.Dirty = true;
                    this._icd9CmCode4 = value;
                }
            }
        }

        /// <summary>
        /// First Modifier for the procedure
        /// </summary>
        [ColumnMapping("Modifiers1")]
        public string Modifiers1
        {
            get
            {
                return this._modifiers1;
            }
            set
            {
                if (this._modifiers1 != value)
                {
                    this.Dirty = true;
                    this._modifiers1 = value;
                }
            }
        }

        /// <summary>
        /// Second Modifier for the procedure
        /// </summary>
        [ColumnMapping("Modifiers2")]
        public string Modifiers2
        {
            get
            {
                return this._modifiers2;
            }
            set
            {
                if (this._modifiers2 != value)
                {
                    this.Dirty = true;
                    this._modifiers2 = value;
                }
            }
        }

        /// <summary>
        /// Last modifier for the procedure
        /// </summary>
        [ColumnMapping("Modifiers3")]
        public string Modifiers3
        {
            get
            {
                return this._modifiers3;
            }
            set
            {
                if (this._modifiers3 != value)
                {
                    this.Dirty = true;
                    this._modifiers3 = value;
                }
            }
        }

        /// <summary>
        /// The Type of service the procedure represents
        /// </summary>
        [ColumnMapping("ServiceType")]
        public string ServiceType
        {
            get
            {
                return this._serviceType;
            }
            set
            {
                if (this._serviceType != value)
                {
                    this.Dirty = true;
                    this._serviceType = value;
                }
            }
        }

        /// <summary>
        /// Place Of Service
        /// </summary>
        [ColumnMapping("ServicePlace")]
        public string ServicePlace
        {
            get
            {
                return this._servicePlace;
            }
            set
            {
                if (this._servicePlace != value)
                {
                    this.Dirty = true;
                    this._servicePlace = value;
                }
            }
        }

        /// <summary>
        /// Number of units billed.
        /// This should be a value greater than or equal to 0.
        /// 0 may be treated as a default and converted to 1 as necessary
        /// </summary>
        [ColumnMapping("NumOfUnits")]
        public byte NumOfUnits
        {
            get
            {
                // A byte, so units range from 0 to 255. Counts above 255 cannot be held. Zero may
                // be read elsewhere as a default of 1.
                return this._numOfUnits;
            }
            set
            {
                if (this._numOfUnits != value)
                {
                    this.Dirty = true;
                    this._numOfUnits = value;
                }
            }
        }

        /// <summary>
        /// Has the procedure been preauthorized, is it pending, or is there no need?
        /// </summary>
        [ColumnMapping("AuthStatus")]
        public EPreAuthStatus AuthStatus
        {
            get
            {
                // AuthStatus applies to the primary insurance and AuthStatus2 to the secondary.
                // They are set independently.
                return this._authStatus;
            }
            set
            {
                if (this._authStatus != value)
                {
                    this.Dirty = true;
                    this._authStatus = value;
                }
            }
        }

        /// <summary>
        /// ID for the preauthorization
        /// </summary>
        [ColumnMapping("PreAuthId")]
        public int PreAuthId
        {
            get
            {
                return this._preauthId;
            }
            set
            {
                if (this._preauthId != value)
                {
                    this.Dirty = true;
                    this._preauthId = value;
                }
            }
        }

         /// <summary>
        /// Has the procedure been preauthorized, is it pending, or is there no need?
        /// </summary>
        [ColumnMapping("AuthStatus2")]
        public EPreAuthStatus AuthStatus2
        {
            get
            {
                return this._authStatus2;
            }
            set
            {
                if (this._authStatus2 != value)
                {
                    this.Dirty = true;
                    this._authStatus2 = value;
                }
            }
        }

        /// <summary>
        /// Amount the primary insurance actually paid
        /// </summary>
        [ColumnMapping("AmtPrimInsPaid")]
        public decimal PrInsPaidAmt
        {
            get
            {
                // Primary and secondary paid amounts are separate decimal columns in dollars.
                // Nothing here checks them against the preauthorized amounts.
                return this._amtPrimInsPaid;
            }
            set
            {
                if (this._amtPrimInsPaid != value)
                {
                    this.Dirty = true;
                    this._amtPrimInsPaid = value;
                }
            }
        }

        /// <summary>
        /// Amount the secondary insurance actually paid
        /// </summary>
        [ColumnMapping("AmtSecInsPaid")]
        public decimal ScInsPaidAmt
        {
            get
            {
                return this._amtSecInsPaid;
            }
            set
            {
                if (this._amtSecInsPaid != value)
                {
                    this.Dirty = true;
                    this._amtSecInsPaid = value;
                }
            }
        }

        /// <summary>
        /// The amount preauthorized for the primary insurance
        /// </summary>
        [ColumnMapping("AmtPreauth")]
        public decimal PrPreAuthAmt
        {
            get
            {
                return this._amtPreauth;
            }
            set
            {
                if (this._amtPreauth != value)
                {
                    this.Dirty = true;
                    this._amtPreauth = value;
                }
            }
        }

        /// <summary>
        /// Standard "Bills/Dollars" version of the preauth.
        /// For convenience in UI programming/nasty comparisons to floating point numbers
        ///
        /// Secondary insurance dollars "preauthorized"
        /// </summary>
        [ColumnMapping("AmtSecInsPreauthBills")]
        public short ScInsPreauthDollars
        {
            get
            {
                // Whole dollars as a short, from -32768 to 32767. It combines with
                // ScInsPreauthCents in ScPreAuthAmount.
                return this._amtSecInsPreauthBills;
            }
            set
            {
                if (this._amtSecInsPreauthBills != value)
                {
                    this.Dirty = true;
                    this._amtSecInsPreauthBills = value;
                }
            }
        }

        /// <summary>
        /// Cents part of the Secondary preauth
        /// </summary>
        [ColumnMapping("AmtSecInsPreauthCents")]
        public byte ScInsPreauthCents
        {
            get
            {
                // The cents part is a byte and is read as hundredths. For example, 40 means 0.40.
                return this._amtSecInsPreauthCents;
            }
            set
            {
                if (this._amtSecInsPreauthCents != value)
                {
                    this.Dirty = true;
                    this._amtSecInsPreauthCents = value;
                }
            }
        }

        /// <summary>
        /// A derived value, not mapped to a column. It combines the dollars and cents columns: 125
        /// and 40 give 125.40. It is separate from the stored ScInsPreauthAmt, and setting one does
        /// not update the other.
        /// </summary>
        public decimal ScPreAuthAmount
        {
            get
            {
                decimal preAuthSC = new decimal(this.ScInsPreauthDollars);
                // Zero cents adds nothing, so 125 and 0 give exactly 125.
                if (this.ScInsPreauthCents != 0)
                {
                    preAuthSC += ((decimal)this.ScInsPreauthCents) / new decimal(100);
                }
                return preAuthSC;
            }
            set
            {
                // Truncates toward zero, so 125.40 gives 125 dollars. Convert.ToInt16 throws
                // OverflowException outside the short range.
                this.ScInsPreauthDollars = System.Convert.ToInt16(decimal.Truncate(value));
                // The remainder times 100 gives the cents: (125.40 - 125) * 100 = 40.
                // Convert.ToByte rounds a fractional result to the nearest even whole number, so
                // 40.5 gives 40. It throws OverflowException when the result is negative or above
                // 255.
                this.ScInsPreauthCents = System.Convert.ToByte((value - this.ScInsPreauthDollars) * new decimal(100));
            }
        }

        /// <summary>
        /// The total authorized amount for secondary insurance
        /// </summary>
        [ColumnMapping("AmtSecInsPreauth")]
        public decimal ScInsPreauthAmt
        {
            get
            {
                // A stored total kept in its own column. This class never recalculates it from the
                // dollars and cents columns.
                return this._amtSecInsPreAuth;
            }
             set
            {
                if (this._amtSecInsPreAuth != value)
                {
                    this.Dirty = true;
                    this._amtSecInsPreAuth = value;
                }
            }
        }

        /// <summary>
        /// Number of Anesthesia Minutes
        /// </summary>
        [ColumnMapping("AnestMinutes")]
        public short AnestMinutes
        {
            get
            {
                // Anesthesia minutes as a short, stored as given with no range check.
                return this._anestMinutes;
            }
            set
            {
                if (this._anestMinutes != value)
                {
                    this.Dirty = true;
                    this._anestMinutes = value;
                }
            }
        }
    }
}
