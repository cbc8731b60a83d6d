/*
 * Maps one row of the Claim table onto a Persistent object that tracks its own changes. Each
 * property setter writes its backing field and raises Dirty only when the new value differs, and
 * the key property also raises KeyValueChanged. The constructors that take a claim id fill the
 * object through the base Load. The public Insert overloads throw, so a new row is written only
 * through SavePaymentPlanClaimRecordOnly, which validates and then calls the base Insert directly.
 * The validation overrides return the base class result unchanged.
 */
using System;
using Rallato.Common.Claims;
using Rallato.Persist;

namespace Rallato.PORep.Claims
{
    /// <summary>
    /// The table name here and each property's ColumnMapping string are what link this class to its
    /// columns. The C# property names play no part in that link, for example ProvId maps to
    /// "Provid" and EmployerId to "Empid".
    /// </summary>
    [TableMapping("Claim")]
    public class FullClaimRecord : Persistent
    {
        /// <summary>
        /// Leaves every field at its default and runs no setter, so Dirty is not raised. Ints and
        /// decimals start at 0, strings at null, DateTimes at DateTime.MinValue, and InsType at the
        /// enum value 0.
        /// </summary>
        public FullClaimRecord() { }
        /// <summary>
        /// Fills this instance from the stored claim with the given id, using the caller's
        /// connection.
        /// </summary>
        public FullClaimRecord(int claimid, Rallato.Persist.Common.IConnection con)
        {
            // The generic argument names this class, so Load reads into the mappings declared
            // below.
            Load<FullClaimRecord>(claimid, con);
        }

        /// <summary>
        /// Same load as the two-argument constructor, but null is passed where a connection is
        /// expected.
        /// </summary>
        public FullClaimRecord(int claimid) { Load<FullClaimRecord>(claimid, null); }

        byte _claimtype;
        /// <summary>
        /// Every mapped property below follows this pattern. The field changes and Dirty is set
        /// only on a real difference, so assigning ClaimType 3 when it already holds 3 leaves Dirty
        /// as it was. No setter here ever clears Dirty.
        /// </summary>
        [ColumnMapping("Claimtype")] public byte ClaimType { get { return _claimtype; } set { if (_claimtype != value) { Dirty = true; _claimtype = value; } } }

        byte _status;
        [ColumnMapping("Status")] public byte Status { get { return _status; } set { if (_status != value) { Dirty = true; _status = value; } } }

        /// <summary>
        /// Backing field for the key, kept separate so the setter can tell a real key change from a
        /// repeated assignment.
        /// </summary>
        int _claimid;
        /// <summary>
        /// ClaimId is marked AutoNumber and is the only property whose setter also raises
        /// KeyValueChanged. Changing it from 0 to 42 sets both flags, while setting 42 again sets
        /// neither.
        /// </summary>
        [ColumnMapping("Claimid")]
        [AutoNumber]
        public int ClaimId { get { return _claimid; } set { if (_claimid != value) { KeyValueChanged = true; Dirty = true; _claimid = value; } } }

        int _patid;
        [ColumnMapping("Patid")] public int PatId { get { return _patid; } set { if (_patid != value) { Dirty = true; _patid = value; } } }

        int _guarid;
        [ColumnMapping("Guarid")] public int GuarId { get { return _guarid; } set { if (_guarid != value) { Dirty = true; _guarid = value; } } }

        int _inspartyid;
        [ColumnMapping("Inspartyid")] public int InsPartyId { get { return _inspartyid; } set { if (_inspartyid != value) { Dirty = true; _inspartyid = value; } } }

        int _insid;
        [ColumnMapping("Insid")] public int InsId { get { return _insid; } set { if (_insid != value) { Dirty = true; _insid = value; } } }

        int _empid;
        [ColumnMapping("Empid")] public int EmployerId { get { return _empid; } set { if (_empid != value) { Dirty = true; _empid = value; } } }

        int _claiminfid;
        [ColumnMapping("Claiminfid")] public int ClaimInfId { get { return _claiminfid; } set { if (_claiminfid != value) { Dirty = true; _claiminfid = value; } } }

        /// <summary>
        /// Strings are compared with !=, which in C# compares contents. A different instance
        /// holding the same text does not mark the record dirty, but null to "" does.
        /// </summary>
        string _provid;
        [ColumnMapping("Provid")] public string ProvId { get { return _provid; } set { if (_provid != value) { Dirty = true; _provid = value; } } }

        /// <summary>
        /// DateTime != compares ticks only and ignores Kind. A Local and a Utc value with the same
        /// ticks count as equal and leave Dirty unchanged.
        /// </summary>
        DateTime _datesent;
        [ColumnMapping("Datesent")] public DateTime DateSent { get { return _datesent; } set { if (_datesent != value) { Dirty = true; _datesent = value; } } }

        DateTime _tracerdate;
        [ColumnMapping("Tracerdate")] public DateTime TracerDate { get { return _tracerdate; } set { if (_tracerdate != value) { Dirty = true; _tracerdate = value; } } }

        DateTime _onholddate;
        [ColumnMapping("Onholddate")] public DateTime OnHoldDate { get { return _onholddate; } set { if (_onholddate != value) { Dirty = true; _onholddate = value; } } }

        DateTime _resentdate;
        [ColumnMapping("Resentdate")] public DateTime ResentDate { get { return _resentdate; } set { if (_resentdate != value) { Dirty = true; _resentdate = value; } } }

        DateTime _datereceived;
        [ColumnMapping("Datereceived")] public DateTime DateReceived { get { return _datereceived; } set { if (_datereceived != value) { Dirty = true; _datereceived = value; } } }

        DateTime _dateofclaim;
        [ColumnMapping("Dateofclaim")] public DateTime DateOfClaim { get { return _dateofclaim; } set { if (_dateofclaim != value) { Dirty = true; _dateofclaim = value; } } }

        /// <summary>
        /// Decimal equality is numeric, so setting 1.00m over a stored 1.0m is not a change. The
        /// field then keeps its old scale of 1.0m.
        /// </summary>
        decimal _est;
        [ColumnMapping("Est")] public decimal Est { get { return _est; } set { if (_est != value) { Dirty = true; _est = value; } } }

        decimal _totalbilled;
        [ColumnMapping("Totalbilled")] public decimal TotalBilled { get { return _totalbilled; } set { if (_totalbilled != value) { Dirty = true; _totalbilled = value; } } }

        decimal _itemtotal;
        [ColumnMapping("Itemtotal")] public decimal ItemTotal { get { return _itemtotal; } set { if (_itemtotal != value) { Dirty = true; _itemtotal = value; } } }

        decimal _totalreceived;
        [ColumnMapping("Totalreceived")] public decimal TotalReceived { get { return _totalreceived; } set { if (_totalreceived != value) { Dirty = true; _totalreceived = value; } } }

        int _insuredid;
        [ColumnMapping("Insuredid")] public int InsuredId { get { return _insuredid; } set { if (_insuredid != value) { Dirty = true; _insuredid = value; } } }

        int _rptrecordid;
        [ColumnMapping("Rptrecordid")] public int RptRecordId { get { return _rptrecordid; } set { if (_rptrecordid != value) { Dirty = true; _rptrecordid = value; } } }

        byte _insflags;
        [ColumnMapping("Insflags")] public byte InsFlags { get { return _insflags; } set { if (_insflags != value) { Dirty = true; _insflags = value; } } }

        byte _history;
        [ColumnMapping("History")] public byte History { get { return _history; } set { if (_history != value) { Dirty = true; _history = value; } } }

        byte _claimfmt;
        [ColumnMapping("Claimfmt")] public byte ClaimFmt { get { return _claimfmt; } set { if (_claimfmt != value) { Dirty = true; _claimfmt = value; } } }

        byte _sigonfile;
        [ColumnMapping("Sigonfile")] public byte SigonFile { get { return _sigonfile; } set { if (_sigonfile != value) { Dirty = true; _sigonfile = value; } } }

        string _idnum;
        [ColumnMapping("Idnum")] public string IdNum { get { return _idnum; } set { if (_idnum != value) { Dirty = true; _idnum = value; } } }

        string _checknum;
        [ColumnMapping("Checknum")] public string CheckNum { get { return _checknum; } set { if (_checknum != value) { Dirty = true; _checknum = value; } } }

        /// <summary>
        /// The enum setter compares underlying values, so any cast number, even one the enum does
        /// not name, is stored and marks the record dirty.
        /// </summary>
        EClaimInsType _instype;
        [ColumnMapping("Instype")] public EClaimInsType InsType { get { return _instype; } set { if (_instype != value) { Dirty = true; _instype = value; } } }

        byte _bended;
        [ColumnMapping("Bended")] public byte BenDed { get { return _bended; } set { if (_bended != value) { Dirty = true; _bended = value; } } }

        int _paidid;
        [ColumnMapping("Paidid")] public int PaidId { get { return _paidid; } set { if (_paidid != value) { Dirty = true; _paidid = value; } } }

        int _primclaimid;
        [ColumnMapping("Primclaimid")] public int PrimClaimId { get { return _primclaimid; } set { if (_primclaimid != value) { Dirty = true; _primclaimid = value; } } }

        /// <summary>
        /// This group and the Med group further down are plain independent columns. Nothing in this
        /// class keeps them consistent with the matching first-group properties or checks that they
        /// refer to existing rows.
        /// </summary>
        int _secinspartyid;
        [ColumnMapping("Secinspartyid")] public int SecInsPartyId { get { return _secinspartyid; } set { if (_secinspartyid != value) { Dirty = true; _secinspartyid = value; } } }

        int _secinsid;
        [ColumnMapping("Secinsid")] public int SecInsId { get { return _secinsid; } set { if (_secinsid != value) { Dirty = true; _secinsid = value; } } }

        int _secinsuredid;
        [ColumnMapping("Secinsuredid")] public int SecInsuredId { get { return _secinsuredid; } set { if (_secinsuredid != value) { Dirty = true; _secinsuredid = value; } } }

        int _secempid;
        [ColumnMapping("Secempid")] public int SecEmpId { get { return _secempid; } set { if (_secempid != value) { Dirty = true; _secempid = value; } } }

        byte _secsignonfileflg;
        [ColumnMapping("Secsignonfileflg")] public byte SecSignonFileFlg { get { return _secsignonfileflg; } set { if (_secsignonfileflg != value) { Dirty = true; _secsignonfileflg = value; } } }

        string _secidnum;
        [ColumnMapping("Secidnum")] public string SecIdNum { get { return _secidnum; } set { if (_secidnum != value) { Dirty = true; _secidnum = value; } } }

        string _banknum;
        [ColumnMapping("Banknum")] public string BankNum { get { return _banknum; } set { if (_banknum != value) { Dirty = true; _banknum = value; } } }

        string _idnum2;
        [ColumnMapping("Idnum2")] public string IdNum2 { get { return _idnum2; } set { if (_idnum2 != value) { Dirty = true; _idnum2 = value; } } }

        byte _inscreatedfirst;
        [ColumnMapping("Inscreatedfirst")] public byte InsCreatedFirst { get { return _inscreatedfirst; } set { if (_inscreatedfirst != value) { Dirty = true; _inscreatedfirst = value; } } }

        decimal _stdded;
        [ColumnMapping("Stdded")] public decimal StdDed { get { return _stdded; } set { if (_stdded != value) { Dirty = true; _stdded = value; } } }

        decimal _prvded;
        [ColumnMapping("Prvded")] public decimal PrvDed { get { return _prvded; } set { if (_prvded != value) { Dirty = true; _prvded = value; } } }

        decimal _otherded;
        [ColumnMapping("Otherded")] public decimal OtherDed { get { return _otherded; } set { if (_otherded != value) { Dirty = true; _otherded = value; } } }

        int _protherinsid;
        [ColumnMapping("Protherinsid")] public int PrOtherInsId { get { return _protherinsid; } set { if (_protherinsid != value) { Dirty = true; _protherinsid = value; } } }

        int _scotherinsid;
        [ColumnMapping("Scotherinsid")] public int ScOtherInsId { get { return _scotherinsid; } set { if (_scotherinsid != value) { Dirty = true; _scotherinsid = value; } } }

        /// <summary>
        /// The four MedDiagCode and eight DentDiagCodes strings are separate columns. Nothing here
        /// orders them, requires earlier slots to be filled first, or checks their format.
        /// </summary>
        string _meddiagcode1;
        [ColumnMapping("Meddiagcode1")] public string MedDiagCode1 { get { return _meddiagcode1; } set { if (_meddiagcode1 != value) { Dirty = true; _meddiagcode1 = value; } } }

        string _meddiagcode2;
        [ColumnMapping("Meddiagcode2")] public string MedDiagCode2 { get { return _meddiagcode2; } set { if (_meddiagcode2 != value) { Dirty = true; _meddiagcode2 = value; } } }

        string _meddiagcode3;
        [ColumnMapping("Meddiagcode3")] public string MedDiagCode3 { get { return _meddiagcode3; } set { if (_meddiagcode3 != value) { Dirty = true; _meddiagcode3 = value; } } }

        string _meddiagcode4;
        [ColumnMapping("Meddiagcode4")] public string MedDiagCode4 { get { return _meddiagcode4; } set { if (_meddiagcode4 != value) { Dirty = true; _meddiagcode4 = value; } } }

        int _medinspartyid;
        [ColumnMapping("Medinspartyid")] public int MedInsPartyId { get { return _medinspartyid; } set { if (_medinspartyid != value) { Dirty = true; _medinspartyid = value; } } }

        int _medinsid;
        [ColumnMapping("Medinsid")] public int MedInsId { get { return _medinsid; } set { if (_medinsid != value) { Dirty = true; _medinsid = value; } } }

        int _medinsuredid;
        [ColumnMapping("Medinsuredid")] public int MedInsuredId { get { return _medinsuredid; } set { if (_medinsuredid != value) { Dirty = true; _medinsuredid = value; } } }

        int _medempid;
        [ColumnMapping("Medempid")] public int MedEmpId { get { return _medempid; } set { if (_medempid != value) { Dirty = true; _medempid = value; } } }

        byte _medsignonfile;
        [ColumnMapping("Medsignonfile")] public byte MedSignonFile { get { return _medsignonfile; } set { if (_medsignonfile != value) { Dirty = true; _medsignonfile = value; } } }

        string _medidnum;
        [ColumnMapping("Medidnum")] public string MedIdNum { get { return _medidnum; } set { if (_medidnum != value) { Dirty = true; _medidnum = value; } } }

        string _dentdiagcodes1;
        [ColumnMapping("Dentdiagcodes1")] public string DentDiagCodes1 { get { return _dentdiagcodes1; } set { if (_dentdiagcodes1 != value) { Dirty = true; _dentdiagcodes1 = value; } } }

        string _dentdiagcodes2;
        [ColumnMapping("Dentdiagcodes2")] public string DentDiagCodes2 { get { return _dentdiagcodes2; } set { if (_dentdiagcodes2 != value) { Dirty = true; _dentdiagcodes2 = value; } } }

        string _dentdiagcodes3;
        [ColumnMapping("Dentdiagcodes3")] public string DentDiagCodes3 { get { return _dentdiagcodes3; } set { if (_dentdiagcodes3 != value) { Dirty = true; _dentdiagcodes3 = value; } } }

        string _dentdiagcodes4;
        [ColumnMapping("Dentdiagcodes4")] public string DentDiagCodes4 { get { return _dentdiagcodes4; } set { if (_dentdiagcodes4 != value) { Dirty = true; _dentdiagcodes4 = value; } } }

        string _dentdiagcodes5;
        [ColumnMapping("Dentdiagcodes5")] public string DentDiagCodes5 { get { return _dentdiagcodes5; } set { if (_dentdiagcodes5 != value) { Dirty = true; _dentdiagcodes5 = value; } } }

        string _dentdiagcodes6;
        [ColumnMapping("Dentdiagcodes6")] public string DentDiagCodes6 { get { return _dentdiagcodes6; } set { if (_dentdiagcodes6 != value) { Dirty = true; _dentdiagcodes6 = value; } } }

        string _dentdiagcodes7;
        [ColumnMapping("Dentdiagcodes7")] public string DentDiagCodes7 { get { return _dentdiagcodes7; } set { if (_dentdiagcodes7 != value) { Dirty = true; _dentdiagcodes7 = value; } } }

        string _dentdiagcodes8;
        [ColumnMapping("Dentdiagcodes8")] public string DentDiagCodes8 { get { return _dentdiagcodes8; } set { if (_dentdiagcodes8 != value) { Dirty = true; _dentdiagcodes8 = value; } } }

        byte _diagprint;
        [ColumnMapping("Diagprint")] public byte DiagPrint { get { return _diagprint; } set { if (_diagprint != value) { Dirty = true; _diagprint = value; } } }

        string _renderprovid;
        [ColumnMapping("Renderprovid")] public string RenderProvId { get { return _renderprovid; } set { if (_renderprovid != value) { Dirty = true; _renderprovid = value; } } }

        string _payrscid;
        [ColumnMapping("Payrscid")] public string PayRscId { get { return _payrscid; } set { if (_payrscid != value) { Dirty = true; _payrscid = value; } } }

        /// <summary>
        /// Stored as a raw byte like Status. No range is enforced, so any value from 0 to 255 is
        /// accepted.
        /// </summary>
        byte _sentclaimstatus;
        [ColumnMapping("Sentclaimstatus")] public byte SentClaimStatus { get { return _sentclaimstatus; } set { if (_sentclaimstatus != value) { Dirty = true; _sentclaimstatus = value; } } }

        int _attachrptrecid;
        [ColumnMapping("Attachrptrecid")] public int Attachrptrecid { get { return _attachrptrecid; } set { if (_attachrptrecid != value) { Dirty = true; _attachrptrecid = value; } } }

        /// <summary>
        /// Kept as a string, not a Guid, so any text is accepted and no format is checked before
        /// saving.
        /// </summary>
        string _claimguid;
        [ColumnMapping("Claimguid")] public string ClaimGuid { get { return _claimguid; } set { if (_claimguid != value) { Dirty = true; _claimguid = value; } } }

        decimal _totalpayadjusted;
        [ColumnMapping("Totalpayadjusted")] public decimal TotalPayAdjusted { get { return _totalpayadjusted; } set { if (_totalpayadjusted != value) { Dirty = true; _totalpayadjusted = value; } } }

        decimal _totalchgadjusted;
        [ColumnMapping("Totalchgadjusted")] public decimal TotalChgAdjusted { get { return _totalchgadjusted; } set { if (_totalchgadjusted != value) { Dirty = true; _totalchgadjusted = value; } } }

        /// <summary>
        /// Nothing in this class sets ModDate automatically. It changes only when a caller assigns
        /// it, like every other column.
        /// </summary>
        DateTime _moddate;
        [ColumnMapping("Moddate")] public DateTime ModDate { get { return _moddate; } set { if (_moddate != value) { Dirty = true; _moddate = value; } } }

        DateTime _voideddate;
        [ColumnMapping("Voideddate")] public DateTime VoidedDate { get { return _voideddate; } set { if (_voideddate != value) { Dirty = true; _voideddate = value; } } }

        byte _diagcodestype;
        [ColumnMapping("Diagcodestype")] public byte DiagCodesType { get { return _diagcodestype; } set { if (_diagcodestype != value) { Dirty = true; _diagcodestype = value; } } }

        /// <summary>
        /// Forwards to the connection overload with null, so it ends in the same exception.
        /// </summary>
        public override bool Insert()
        {
            return Insert(null);
        }

        /// <summary>
        /// Always throws, so no claim row is written through either Insert overload. The message
        /// says a full claim save has more to update than this row alone.
        /// </summary>
        public override bool Insert(Rallato.Persist.Common.IConnection con)
        {
            // The throw runs before any database call, so a failed attempt leaves nothing half
            // written by this method.
            throw new Exception("Claim Record Save also needs to update aging, totals, audit, etc.");
        }

        /// <summary>
        /// Writes only the Claim row and skips the extra updates named in the Insert exception. It
        /// returns true only when validation and the base insert both succeed.
        /// </summary>
        public bool SavePaymentPlanClaimRecordOnly(Rallato.Persist.Common.IConnection con)
        {
            // && short-circuits, so the row is not written when validation returns false. Calling
            // base.Insert directly avoids the throwing override in this class.
            return ValidateForInsert(con) && base.Insert(con);
        }

        /// <summary>
        /// Forwards to the connection overload with null.
        /// </summary>
        public override bool ValidateForInsert()
        {
            return ValidateForInsert(null);
        }

        /// <summary>
        /// Runs the Persistent insert checks and adds no claim-specific rules, so the result is
        /// whatever the base class decides.
        /// </summary>
        public override bool ValidateForInsert(Rallato.Persist.Common.IConnection con)
        {
            // The base result is kept in a local and returned as is.
            bool result = base.ValidateForInsert(con);

            return result;
        }

        /// <summary>
        /// Forwards to the connection overload with null.
        /// </summary>
        public override bool ValidateForUpdate()
        {
            return ValidateForUpdate(null);
        }

        /// <summary>
        /// Runs the Persistent update checks and adds no claim-specific rules of its own.
        /// </summary>
        public override bool ValidateForUpdate(Rallato.Persist.Common.IConnection con)
        {
            // The base result passes through unchanged, so update rules for claims are exactly
            // those of the base class.
            bool result = base.ValidateForUpdate(con);

            return result;
        }
    }
}
