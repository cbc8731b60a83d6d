/*
 * Maps one row of the InsCarrier table onto a persistent record with one property per column, plus
 * static loaders that return sets of such records. Each property setter follows one pattern: when
 * the new value equals the stored one it does nothing, otherwise it sets the inherited Dirty flag
 * and stores the value, so only a real change marks the record as edited; the key setter also
 * raises KeyValueChanged. A nested record maps a row of FullNotes with its NoteType column fixed,
 * and CarrierNote loads that note lazily, using the carrier's id as the note id. The loaders
 * either build an ad hoc filter from a name range and add an InsFlag clause, or run a filter named
 * in the class attributes. The loaders that open their own connection dispose it before returning.
 */
using System;
using System.Collections.Generic;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common;
using Rallato.Common.Insurance;
using Rallato.Common.PORep;

namespace Rallato.PORep
{
	[TableMapping("InsCarrier")]
	[AdHocFilter]
	[DefineFilter(ByType, "InsType = ?", "@InsType")]
	[DefineFilter(ByHavingFeeSched, "feesched <> 0", "")]
	public class InsCarrierRecord : Persistent
	{
		/// <summary>
		/// The filter names are const because attribute arguments must be compile-time constants.
		/// The same constant is also passed to LoadByFilter, so the name used in a query always
		/// matches the name in its DefineFilter definition.
		/// </summary>
		private const string ByType = "ByType";
		private const string ByHavingFeeSched = "ByHavingFeeSched";

		/// <summary>
		/// Backing field for CarrierId. CarrierNote also uses its value as the NoteId when it loads
		/// the carrier's note.
		/// </summary>
		private int _insId;
		private int _employerId;
		private string _companyName;
		private string _groupName;
		private string _street;
		private string _city;
		private string _country;
		private string _extension;
		private string _contact;
		private string _initialADACodeChar;
		private string _groupNum;
		private string _unionNum;
		private short _renewMonth;
		private	short _claimFormat;
		private short _electronicFormat;
		private short _altProcedureCodeId;
        private short _feeScheduleType;
		private DateTime _lastUpdate;
		private decimal _maxCoveragePerson;  
		private decimal _maxCoverageFamily;
		private int _insuranceTableId;
		private short _timeLimit;
		private string _sourceOfPayment;
		private short _xRay;
		private short _insuranceCoverage;
		private short _secInsuranceCoverage;
		private string _state;
		private string _zipcode;
		private string _phone;
		private	string _street2;
		private short _feeSchedule;
		private short _insuranceType;
		private string _carrierIdNumber;
		private string _secondaryNumber;
		private short _uCR;
		private string _trojanNumber;
	    private string _payerId;

        /// <summary>
        /// Holds the insFlag column. LoadByCarrierNameAndType filters on this column with the raw
        /// literals 0 and 1, not with enum members.
        /// </summary>
        private EInsCarrierFlag _insuranceFlag;
  		private decimal _stdDeductPerson;
		private decimal _prevDeductPerson;
		private decimal _otherDeductPerson;
		private decimal _stdDeductPersonLT;
		private decimal _prevDeductPersonLT;
		private decimal _otherDeductLT;
		private decimal _stdDeductFamily;
		private decimal _prevDeductFamily;
		private decimal _otherDeductFamily;
		private	short _claimType;
		private string _hMOCode;
		private bool _doNotBill;
		private short _diagPrint;
		private string _nationalPlanId;
		private short _doNotIncludeGroupPlanName;
		private int _claimOptions;
		private	string _fax;
		private string _email;
		private string _webURL;
        private string _staffId;
        private string _insuranceRepresentative;
        private byte _eligibilityCoverageLevel;
        private PlanType _insurancePlanType;
        private BlankYesNo _oonBenefits;
        private byte _outOfNetworkCoPay;
        private byte _providerParticipation;
        private CoordinationOfBenefits _coordinationOfBenefitsType;
        private byte _dependentMaxAge;
        private byte _waitingPeriodMonths;
        private BlankYesNo _missingToothClause;
        private PaidOn _crownsBridgesPaidOn;
        /// <summary>
        /// Cache for CarrierNote. It stays null until that getter first runs, and the same note
        /// object is reused after that.
        /// </summary>
        private InsCarrierNoteRecord _carrierNote;

        /// <summary>
        /// The ConstantColumnParameter attribute fixes the NoteType column at 5 for this type. Rows
        /// are keyed by NoteId alone, which CarrierNote fills with the carrier's id.
        /// </summary>
        [TableMapping("FullNotes")]
        [ConstantColumnParameter("NoteType", (byte)5)]
        public class InsCarrierNoteRecord : Persistent
        {

            private const byte InsNoteType = 5;

            private int _noteId;
            private string _text;

            /// <summary>
            /// Loads nothing, so NoteId stays 0 and Text stays null until they are assigned.
            /// </summary>
            public InsCarrierNoteRecord()
            {
            }

            /// <summary>
            /// Loads the note without naming a connection. The overload below passes the caller's
            /// connection through to Load.
            /// </summary>
            public InsCarrierNoteRecord(int noteId)
            {
                Load<InsCarrierNoteRecord>(noteId);
            }

            public InsCarrierNoteRecord(int noteId, IConnection conn)
            {
                Load<InsCarrierNoteRecord>(noteId, conn);
            }

            /// <summary>
            /// Because this is the key column, a real change raises KeyValueChanged as well as
            /// Dirty. Assigning the current id raises neither flag.
            /// </summary>
            [KeyColumn]
            [ColumnMapping("NoteId")]
            public int NoteId
            {
                get => _noteId;
                set
                {
                    if (_noteId == value)
                        return;

                    KeyValueChanged = true;
                    Dirty = true;
                    _noteId = value;
                }
            }

            [ColumnMapping("NoteText")]
            public string Text
            {
                get => _text;
                set
                {
                    // String == compares contents with case sensitivity, so assigning identical
                    // text is a no-op, but "Abc" over "abc" counts as a change and sets Dirty.
                    if (_text == value)
                        return;

                    Dirty = true;
                    _text = value;
                }
            }

        }

        /// <summary>
        /// Loads nothing. Every field keeps its default (0, null, false or the zero enum value),
        /// and CarrierId stays 0 until it is assigned.
        /// </summary>
        public InsCarrierRecord()
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor with a null connection, so both ways of loading
        /// by id go through a single Load call.
        /// </summary>
        public InsCarrierRecord(int insId) : this(insId, null)
        {
        }

        /// <summary>
        /// Fills this record by passing insId and con straight to Load, as the nested note record
        /// does with its own id.
        /// </summary>
        public InsCarrierRecord(int insId, IConnection con)
        {
            Load<InsCarrierRecord>(insId, con);
        }

        #region properites

        /// <summary>
        /// Mapped to InsId and marked AutoNumber. Unlike the plain column setters, a real change
        /// also sets KeyValueChanged, as NoteId does for notes. If the note was already cached,
        /// changing this id later does not reload CarrierNote.
        /// </summary>
        [ColumnMapping("InsId")]
        [AutoNumber]        
        public int CarrierId
        {
            get
            {
                return _insId;
            }
            set
            {
                if(_insId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _insId = value;
                }
            }
        }

        /// <summary>
        /// This setter and all the ones below return at once on an equal value and leave Dirty as
        /// it was, so assigning back a value that was just loaded does not make the record look
        /// edited.
        /// </summary>
        [ColumnMapping("empId")]
        public int EmployerId
        {
			get
			{
				return _employerId;
			}
			set
			{
				if(_employerId==value)
					return;
                
                Dirty = true;
				_employerId = value;
			}
        }

		/// <summary>
		/// The InsCoName mapping is marked EAdhocRangeColumn.Begin, and it is the only range marker
		/// in this class. LoadByCarrierNameAndType builds its ad hoc filter for this type from a
		/// pair of range bounds.
		/// </summary>
		[ColumnMapping("InsCoName", EAdhocRangeColumn.Begin)]
        public string CompanyName
		{
			get
			{
				return _companyName;		
			}
			set
			{               
				if(_companyName==value)
					return;
                
                Dirty = true;
				_companyName = value;									
			}
		}

		[ColumnMapping("groupName")]
		public string GroupName
		{
			get
			{
				return _groupName;
			}
			set
			{
				if(_groupName==value)
					return;
                
                Dirty = true;
				_groupName = value;
			}
		}

		[ColumnMapping("street1")]
		public string Street
		{
			get
			{
				return _street;
			}
			set
			{
				if(_street==value)
					return;
                
                Dirty = true;
				_street = value;									
			}
		}

		[ColumnMapping("city")]
		public string City
		{
			get
			{
				return _city;
			}
			set
			{
				if(_city==value)
					return;
                
                Dirty = true;
				_city = value;			
			}
		}

		[ColumnMapping("country")]
		public string Country
		{
			get
			{
				return this._country;
			}
			set
			{
				if(_country==value)
					return;
                
                Dirty = true;
				_country = value;			
			}
		}

		[ColumnMapping("phoneExt")]
		public string Extension
		{
			get
			{
				return _extension;
			}
			set
			{
				if(_extension==value)
					return;
                
                Dirty = true;
				_extension = value;
			}

		}

		[ColumnMapping("contact")]
		public string Contact
		{
			get
			{
				return _contact;
			}
			set
			{
				if(_contact==value)
					return;
                
                Dirty = true;
				_contact = value;
			}
		}

		[ColumnMapping("initADACodeChar")]
		public string InitialADACodeChar
		{
			get
			{
				return _initialADACodeChar;
			}
			set
			{
				if(_initialADACodeChar==value)
					return;
                
                Dirty = true;
				_initialADACodeChar = value;
			}
		}

		[ColumnMapping("groupNum")]
		public string GroupNum
		{
			get
			{
				return _groupNum;
			}
			set
			{
				if(_groupNum==value)
					return;
                
                Dirty = true;
				_groupNum = value;
			}
		}

		[ColumnMapping("unionNum")]
		public	string UnionNum
		{
			get
			{
				return _unionNum;
			}
			set
			{
				if(_unionNum==value)
					return;
                
                Dirty = true;
				_unionNum = value;
			}
		}

		/// <summary>
		/// Stored as a short with no range check. Any value from -32768 to 32767 is accepted and
		/// marks the record dirty if it differs.
		/// </summary>
		[ColumnMapping("renewMon")]
		public short RenewMonth
		{
			get
			{
				return _renewMonth;
			}
			set
			{
				if(_renewMonth==value)
					return;
                
                Dirty = true;
				_renewMonth = value;
			}
		}

		[ColumnMapping("claimFmt")]
		public short ClaimFormat
		{
			get
			{
				return _claimFormat;
			}
			set
			{
				if(_claimFormat==value)
					return;
                
                Dirty = true;
				_claimFormat = value;
			}
		}

		[ColumnMapping("elecFmt")]
		public short ElectronicFormat
		{
			get
			{
				return _electronicFormat;
			}
			set
			{
				if(_electronicFormat==value)
					return;
                
                Dirty = true;
				_electronicFormat = value;
			}

		}

		[ColumnMapping("altProcCodeId")]
		public short AltProcedureCodeId
		{
			get
			{
				return _altProcedureCodeId;
			}
			set
			{
				if(_altProcedureCodeId==value)
					return;
                
                Dirty = true;
				_altProcedureCodeId = value;
			}
		}

        [ColumnMapping("feeSchType")]
        public short FeeScheduleType
        {
            get
            {
                return _feeScheduleType;
            }
            set
            {
                if (_feeScheduleType == value)
                    return;

                Dirty = true;
                _feeScheduleType = value;
            }
        }

		/// <summary>
		/// DateTime == compares ticks only. A value that differs only in DateTimeKind therefore
		/// counts as unchanged, and the Kind already stored is kept.
		/// </summary>
		[ColumnMapping("lastUpdate")]
		public DateTime LastUpdate
		{
			get
			{
				return _lastUpdate;
			}
			set
			{
				if(_lastUpdate==value)
					return;
                
                Dirty = true;
				_lastUpdate = value;
			}
		}

		/// <summary>
		/// Decimal == compares numeric value, not scale. After 100m is stored, assigning 100.00m
		/// leaves Dirty unchanged and the field still holds 100m. The same holds for every decimal
		/// setter here.
		/// </summary>
		[ColumnMapping("maxCovPerson")]
		public decimal MaxCoveragePerson
		{
			get
			{
				return _maxCoveragePerson;
			}
			set
			{
				if(_maxCoveragePerson==value)
					return;
                
                Dirty = true;
				_maxCoveragePerson = value;
			}
		}

		[ColumnMapping("maxCovFam")]
		public decimal MaxCoverageFamily
		{
			get
			{
				return _maxCoverageFamily;
			}
			set
			{
				if(_maxCoverageFamily==value)
					return;
                
                Dirty = true;
				_maxCoverageFamily = value;			
			}
		}

		[ColumnMapping("insTableId")]
		public int InsuranceTableId
		{
			get
			{
				return _insuranceTableId;
			}
			set
			{
				if(_insuranceTableId==value)
					return;
                
                Dirty = true;
				_insuranceTableId = value;						
			}
		}

		[ColumnMapping("timeLimit")]
		public short TimeLimit
		{
			get
			{
				return _timeLimit;
			}
			set
			{
				if(_timeLimit==value)
					return;
                
                Dirty = true;
				_timeLimit = value;
			}
		}

		[ColumnMapping("sourceOfPayment")]
		public string SourceOfPayment
		{
			get
			{
				return _sourceOfPayment;
			}
			set
			{
				if(_sourceOfPayment==value)
					return;
                
                Dirty = true;
				_sourceOfPayment = value;
			}
		}

		[ColumnMapping("XRay")]
		public short XRay
		{
			get
			{
				return _xRay;
			}
			set
			{
				if(_xRay==value)
					return;
                
                Dirty = true;
				_xRay = value;
			}
		}

		[ColumnMapping("insCov")]
		public short InsuranceCoverage
		{
			get
			{
				return _insuranceCoverage;
			}
			set
			{
				if(_insuranceCoverage==value)
					return;
                
                Dirty = true;
				_insuranceCoverage = value;
			}
		}

		[ColumnMapping("secInsCov")]
		public short SecInsuranceCoverage
		{
			get
			{
				return _secInsuranceCoverage;
			}
			set
			{
				if(_secInsuranceCoverage==value)
					return;
                
                Dirty = true;
				_secInsuranceCoverage = value;
			}
		}
		
		[ColumnMapping("state")]
		public string State
		{
			get
			{
				return _state;
			}
			set
			{
				if(_state==value)
					return;
                
                Dirty = true;
				_state = value;
			}
		}
		
		/// <summary>
		/// The setter does no formatting of its own: it stores the text as given and compares the
		/// raw strings. Two spellings of the same code count as different values.
		/// </summary>
		[ColumnMapping("zipcode")]
		[FormatAsZip]
		public string Zipcode
		{
			get
			{
				return _zipcode;
			}
			set
			{
				if(_zipcode==value)
					return;
                
                Dirty = true;
				_zipcode = value;
			}
		}
		
		/// <summary>
		/// Like Zipcode, the formatting attribute does not act inside this setter, so the raw
		/// string is what gets compared and stored.
		/// </summary>
		[ColumnMapping("phone")]
		[FormatAsPhone]
		public string Phone
		{
			get
			{
				return _phone;
			}
			set
			{
				if(_phone==value)
					return;
                
                Dirty = true;
				_phone = value;
			}
		}
		
		[ColumnMapping("street2")]
		public string Street2
		{
			get
			{
				return _street2;
			}
			set
			{
				if(_street2==value)
					return;
                
                Dirty = true;
				_street2 = value;
			}
		}

		/// <summary>
		/// Holds the feesched column that the ByHavingFeeSched filter tests with &lt;&gt; 0. Any
		/// non-zero value, including a negative one, matches that filter, and 0 does not.
		/// </summary>
		[ColumnMapping("feeSched")]
		public short FeeSchedule
		{
			get
			{
				return _feeSchedule;
			}
			set
			{
				if(_feeSchedule==value)
					return;
                
                Dirty = true;
				_feeSchedule = value;
			}
		}

		[ColumnMapping("instype")]
		public short InsuranceType
		{
			get
			{
				return _insuranceType;
			}
			set
			{
				if(_insuranceType==value)
					return;
                
                Dirty = true;
				_insuranceType = value;
			}
		}

		[ColumnMapping("carrierIdNum")]
		public string CarrierIdNumber
		{
			get
			{
				return _carrierIdNumber;
			}
			set
			{
				if(_carrierIdNumber==value)
					return;
                
                Dirty = true;
				_carrierIdNumber = value;
			}
		}

		[ColumnMapping("secNum")]
		public string SecondaryNumber
		{
			get
			{
				return _secondaryNumber;
			}
			set
			{
				if(_secondaryNumber==value)
					return;
                
                Dirty = true;
				_secondaryNumber = value;
			}
		}

		[ColumnMapping("ucr")]
		public short UCR
		{
			get
			{
				return _uCR;
			}
			set
			{
				if(_uCR==value)
					return;
                
                Dirty = true;
				_uCR = value;
			}
		}

		[ColumnMapping("trojanNum")]
		public string TrojanNumber
		{
			get
			{
				return _trojanNumber;
			}
			set
			{
				if(_trojanNumber==value)
					return;
                
                Dirty = true;
				_trojanNumber = value;
			}
		}

        [ColumnMapping("payerId")]
        public string PayerId
        {
			get
			{
				return _payerId;
			}
			set
			{
				if(_payerId==value)
					return;
                
                Dirty = true;
				_payerId = value;
			}
        }

        /// <summary>
        /// Enum equality compares underlying values. The name loader writes 0 and 1 straight into
        /// SQL against this column, so those numbers must keep matching how this enum is stored.
        /// </summary>
        [ColumnMapping("insFlag")]
        public EInsCarrierFlag InsuranceFlag
        {
            get
            {
                return _insuranceFlag;
            }
            set
            {
                if (_insuranceFlag == value)
                    return;

                Dirty = true;
                _insuranceFlag = value;
            }
        }

		/// <summary>
		/// The nine deductible properties from here through OtherDeductFamily each stand alone. No
		/// setter checks one amount against another, so person, family and LT values can be set in
		/// any order and to any decimal.
		/// </summary>
		[ColumnMapping("stdDedPerPerson")]
		public decimal StdDeductPerson
		{
			get
			{
				return _stdDeductPerson;
			}
			set
			{
				if(_stdDeductPerson==value)
					return;
                
                Dirty = true;
				_stdDeductPerson = value;
			}
		}

		[ColumnMapping("prvDedPerPerson")]
		public decimal PrevDeductPerson
		{
			get
			{
				return _prevDeductPerson;
			}
			set
			{
				if(_prevDeductPerson==value)
					return;
                
                Dirty = true;
				_prevDeductPerson = value;
			}
		}

		[ColumnMapping("otherDedPerPerson")]
		public decimal OtherDeductPerson
		{
			get
			{
				return _otherDeductPerson;
			}
			set
			{
				if(_otherDeductPerson==value)
					return;
                
                Dirty = true;
				_otherDeductPerson = value;
			}
		}

		[ColumnMapping("stdDedPerPersonLT")]
		public decimal StdDeductPersonLT
		{
			get
			{
				return _stdDeductPersonLT;
			}
			set
			{
				if(_stdDeductPersonLT==value)
					return;
                
                Dirty = true;
				_stdDeductPersonLT = value;
			}
		}

		[ColumnMapping("prvDedPerPersonLT")]
		public decimal PrevDeductPersonLT
		{
			get
			{
				return _prevDeductPersonLT;
			}
			set
			{
				if(_prevDeductPersonLT==value)
					return;
                
                Dirty = true;
				_prevDeductPersonLT = value;
			}
		}

		/// <summary>
		/// The property name omits Person, but it maps the otherDedPerPersonLT column, which
		/// follows the same column pattern as the two LT properties above.
		/// </summary>
		[ColumnMapping("otherDedPerPersonLT")]
		public decimal OtherDeductLT
		{
			get
			{
				return _otherDeductLT;
			}
			set
			{
				if(_otherDeductLT==value)
					return;
                
                Dirty = true;
				_otherDeductLT = value;
			}
		}

		[ColumnMapping("stdDedPerFam")]
		public decimal StdDeductFamily
		{
			get
			{
				return _stdDeductFamily;
			}
			set
			{
				if(_stdDeductFamily==value)
					return;
                
                Dirty = true;
				_stdDeductFamily = value;
			}
		}

		[ColumnMapping("prvDedPerFam")]
		public decimal PrevDeductFamily
		{
			get
			{
				return _prevDeductFamily;
			}
			set
			{
				if(_prevDeductFamily==value)
					return;
                
                Dirty = true;
				_prevDeductFamily = value;
			}
		}
		[ColumnMapping("otherDedPerFam")]
		public decimal OtherDeductFamily
		{
			get
			{
				return _otherDeductFamily;
			}
			set
			{
				if(_otherDeductFamily==value)
					return;
                
                Dirty = true;
				_otherDeductFamily = value;
			}
		}

		[ColumnMapping("claimType")]
		public short ClaimType
		{
			get
			{
				return _claimType;
			}
			set
			{
				if(_claimType==value)
					return;
                
                Dirty = true;
				_claimType = value;
			}
		}

		[ColumnMapping("hmoCode")]
		public string HMOCode
		{
			get
			{
				return _hMOCode;
			}
			set
			{
				if(_hMOCode==value)
					return;
                
                Dirty = true;
				_hMOCode = value;
			}
		}
		
		/// <summary>
		/// This flag is a bool, whereas DoNotIncludeGroupPlanName below is a short that accepts any
		/// short value, not only 0 and 1.
		/// </summary>
		[ColumnMapping("doNotBillInsFlag")]
		public bool DoNotBill
		{
			get
			{
				return _doNotBill;
			}
			set
			{
				if(_doNotBill==value)
					return;
                
                Dirty = true;
				_doNotBill = value;
			}
		}

		[ColumnMapping("diagPrint")]
		public short DiagPrint
		{
			get
			{
				return _diagPrint;
			}
			set
			{
				if(_diagPrint==value)
					return;
                
                Dirty = true;
				_diagPrint = value;
			}
		}

		[ColumnMapping("nationalPlanId")]
		public string NationalPlanId
		{
			get
			{
				return _nationalPlanId;
			}
			set
			{
				if(_nationalPlanId==value)
					return;
                
                Dirty = true;
				_nationalPlanId = value;
			}
		}

		[ColumnMapping("doNotIncludeGroupPlanNameFlag")]
		public short DoNotIncludeGroupPlanName
		{
			get
			{
				return _doNotIncludeGroupPlanName;
			}
			set
			{
				if(_doNotIncludeGroupPlanName==value)
					return;
                
                Dirty = true;
				_doNotIncludeGroupPlanName = value;
			}
		}

		/// <summary>
		/// An int stored without validation. Any value that differs from the current one marks the
		/// record dirty.
		/// </summary>
		[ColumnMapping("claimOptions")]
		public int ClaimOptions
		{
			get
			{
				return _claimOptions;
			}
			set
			{
				if(_claimOptions==value)
					return;
                
                Dirty = true;
				_claimOptions = value;
			}
		}

		/// <summary>
		/// Carries the same phone formatting attribute as Phone. The setter still compares and
		/// stores the raw string.
		/// </summary>
		[ColumnMapping("fax")]
		[FormatAsPhone]
		public string Fax
		{
			get
			{
				return _fax;
			}
			set
			{
				if(_fax==value)
					return;
                
                Dirty = true;
				_fax = value;
			}
		}

		[ColumnMapping("email")]
		public string EMailAddress
		{
			get
			{
				return _email;
			}
			set
			{
				if(_email==value)
					return;
                
                Dirty = true;
				_email = value;
			}
		}

		[ColumnMapping("webUrl")]
		public string WebURL
		{
			get
			{
				return _webURL;
			}
			set
			{
				if(_webURL==value)
					return;
                
                Dirty = true;
				_webURL = value;
			}
		}


        [ColumnMapping("staffId")]
        public string StaffId
        {
            get
            {
                return _staffId;
            }

            set
            {
                if (_staffId == value)
                    return;
                
                Dirty = true;
                _staffId = value;
            }
        }

        [ColumnMapping("insRepresentative")]
        public string InsuranceRepresentative
        {
            get
            {
                return _insuranceRepresentative;
            }
            set
            {
                if (_insuranceRepresentative == value)
                    return;

                Dirty = true;
                _insuranceRepresentative = value;
            }
        }

        /// <summary>
        /// The byte properties accept 0 to 255. A caller casting a larger int wraps silently in
        /// unchecked code: for example (byte)300 stores 44.
        /// </summary>
        [ColumnMapping("eligibilityCoverageLevel")]
        public byte EligibilityCoverageLevel
        {
            get
            {
                return _eligibilityCoverageLevel;
            }
            set
            {
                if (_eligibilityCoverageLevel == value)
                    return;

                Dirty = true;
                _eligibilityCoverageLevel = value;
            }
        }

        [ColumnMapping("insurancePlanType")]
        public PlanType InsurancePlanType
        {
            get
            {
                return _insurancePlanType;
            }
            set
            {
                if (_insurancePlanType == value)
                    return;

                Dirty = true;
                _insurancePlanType = value;
            }
        }

        /// <summary>
        /// Enum setters do no range check. A numeric value cast to BlankYesNo that matches no
        /// defined member is stored and marks the record dirty like any other value.
        /// </summary>
        [ColumnMapping("oonBenefits")]
        public BlankYesNo OONBenefits
        {
            get
            {
                return _oonBenefits;
            }
            set
            {
                if (_oonBenefits == value)
                    return;

                Dirty = true;
                _oonBenefits = value;
            }
        }

        [ColumnMapping("ooncopay")]
        public byte OutOfNetworkCoPay
        {
            get
            {
                return _outOfNetworkCoPay;
            }
            set
            {
                if (_outOfNetworkCoPay == value)
                    return;

                Dirty = true;
                _outOfNetworkCoPay = value;
            }
        }

        [ColumnMapping("providerParticipation")]
        public byte ProviderParticipation
        {
            get
            {
                return _providerParticipation;
            }
            set
            {
                if (_providerParticipation == value)
                    return;

                Dirty = true;
                _providerParticipation = value;
            }
        }

        /// <summary>
        /// Same pattern as the other enum setters: the comparison is on underlying values, with no
        /// check that the value is a defined member.
        /// </summary>
        [ColumnMapping("cobType")]
        public CoordinationOfBenefits CoordinationOfBenefitsType
        {
            get
            {
                return _coordinationOfBenefitsType;
            }
            set
            {
                if (_coordinationOfBenefitsType == value)
                    return;

                Dirty = true;
                _coordinationOfBenefitsType = value;
            }
        }

        [ColumnMapping("dependentMaxAge")]
        public byte DependentMaxAge
        {
            get
            {
                return _dependentMaxAge;
            }
            set
            {
                if (_dependentMaxAge == value)
                    return;

                Dirty = true;
                _dependentMaxAge = value;
            }
        }

        /// <summary>
        /// Stored as a byte, so the month count is limited to 0–255, and no other field is checked
        /// against it.
        /// </summary>
        [ColumnMapping("waitingPeriodMonths")]
        public byte WaitingPeriodMonths
        {
            get
            {
                return _waitingPeriodMonths;
            }
            set
            {
                if (_waitingPeriodMonths == value)
                    return;

                Dirty = true;
                _waitingPeriodMonths = value;
            }
        }

        [ColumnMapping("missingToothClause")]
        public BlankYesNo MissingToothClause
        {
            get
            {
                return _missingToothClause;
            }
            set
            {
                if (_missingToothClause == value)
                    return;

                Dirty = true;
                _missingToothClause = value;
            }
        }

        [ColumnMapping("crownsBridgesPaidOn")]
        public PaidOn CrownsBridgesPaidOn
        {
            get
            {
                return _crownsBridgesPaidOn;
            }
            set
            {
                if (_crownsBridgesPaidOn == value)
                    return;

                Dirty = true;
                _crownsBridgesPaidOn = value;
            }
        }        

        /// <summary>
        /// Read-only, lazy, and not mapped to a column of this table. The first get builds a note
        /// record with NoteId equal to CarrierId and caches it, and later gets return that cached
        /// note's Text. If this is read before CarrierId is set, note 0 is loaded and kept.
        /// </summary>
        public string CarrierNote
        {
            get
            {
                if (_carrierNote == null)
                {
                    _carrierNote = new InsCarrierNoteRecord(CarrierId);
                }

                return _carrierNote.Text;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds an ad hoc filter for this type from rangeStart and rangeEnd, narrows it by
        /// InsFlag, and runs it on a connection from a new Manager. The records come back in an
        /// EntityCollection.
        /// </summary>
        public static EntityCollection<InsCarrierRecord> LoadByCarrierNameAndType(string rangeStart, string rangeEnd, bool dentalInsurance)
        {
            var m = new Manager();
            var c = m.CreateConnection();

            // The generator's filter text comes first. The InsFlag clause below is appended to it
            // as plain text, so that text must end in a condition that an And can follow.
            var f = AdhocFilterGenerator.GenerateAdhocFilter_CompleteName(typeof(InsCarrierRecord), rangeStart, rangeEnd);

            // dentalInsurance true appends " And InsFlag = 0", and false appends " And InsFlag =
            // 1". No other InsFlag value can be selected through this method.
            if(dentalInsurance)
                f.AddHocFilter += " And InsFlag = 0";
            else
                f.AddHocFilter += " And InsFlag = 1";

            // The connection made above is disposed when the block ends, as in LoadAll.
            using (c)
            {
                return c.GetEntitiesAdHoc<InsCarrierRecord>(f);
            }
        }

        /// <summary>
        /// Runs the ByHavingFeeSched filter with an empty parameter string, because that filter's
        /// text has no placeholder. The connection is the caller's and is not disposed here.
        /// </summary>
        public static EntityCollection<InsCarrierRecord> LoadInsCarriersWithFeeSched(Connection con)
        {
            return EntityCollection<InsCarrierRecord>.LoadByFilter(con, ByHavingFeeSched, "");
        }

        /// <summary>
        /// Calls GetEntities with no filter on a new connection, which is disposed when the using
        /// block exits. Unlike the other loaders, this one returns a List rather than an
        /// EntityCollection.
        /// </summary>
        public static List<InsCarrierRecord> LoadAll()
        {
            using (var connection = Manager.GetNewConnection())
            {
                return connection.GetEntities<InsCarrierRecord>();
            }
        }

        #endregion
    }
}
