/*
 * Maps one procedure row of the FullProcLog table to a persistent entity, and holds a nested
 * entity for its note in FullNotes, keyed by the same number as the procedure. Every mapped setter
 * sets Dirty only when the value changes, and the key setters also set KeyValueChanged, so the
 * persistence base class can tell an unchanged record from an edited or re-keyed one. Static
 * loaders run the named filters declared on the class through EntityCollection.LoadByFilter,
 * passing values in the order of each filter's placeholders. The note is read lazily into a cache
 * that a ProcedureId change or a successful Load clears, and Clone copies fields, note and change
 * flags.
 */
using Rallato.Common.Claims;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.Persist;
using System;
using System.Text;

namespace Rallato.PORep.Progress
{
    /// <summary>
    /// Each DefineFilter gives a filter name, a WHERE fragment whose ? placeholders are filled in
    /// order, and the parameter names for them. The string constants in the private members region
    /// repeat these names and the static loaders hand them to LoadByFilter, so renaming a filter
    /// means changing its constant with it, character for character. The IN lists test ChartStatus
    /// against fixed sets of codes, so the loaders using those filters take no status argument.
    /// </summary>
    [TableMapping("FullProcLog")]
    [DefineFilter("LoadForSpecificPatient",
        "PatId = ?",
        "@PatId")]
    [DefineFilter("LoadByChartSatusForSpecificPatient",
        "PatId = ? AND ChartStatus = ?",
        "@patientId",
        "@chartStatus")]
    [DefineFilter("LoadCompletedAndTxplanedForFamilyOnDate",
        "GuarId = ? AND procdate = ? AND (ChartStatus IN (102, 105, 106, 107))",
        "@guarantorId",
        "@procdate")]
    [DefineFilter("LoadTXPlansForSpecificPatient",
       "PatId = ? AND (ChartStatus IN (105, 106, 107, 112))",
       "@patientId")]
    [DefineFilter("LoadAllByStatus",
       "ChartStatus = ?",
       "@chartStatus")]
    [DefineFilter("LoadByClaimId",
        "ClaimId = ?",
        "@claimId")]
    [DefineFilter("LaodByPreAuthId",
        "PreAuthId = ?",
        "@PreAuthId")]
    [DefineFilter("LoadByGuarId",
        "GuarId = ?",
        "@guarId")]
    public class ProcedureRecord : Persistent, ICloneable, IClaimProcedure
    {
        /// <summary>
        /// Note row nested in the procedure record, mapped to FullNotes with a NoteType column
        /// parameter fixed by the attribute; ProcedureRecord loads it using its own ProcedureId as
        /// the key, so one procedure reads at most one such note.
        /// </summary>
        [TableMapping("FullNotes")]
        [ConstantColumnParameter("NoteType", (byte)1)]
        public class ProgressNoteRecord : Persistent, ICloneable
        {
            /// <summary>
            /// Key of the note row; ProcedureRecord supplies its ProcedureId here when loading.
            /// </summary>
            private int _noteId;
            private string _text;

            /// <summary>
            /// Used by Clone, which then fills the fields directly.
            /// </summary>
            public ProgressNoteRecord() { }

            /// <summary>
            /// Loads the note whose key is noteId through the given connection; ProcedureRecord
            /// passes its ProcedureId, and the Note property reaches this with a null connection.
            /// </summary>
            public ProgressNoteRecord(int noteId, Rallato.Persist.Common.IConnection con)
            {
                Load<ProgressNoteRecord>(noteId, con);
            }

            [ColumnMapping("NoteId")]
            [KeyColumn]
            public int NoteId
            {
                get { return _noteId; }
                set
                {
                    // Changing the key sets KeyValueChanged besides Dirty; assigning the current
                    // value again leaves both flags as they were.
                    if (_noteId != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _noteId = value;
                    }
                }
            }

            [ColumnMapping("NoteText")]
            public string Text
            {
                get { return _text; }
                set
                {
                    // String != compares contents, so assigning an equal but separate string does
                    // not mark the note dirty, while going between null and any string does.
                    if (_text != value)
                    {
                        Dirty = true;
                        _text = value;
                    }
                }
            }

            /// <summary>
            /// Copies the fields and both change flags directly, bypassing the setters, so the copy
            /// reports exactly the same unsaved state as the original instead of looking freshly
            /// edited.
            /// </summary>
            public object Clone()
            {
                return new ProgressNoteRecord()
                {
                    _noteId = this._noteId,
                    _text = this._text,
                    Dirty = this.Dirty,
                    KeyValueChanged = this.KeyValueChanged
                };
            }
        }

        #region private members

        /// <summary>
        /// Filter names passed to LoadByFilter; each must match a DefineFilter name on the class
        /// character for character.
        /// </summary>
        private const string SELBY_PATID = "LoadForSpecificPatient";
        private const string SELBY_CHARTSTATUS_PATID = "LoadByChartSatusForSpecificPatient";
        private const string SEL_TXPLANS_PATID = "LoadTXPlansForSpecificPatient";
        private const string SELBY_STATUS = "LoadAllByStatus";
        private const string SELBY_CLAIMID = "LoadByClaimId";
        private const string SELBY_PREAUTHID = "LaodByPreAuthId";
        private const string SELBY_GUARID = "LoadByGuarId";
        private const string SELBY_FAMILY_ONDATE_COMPLETED_AND_TXPLANED = "LoadCompletedAndTxplanedForFamilyOnDate";

        /// <summary>
        /// Backing fields for the mapped properties; Clone writes them one by one, so a field added
        /// here also needs a line in Clone to survive cloning.
        /// </summary>
        private int _patientId;
        private int _procedureId;
        private int _guarantorId;

        private EChartStatus _chartStatus;
        private EPreAuthStatus _authStatus;
        private DateTime _date;
        private int _procCodeId;
        private int _preAuthId;
        private int _claimId;
        /// <summary>
        /// Backs TxCaseVistNumber, which maps to the ProcLogOrder column.
        /// </summary>
        private byte _orderX;
        private byte _procedureClass;
        private string _providerId;
        private bool _history;
        private EPreAuthStatus _authStatus2;
        private decimal _amount;
        private decimal _prInsPaidAmt;
        private decimal _scInsPaidAmt;
        private decimal _prPreAuthAmt;
        private DateTime _createDate;
        /// <summary>
        /// The ScPreAuthAmount value is stored as two columns: whole dollars in this Int16 and
        /// cents in _scPreAuthCents.
        /// </summary>
        private Int16 _scPreAuthDollars;
        private bool _paintFlag;
        private byte _scPreAuthCents;
        private decimal _materialCost, _labExpense;
        private ECDAReason _cDAReason;
        private ECDALabCode _cDALabCode, _cDALabCode2;
        private ERallatoToothNumber _rangeStart, _rangeEnd;
        /// <summary>
        /// ASCII bytes of the surface string; stays null until SurfaceArray is read, which
        /// allocates 20 zero bytes, or until Surface or SurfaceArray is assigned.
        /// </summary>
        private byte[] _surface;
        private byte _mesial;
        private bool _occlusal, _distal, _lingual, _facial, _classFive;
        private DateTime _tpDate;
        private bool _procHasMedXCode;
        /// <summary>
        /// Low byte of SurfaceRestorationFlags; _SR_FlagEx holds the remaining bits, and that
        /// property joins and splits the two.
        /// </summary>
        private byte _sR;
        private bool _donotBillIns;
        private bool _diagnostic;
        private int _referralId;
        private int _SR_FlagEx;
        private EProviderReferralType _referralType;
        private int _txCaseId, _txCaseColor;
        private short _txCasePosition;
        private byte _workStartAndCompleteDatesRequired;
        private DateTime _startedOnDate;
        private DateTime _completedOnDate;
        private decimal _orphanPrimInsAmt;
        private decimal _orphanSecInsAmt;
        private string _checkNumber;
        private bool _isDorroRix;
        private bool _donotSetLastVisit;
        private decimal _labFee2;
        private bool _applyToPaymentAgreement;

        /// <summary>
        /// Cached note for this procedure; null means not yet loaded, and ProcedureId changes and
        /// successful Load calls reset it so the next read fetches the note for the current key.
        /// </summary>
        private ProgressNoteRecord _procedureNote;
        #endregion

        #region constructors

        /// <summary>
        /// Creates an empty, unloaded record; Clone starts from one and copies fields into it.
        /// </summary>
        public ProcedureRecord()
        {
        }

        /// <summary>
        /// Loads the row with this ProcedureId, passing no connection.
        /// </summary>
        public ProcedureRecord(int procedureId)
        {
            this.Load<ProcedureRecord>(procedureId);
        }

        /// <summary>
        /// Loads the row through the caller's connection.
        /// </summary>
        public ProcedureRecord(Rallato.Persist.Common.IConnection con, int procedureId)
        {
            this.Load<ProcedureRecord>(procedureId, con);
        }

        /// <summary>
        /// Loads the row and then its note through the same connection, so a caller reading Note
        /// next avoids the separate lookup Note would otherwise make with no connection given.
        /// </summary>
        public ProcedureRecord(Rallato.Persist.Common.IConnection con, int procedureId, bool tryToLoadNote)
        {
            this.Load<ProcedureRecord>(procedureId, con);
            this.LoadNote(con);
        }

        #endregion

        #region public properties

        /// <summary>
        /// PatId is the column LoadForSpecificPatient, LoadByChartSatusForSpecificPatient and
        /// LoadTXPlansForSpecificPatient filter on.
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatientId
        {
            get
            {
                return _patientId;
            }
            set
            {
                // Pattern shared by the mapped setters: only a different value sets Dirty, so
                // re-assigning values already held keeps the record clean.
                if (_patientId != value)
                {
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        /// <summary>
        /// Auto-numbered key of the row; the same value is the key its note is loaded by.
        /// </summary>
        [ColumnMapping("ProcId")]
        [AutoNumber]
        public int ProcedureId
        {
            get
            {
                return _procedureId;
            }
            set
            {
                if (_procedureId != value)
                {
                    // The cached note belongs to the old id, so it is dropped; the next Note read
                    // or LoadNote call loads the note for the new id.
                    if (_procedureNote != null)
                    {
                        _procedureNote = null;
                    }
                    // Sets KeyValueChanged as well as Dirty, as NoteId does for the note.
                    KeyValueChanged = true;
                    Dirty = true;
                    _procedureId = value;
                }
            }
        }

        /// <summary>
        /// GuarId is the column LoadAllByGuarId and LoadComletedAndTxPlannedForFamilyOnDate filter
        /// on.
        /// </summary>
        [ColumnMapping("GuarId")]
        public int GuarantorId
        {
            get
            {
                return _guarantorId;
            }
            set
            {
                if (_guarantorId != value)
                {
                    Dirty = true;
                    _guarantorId = value;
                }
            }
        }

        /// <summary>
        /// Compared by the status filters and by IsExistingWork; LoadByChartStatusForPatient and
        /// LoadAllByChartStatus pass values of this enum as filter parameters.
        /// </summary>
        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus
        {
            get
            {
                return _chartStatus;
            }
            set
            {
                if (_chartStatus != value)
                {
                    Dirty = true;
                    _chartStatus = value;
                }
            }
        }

        [ColumnMapping("AuthStatus")]
        public EPreAuthStatus AuthStatus
        {
            get
            {
                return _authStatus;
            }
            set
            {
                if (_authStatus != value)
                {
                    Dirty = true;
                    _authStatus = value;
                }
            }
        }

        [ColumnMapping("ProcDate")]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (_date != value)
                {
                    Dirty = true;
                    _date = value;
                }
            }
        }

        [ColumnMapping("ProcCodeId")]
        public int ProcCodeId
        {
            get
            {
                return _procCodeId;
            }
            set
            {
                if (_procCodeId != value)
                {
                    Dirty = true;
                    _procCodeId = value;
                }
            }
        }

        /// <summary>
        /// Mapped to PreauthId, the column LoadAllByPreAuthId filters on.
        /// </summary>
        [ColumnMapping("PreauthId")]
        public int PreAuthId
        {
            get
            {
                return _preAuthId;
            }
            set
            {
                if (_preAuthId != value)
                {
                    Dirty = true;
                    _preAuthId = value;
                }
            }
        }

        /// <summary>
        /// The column LoadAllByClaimId filters on.
        /// </summary>
        [ColumnMapping("ClaimId")]
        public int ClaimId
        {
            get
            {
                return _claimId;
            }
            set
            {
                if (_claimId != value)
                {
                    Dirty = true;
                    _claimId = value;
                }
            }
        }

        [ColumnMapping("procLogClass")]
        public byte ProcedureClass
        {
            get
            {
                return _procedureClass;
            }
            set
            {
                if (_procedureClass != value)
                {
                    Dirty = true;
                    _procedureClass = value;
                }
            }
        }

        [ColumnMapping("ProcLogOrder")]
        public byte TxCaseVistNumber
        {
            get
            {
                return _orderX;
            }
            set
            {
                if (_orderX != value)
                {
                    Dirty = true;
                    _orderX = value;
                }
            }
        }

        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get
            {
                return _providerId;
            }
            set
            {
                if (_providerId != value)
                {
                    Dirty = true;
                    _providerId = value;
                }
            }
        }

        [ColumnMapping("History")]
        public bool History
        {
            get
            {
                return _history;
            }
            set
            {
                if (_history != value)
                {
                    Dirty = true;
                    _history = value;
                }
            }
        }

        [ColumnMapping("AuthStatus2")]
        public EPreAuthStatus AuthStatus2
        {
            get
            {
                return _authStatus2;
            }
            set
            {
                if (_authStatus2 != value)
                {
                    Dirty = true;
                    _authStatus2 = value;
                }
            }
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                if (_amount != value)
                {
                    Dirty = true;
                    _amount = value;
                }
            }
        }

        [ColumnMapping("AmtPrimInsPaid")]
        public decimal PrInsPaidAmt
        {
            get
            {
                return _prInsPaidAmt;
            }
            set
            {
                if (_prInsPaidAmt != value)
                {
                    Dirty = true;
                    _prInsPaidAmt = value;
                }
            }
        }

        [ColumnMapping("AmtSecInsPaid")]
        public decimal ScInsPaidAmt
        {
            get
            {
                return _scInsPaidAmt;
            }
            set
            {
                if (_scInsPaidAmt != value)
                {
                    Dirty = true;
                    _scInsPaidAmt = value;
                }
            }
        }

        [ColumnMapping("AmtPreauth")]
        public decimal PrPreAuthAmt
        {
            get
            {
                return _prPreAuthAmt;
            }
            set
            {
                if (_prPreAuthAmt != value)
                {
                    Dirty = true;
                    _prPreAuthAmt = value;
                }
            }
        }

        [ColumnMapping("CreateDate")]
        public DateTime CreateDate
        {
            get
            {
                return _createDate;
            }
            set
            {
                if (_createDate != value)
                {
                    Dirty = true;
                    _createDate = value;
                }
            }
        }

        /// <summary>
        /// Not mapped to a column; it is computed as ScPreAuthDollars plus ScPreAuthCents / 100, so
        /// 125 dollars and 40 cents read back as 125.40.
        /// </summary>
        public decimal ScPreAuthAmount
        {
            get
            {
                decimal amt = (decimal)ScPreAuthDollars;
                if (ScPreAuthCents != 0)
                    amt += ((decimal)ScPreAuthCents / 100);

                return amt;
            }
            // The setter splits the value: 125.40 truncates to 125 for the dollars, then (125.40 -
            // 125) * 100 = 40 becomes the cents. Dollars are stored first because the cents step
            // subtracts the new ScPreAuthDollars. Convert.ToByte rounds a fractional cents value
            // to the nearest whole number, ties to even, so 125.405 gives 40 cents. Each part goes
            // through its own setter, so only a part that changes sets Dirty.
            set
            {
                // Convert.ToInt16 throws OverflowException for whole parts outside -32768 to
                // 32767.
                ScPreAuthDollars = Convert.ToInt16(decimal.Truncate(value));
                // For a negative value with a fraction, such as -3.25, the dollars become -3 and
                // this step gives -25, which Convert.ToByte rejects with an OverflowException.
                ScPreAuthCents = Convert.ToByte((value - ScPreAuthDollars) * 100);
            }
        }

        /// <summary>
        /// Whole-dollar part of ScPreAuthAmount, limited to the Int16 range.
        /// </summary>
        [ColumnMapping("AmtSecPreauthDollar")]
        public Int16 ScPreAuthDollars
        {
            get
            {
                return _scPreAuthDollars;
            }
            set
            {
                if (_scPreAuthDollars != value)
                {
                    Dirty = true;
                    _scPreAuthDollars = value;
                }
            }
        }
        
        [ColumnMapping("PaintFlag")]
        public bool PaintFlag
        {
            get
            {
                return _paintFlag;
            }
            set
            {
                if (_paintFlag != value)
                {
                    Dirty = true;
                    _paintFlag = value;
                }
            }
        }

        /// <summary>
        /// Cents part of ScPreAuthAmount; the getter there divides it by 100.
        /// </summary>
        [ColumnMapping("AmtSecPreauthCents")]
        public byte ScPreAuthCents
        {
            get
            {
                return _scPreAuthCents;
            }
            set
            {
                if (_scPreAuthCents != value)
                {
                    Dirty = true;
                    _scPreAuthCents = value;
                }
            }

        }

        [ColumnMapping("MaterialCost")]
        public decimal MaterialCost
        {
            get { return _materialCost; }
            set
            {
                if (_materialCost != value)
                {
                    Dirty = true;
                    _materialCost = value;
                }
            }
        }

        [ColumnMapping("LabExpense")]
        public decimal LabExpense
        {
            get { return _labExpense; }
            set
            {
                if (_labExpense != value)
                {
                    Dirty = true;
                    _labExpense = value;
                }
            }
        }

        [ColumnMapping("LabFee2")]
        public decimal LabFee2
        {
            get { return _labFee2; }
            set
            {
                if (_labFee2 != value)
                {
                    Dirty = true;
                    _labFee2 = value;
                }
            }
        }

        [ColumnMapping("cdalabcode2")]
        public ECDALabCode CDALabCode2
        {
            get { return _cDALabCode2; }
            set
            {
                if (_cDALabCode2 != value)
                {
                    Dirty = true;
                    _cDALabCode2 = value;
                }
            }
        }

        [ColumnMapping("CDAReason")]
        public ECDAReason CDAReason
        {
            get { return _cDAReason; }
            set
            {
                if (_cDAReason != value)
                {
                    Dirty = true;
                    _cDAReason = value;
                }
            }
        }

        [ColumnMapping("CDALabCode")]
        public ECDALabCode CDALabCode
        {
            get { return _cDALabCode; }
            set
            {
                if (_cDALabCode != value)
                {
                    Dirty = true;
                    _cDALabCode = value;
                }
            }
        }

        [ColumnMapping("ToothRangeStart")]
        public ERallatoToothNumber RangeStart
        {
            get { return _rangeStart; }
            set
            {
                if (_rangeStart != value)
                {
                    Dirty = true;
                    _rangeStart = value;
                }
            }
        }

        [ColumnMapping("ToothRangeEnd")]
        public ERallatoToothNumber RangeEnd
        {
            get { return _rangeEnd; }
            set
            {
                if (_rangeEnd != value)
                {
                    Dirty = true;
                    _rangeEnd = value;
                }
            }
        }

        /// <summary>
        /// Raw column bytes. The getter allocates a 20-byte zero-filled array when none is held,
        /// without setting Dirty, so merely reading it on a fresh record changes what Surface
        /// returns from null to an empty string.
        /// </summary>
        [ColumnMapping("SurfaceString")]
        public byte[] SurfaceArray
        {
            get
            {
                if (_surface == null)
                    _surface = new byte[20];
                return _surface;
            }
            set
            {
                // Compares array references, not contents: assigning another array with the same
                // bytes sets Dirty, while editing the elements of the returned array in place does
                // not.
                if (_surface != value)
                {
                    Dirty = true;
                    _surface = value;
                }
            }
        }

        /// <summary>
        /// Text view of the same bytes: decoded as ASCII with trailing NUL padding trimmed, so a
        /// 20-byte array holding "ABC" followed by zeros reads back as "ABC"; with no array it
        /// returns null.
        /// </summary>
        public string Surface
        {
            get
            {
                if (_surface == null)
                    return null;

                ASCIIEncoding encoding = new ASCIIEncoding();
                return encoding.GetString(_surface).TrimEnd(new char[] { '\0' });
            }
            set
            {
                if (_surface == null || _surface.ToString() != value)
                {
                    Dirty = true;
                    // Assigning encodes the string as ASCII without padding, so the stored array
                    // is exactly as long as the string rather than 20 bytes; ASCIIEncoding turns
                    // characters outside ASCII into '?', and null clears the array.
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    if (value == null)
                        _surface = null;
                    else
                        _surface = encoding.GetBytes(value);
                }
            }
        }

        [ColumnMapping("SurfM")]
        public byte Mesial
        {
            get { return _mesial; }
            set
            {
                if (_mesial != value)
                {
                    Dirty = true;
                    _mesial = value;
                }
            }
        }

        [ColumnMapping("SurfO")]
        public bool Occlusal
        {
            get { return _occlusal; }
            set
            {
                if (_occlusal != value)
                {
                    Dirty = true;
                    _occlusal = value;
                }
            }
        }

        [ColumnMapping("SurfD")]
        public bool Distal
        {
            get { return _distal; }
            set
            {
                if (_distal != value)
                {
                    Dirty = true;
                    _distal = value;
                }
            }
        }

        [ColumnMapping("SurfL")]
        public bool Lingual
        {
            get { return _lingual; }
            set
            {
                if (_lingual != value)
                {
                    Dirty = true;
                    _lingual = value;
                }
            }
        }

        [ColumnMapping("SurfF")]
        public bool Facial
        {
            get { return _facial; }
            set
            {
                if (_facial != value)
                {
                    Dirty = true;
                    _facial = value;
                }
            }
        }

        [ColumnMapping("Surf5")]
        public bool ClassFive
        {
            get { return _classFive; }
            set
            {
                if (_classFive != value)
                {
                    Dirty = true;
                    _classFive = value;
                }
            }
        }

        [ColumnMapping("InvalidAsOfFlagsTpDate")]
        public DateTime TpDate
        {
            get { return _tpDate; }
            set
            {
                if (_tpDate != value)
                {
                    Dirty = true;
                    _tpDate = value;
                }
            }
        }

        [ColumnMapping("MedProcType")]
        public bool ProcHasMedXCode
        {
            get
            {
                return _procHasMedXCode;
            }

            set
            {
                if (_procHasMedXCode != value)
                {
                    Dirty = true;
                    _procHasMedXCode = value;
                }
            }
        }

        /// <summary>
        /// Direct access to the low-byte part of SurfaceRestorationFlags as stored in SRFlag;
        /// setting it changes what that property reads.
        /// </summary>
        [ColumnMapping("SRFlag")]
        public byte DO_NOT_USE_THIS_SR
        {
            get
            {
                return _sR;
            }

            set
            {
                if (_sR != value)
                {
                    Dirty = true;
                    _sR = value;
                }
            }
        }

        [ColumnMapping("DoNotBillInsFlag")]
        public bool DonotBillIns
        {
            get
            {
                return _donotBillIns;
            }

            set
            {
                if (_donotBillIns != value)
                {
                    Dirty = true;
                    _donotBillIns = value;
                }
            }
        }

        [ColumnMapping("Diag")]
        public bool Diagnostic
        {
            get
            {
                return _diagnostic;
            }

            set
            {
                if (_diagnostic != value)
                {
                    Dirty = true;
                    _diagnostic = value;
                }
            }
        }

        [ColumnMapping("RefId")]
        public int ReferralId
        {
            get
            {
                return _referralId;
            }

            set
            {
                if (_referralId != value)
                {
                    Dirty = true;
                    _referralId = value;
                }
            }
        }

        [ColumnMapping("RefType")]
        public EProviderReferralType ReferralType
        {
            get
            {
                return _referralType;
            }

            set
            {
                if (_referralType != value)
                {
                    Dirty = true;
                    _referralType = value;
                }
            }
        }

        /// <summary>
        /// Direct access to the upper part stored in SRFlagEx; any low-byte bits set here are ORed
        /// into SurfaceRestorationFlags as well.
        /// </summary>
        [ColumnMapping("SRFlagEx")]
        public int DO_NOT_USE_THIS_SR_FlagEx
        {
            get
            {
                return _SR_FlagEx;
            }

            set
            {
                if (_SR_FlagEx != value)
                {
                    Dirty = true;
                    _SR_FlagEx = value;
                }
            }
        }

        [ColumnMapping("TxCaseId")]
        public int TxCaseId
        {
            get
            {
                return _txCaseId;
            }

            set
            {
                if (_txCaseId != value)
                {
                    Dirty = true;
                    _txCaseId = value;
                }
            }
        }

        [ColumnMapping("TxCaseIndex")]
        public short TxCasePosition
        {
            get
            {
                return _txCasePosition;
            }

            set
            {
                if (_txCasePosition != value)
                {
                    Dirty = true;
                    _txCasePosition = value;
                }
            }
        }

        [ColumnMapping("StartCompDateReq")]
        public byte WorkStartAndCompleteDatesRequired
        {
            get
            {
                return _workStartAndCompleteDatesRequired;
            }
            set
            {
                if (_workStartAndCompleteDatesRequired != value)
                {
                    Dirty = true;
                    _workStartAndCompleteDatesRequired = value;
                }
            }
        }

        [ColumnMapping("startdate")]
        public DateTime WorkStartedDate
        {
            get { return _startedOnDate; }
            set
            {
                if (_startedOnDate != value)
                {
                    Dirty = true;
                    _startedOnDate = value;
                }
            }
        }

        [ColumnMapping("CompletionDate")]
        public DateTime WorkCompletedDate
        {
            get { return _completedOnDate; }
            set
            {
                if (_completedOnDate != value)
                {
                    Dirty = true;
                    _completedOnDate = value;
                }
            }
        }

        [ColumnMapping("primestoverride4orphaned")]
        public decimal OrphanPrimInsAmt
        {
            get
            {
                return _orphanPrimInsAmt;
            }
            set
            {
                if (_orphanPrimInsAmt != value)
                {
                    Dirty = true;
                    _orphanPrimInsAmt = value;
                }
            }
        }

        [ColumnMapping("secestoverride4orphaned")]
        public decimal OrphanSecInsAmt
        {
            get
            {
                return _orphanSecInsAmt;
            }
            set
            {
                if (_orphanSecInsAmt != value)
                {
                    Dirty = true;
                    _orphanSecInsAmt = value;
                }
            }
        }

        [ColumnMapping("appliedtopa")]
        public bool ApplyToPaymentAgreement
        {
            get
            {
                return _applyToPaymentAgreement;
            }
            set
            {
                if (_applyToPaymentAgreement != value)
                {
                    Dirty = true;
                    _applyToPaymentAgreement = value;
                }
            }
        }

        [ColumnMapping("CheckNum")]
        public string CheckNumber
        {
            get
            {
                return _checkNumber;
            }
            set
            {
                if (_checkNumber != value)
                {
                    Dirty = true;
                    _checkNumber = value;
                }
            }
        }

        [ColumnMapping("IsDorroRix")]
        public bool IsDorroRix
        {
            get
            {
                return _isDorroRix;
            }
            set
            {
                if (_isDorroRix != value)
                {
                    Dirty = true;
                    _isDorroRix = value;
                }
            }
        }

        [ColumnMapping("DoNotSetLastVisit")]
        public bool DoNotSetLastVisit
        {
            get
            {
                return _donotSetLastVisit;
            }
            set
            {
                if (_donotSetLastVisit != value)
                {
                    Dirty = true;
                    _donotSetLastVisit = value;
                }
            }
        }

        /// <summary>
        /// True only for the two existing-work chart statuses; computed, not mapped to a column.
        /// </summary>
        public bool IsExistingWork
        {
            get
            {
                return (ChartStatus == EChartStatus.Existing ||
                        ChartStatus == EChartStatus.ExistingByCarrier);
            }
        }

        /// <summary>
        /// Read-only; the first read loads the note with no connection passed, and later reads
        /// return the cached note's text until ProcedureId changes or a Load succeeds.
        /// </summary>
        public string Note
        {
                get
            {
                LoadNote(null);
                return _procedureNote.Text;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Builds the note only when none is cached, so a note already loaded, or set by
        /// LoadProgressNotes or Clone, is kept whatever connection is given.
        /// </summary>
        public void LoadNote(Rallato.Persist.Common.IConnection con)
        {
            if (_procedureNote == null)
                _procedureNote = new ProgressNoteRecord(ProcedureId, con);
        }

        /// <summary>
        /// Convenience overload that passes a null connection to the filter loader.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadAllForPatient(int patientId)
        {
            return LoadAllForPatient (null, patientId);
        }

        /// <summary>
        /// Runs LoadForSpecificPatient with patientId as its one parameter.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadAllForPatient(Rallato.Persist.Core.Connection con, int patientId)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }

        /// <summary>
        /// Values go in placeholder order, patient first then status, to match "PatId = ? AND
        /// ChartStatus = ?"; swapping them would bind each value to the other column.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadByChartStatusForPatient
            (Rallato.Persist.Core.Connection con, int patientId, EChartStatus estatus)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SELBY_CHARTSTATUS_PATID,
                new object[] { patientId, estatus });
        }

        /// <summary>
        /// The filter fixes the set of chart statuses, so only patientId is passed.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadAllTxPlansForPatient(Rallato.Persist.Core.Connection con, int patientId)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SEL_TXPLANS_PATID, patientId);
        }

        /// <summary>
        /// Returns every row with this chart status across all patients.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadAllByChartStatus(Rallato.Persist.Core.Connection con, 
            EChartStatus chartStatus)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SELBY_STATUS, chartStatus);
        }

        /// <summary>
        /// This loader and LoadAllByPreAuthId take the interface connection type, while the other
        /// loaders take a Core Connection.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadAllByClaimId(Persist.Common.IConnection con, int claimId)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SELBY_CLAIMID, claimId);
        }

        public static EntityCollection<ProcedureRecord> LoadAllByPreAuthId(Persist.Common.IConnection con, int preAuthId)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SELBY_PREAUTHID, preAuthId);
        }

        public static EntityCollection<ProcedureRecord> LoadAllByGuarId(Rallato.Persist.Core.Connection con, int GuarId)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(con, SELBY_GUARID, GuarId);
        }

        /// <summary>
        /// Guarantor then date, in the order of "GuarId = ? AND procdate = ?"; the date is matched
        /// by equality against the procdate column.
        /// </summary>
        public static EntityCollection<ProcedureRecord> LoadComletedAndTxPlannedForFamilyOnDate
            (Rallato.Persist.Core.Connection connection, int guaranorId, DateTime procedureDate)
        {
            return EntityCollection<ProcedureRecord>.LoadByFilter(connection, SELBY_FAMILY_ONDATE_COMPLETED_AND_TXPLANED, new object[] { guaranorId, procedureDate });
        }

        /// <summary>
        /// Fills the note cache of many records in one pass over one connection instead of each
        /// record making its own lookup through Note. Records that already hold a note are skipped,
        /// and the method returns true on every path that does not throw.
        /// </summary>
        public static bool LoadProgressNotes(Rallato.Persist.Core.Connection con, EntityCollection<ProcedureRecord> procedureCollection)
        {
            // With no connection supplied, a new one is created from a Manager here, used for
            // the whole loop and disposed when the method returns.
            using Rallato.Persist.Core.Connection ownConnection = con == null ? new Persist.Core.Manager().CreateConnection() : null;
            con = con ?? ownConnection;

            foreach (ProcedureRecord record in procedureCollection)
            {
                if (record._procedureNote == null)
                {
                    // GetEntity takes the procedure id as the note key, the same pairing the
                    // ProgressNoteRecord constructor uses.
                    record._procedureNote = con.GetEntity<ProgressNoteRecord>(record.ProcedureId);
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the note cache only when the base load reports success, so the next Note read
        /// fetches the note for the newly loaded key; a failed load keeps whatever was cached.
        /// </summary>
        public override bool Load<T>(object[] keyValues, Rallato.Persist.Common.IConnection con = null)
        {
            bool response = base.Load<T>(keyValues, con);
            if (response)
            {
                _procedureNote = null;
            }

            return response;
        }

        /// <summary>
        /// Flags split over two columns: SRFlag holds bits 0 to 7 and SRFlagEx the bits above them.
        /// </summary>
        public ESurfaceRestorationFlags SurfaceRestorationFlags
        {
            get
            {
                // Reading ORs both parts: with _sR = 0x05 and _SR_FlagEx = 0x0300 the result is
                // 0x0305.
                return (ESurfaceRestorationFlags)(_sR | _SR_FlagEx);
            }

            set
            {
                // Dirty is set on every assignment, even one that stores the same flags.
                Dirty = true;
                // Writing 0x0305 stores 0x05 here and 0x0300 in _SR_FlagEx, since ~0xff clears the
                // low byte of the upper part; reading back yields 0x0305.
                _sR = (byte)((int)value & 0xff);
                _SR_FlagEx = ((int)value & ~0xff);
            }
        }

        /// <summary>
        /// Builds an XML fragment with the procedure id, proctype C and the completion date as
        /// year-month-day; month and day are not zero-padded and the time of day is dropped. Only
        /// numbers are inserted, so nothing needs XML escaping.
        /// </summary>
        public string GetXMLForSetComplete(DateTime completionDate)
        {
            return String.Format("<Procedure><ProcId>{0}</ProcId><proctype>C</proctype>",
                ProcedureId) +
                String.Format("<date>{0}-{1}-{2}</date></Procedure>",
                    completionDate.Year, completionDate.Month, completionDate.Day);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Produces a separate record for the same row by copying each backing field directly, so
        /// no setter runs and the change flags end up as copied at the end.
        /// </summary>
        public object Clone()
        {
            ProcedureRecord newRecord = new ProcedureRecord();
            newRecord._patientId = this._patientId;
            newRecord._procedureId = this._procedureId;
            newRecord._guarantorId = this._guarantorId;
            newRecord._chartStatus = this._chartStatus;
            newRecord._authStatus = this._authStatus;
            newRecord._date = this._date;
            newRecord._procCodeId = this._procCodeId;
            newRecord._preAuthId = this._preAuthId;
            newRecord._claimId = this._claimId;
            newRecord._orderX = this._orderX;
            newRecord._providerId = this._providerId;
            newRecord._history = this._history;
            newRecord._authStatus2 = this._authStatus2;
            newRecord._amount = this._amount;
            newRecord._prInsPaidAmt = this._prInsPaidAmt;
            newRecord._scInsPaidAmt = this._scInsPaidAmt;
            newRecord._prPreAuthAmt = this._prPreAuthAmt;
            newRecord._createDate = this._createDate;
            newRecord._scPreAuthDollars = this._scPreAuthDollars;
            newRecord._paintFlag = this._paintFlag;
            newRecord._scPreAuthCents = this._scPreAuthCents;
            newRecord._materialCost = this._materialCost;
            newRecord._labExpense = this._labExpense;
            newRecord._cDAReason = this._cDAReason;
            newRecord._cDALabCode = this._cDALabCode;
            newRecord._rangeStart = this._rangeStart;
            newRecord._rangeEnd = this._rangeEnd;
            // The surface array is assigned by reference, so both records share it; writing its
            // elements through SurfaceArray on one shows in the other until either assigns a new
            // array.
            newRecord._surface = this._surface;
            newRecord._mesial = this._mesial;
            newRecord._occlusal = this._occlusal;
            newRecord._distal = this._distal;
            newRecord._lingual = this._lingual;
            newRecord._facial = this._facial;
            newRecord._classFive = this._classFive;
            newRecord._tpDate = this._tpDate;
            newRecord._procHasMedXCode = this._procHasMedXCode;
            newRecord._sR = this._sR;
            newRecord._donotBillIns = this._donotBillIns;
            newRecord._diagnostic = this._diagnostic;
            newRecord._referralId = this._referralId;
            newRecord._SR_FlagEx = this._SR_FlagEx;
            newRecord._referralType = this._referralType;
            newRecord._txCaseId = this._txCaseId;
            newRecord._txCaseColor = this._txCaseColor;
            newRecord._txCasePosition = this._txCasePosition;
            newRecord._procedureClass = this._procedureClass;
            newRecord._cDALabCode2 = this._cDALabCode2;
            newRecord._labFee2 = this._labFee2;
            newRecord._workStartAndCompleteDatesRequired = this._workStartAndCompleteDatesRequired;
            newRecord._startedOnDate = this._startedOnDate;
            newRecord._completedOnDate = this._completedOnDate;
            newRecord._orphanPrimInsAmt = this._orphanPrimInsAmt;
            newRecord._orphanSecInsAmt = this._orphanSecInsAmt;
            newRecord._checkNumber = this._checkNumber;
            newRecord._isDorroRix = this._isDorroRix;
            newRecord._donotSetLastVisit = this._donotSetLastVisit;
            newRecord._applyToPaymentAgreement = this._applyToPaymentAgreement;
            // The note is cloned rather than shared, so editing the copy's note leaves the
            // original's untouched; with no cached note the copy loads its own on the first Note
            // read.
            if (this._procedureNote != null)
                newRecord._procedureNote = (ProgressNoteRecord)this._procedureNote.Clone();
            // Flags are copied last so the clone reports the same unsaved state as the original.
            newRecord.Dirty = this.Dirty;
            newRecord.KeyValueChanged = this.KeyValueChanged;
            return newRecord;
        }

        #endregion
    }
}
