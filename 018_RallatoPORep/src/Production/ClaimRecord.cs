/*
 * Maps one row of the Claim table to an object that tracks its own changes, and offers static
 * queries that return claims by claim id, guarantor, insurer, status, send and receive dates,
 * patient or GUID. Most mapped setters raise Dirty only when the value really changes. Update
 * saves the claim row through the persistence base class and then saves the nested status note, a
 * FullNotes row stored under the same id as the claim. That note is loaded lazily on first use of
 * StatusNote, so Update touches it only after that property was read or written. Several guarantor
 * queries either run a filter against the database or, when given a preloaded collection, cut the
 * matching guarantor's run out of it in memory with a binary search and two outward scans, relying
 * on CompareTo ordering by GuarId alone.
 */
using System;
using System.Collections.Generic;

using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Production
{
    // Each DefineFilter names a WHERE clause whose ? placeholders are filled in order by the
    // listed parameters, so every Select method must pass its arguments to LoadByFilter in that
    // same order. The SentDate and SentPending pairs differ only in the DateReceived test:
    // SentDate keeps rows received after the given date and SentPending keeps rows received before
    // it. Some filters also fix ClaimType = 2 in the SQL. The older-than filter skips rows whose
    // DateReceived is before the SQL_MIN_DATE bound or whose History is 0.
    [TableMapping("Claim")]
    [DefineFilter("ByClaimId", "ClaimId = ?", "@ClaimId")]
    [DefineFilter("ByGuarIdAndStatus", "GuarId = ? AND Status = ?", "@GuarId", "@Status")]
    [DefineFilter("ByStatus", "Status = ?", "@Status")]
    [DefineFilter("ByGuarIdAndStatusAndDate", "GuarId = ? AND Status = ? AND ClaimType = 2 AND DateSent >= ?", "@GuarId", "@Status", "@Date")]
    [DefineFilter("ByGuarIdAndSentDate", "GuarId = ? AND DateSent <= ? AND DateReceived > ?", "@GuarId", "@DateSent", "@DateReceived")]
    [DefineFilter("ByGuarIdAndSentPending", "GuarId = ? AND DateSent <= ? AND DateReceived < ?", "@GuarId", "@DateSent", "@DateReceived")]
    [DefineFilter("BySentDate", "DateSent <= ? AND DateReceived > ?", "@DateSent", "@DateReceived")]
    [DefineFilter("BySentPending", "DateSent <= ? AND DateReceived < ?", "@DateSent", "@DateReceived")]
    [DefineFilter("ByGuarIdAndNotStatus", "GuarId = ? AND ClaimType = 2 AND Status <> ?", "@GuarId", "@Status")]
    [DefineFilter("ByInsIdAndStatus", "InsId = ? AND Status = ?", "@InsId", "@Status")]
    [DefineFilter("ByInsIdAndNotStatus", "InsId = ? AND ClaimType = 2 AND Status <> ?", "@InsId", "@Status")]
    [DefineFilter("ByInsIdAndStatusAndDate", "InsId = ? AND Status = ? AND DateSent >= ?", "@InsId", "@Status", "@Date")]
    [DefineFilter("ByClaimGUID", "ClaimGUID = ?", "@ClaimGUID")] //Fireball Task 4509
    [DefineFilter("ByReceivedClaimOlderThanDate", "DateReceived <= ? AND DateReceived >= '1-1-1753' AND History <> 0", "@DateReceived")] //v10.52a
    [DefineFilter("ByPatientId", "PatId = ?", "@PatId")] //Fireball
    public class ClaimRecord : Persistent, IComparable<ClaimRecord>
    {
        #region Constants

        // These strings must match the DefineFilter names on the class exactly, because
        // LoadByFilter finds a filter by its name. The sent-date queries below pass their filter
        // names as string literals instead of constants, so renaming a filter means editing those
        // calls as well.
        private const string SELBY_CLAIMID = "ByClaimId";
        private const string SELBY_GUARIDSTATUS = "ByGuarIdAndStatus";
        private const string SELBY_STATUS = "ByStatus";
        private const string SELBY_GUARIDSTATUS_AND_DATE = "ByGuarIdAndStatusAndDate";
        private const string SELBY_GUARID_AND_NOT_STATUS = "ByGuarIdAndNotStatus";
        private const string SELBY_INSID_AND_STATUS = "ByInsIdAndStatus";
        private const string SELBY_INSID_AND_NOT_STATUS = "ByInsIdAndNotStatus";
        private const string SELBY_INSID_AND_STATUS_AND_DATE = "ByInsIdAndStatusAndDate";
        public const string SELBY_CLAIMGUID = "ByClaimGUID";
        public const string SELBY_ReceivedClaimOlderThan = "ByReceivedClaimOlderThanDate";
        private const string SELBY_PATIENTID = "ByPatientId";
        // Kept in single quotes so it can be placed straight into SQL text, and it equals the
        // lower bound written into the ByReceivedClaimOlderThanDate filter.
        public const string SQL_MIN_DATE = "'1-1-1753'";

        //Signature on file values
        private const int SOF_NONE = 0;
        // SigOnFile codes. The two SignatureOnFile_ getters test the same numbers as literals, and
        // SOF_BOTH counts as true for both assignment of benefits and release of information.
        private const int SOF_ASN_OF_BENEFITS = 2;
        private const int SOF_REL_OF_INFO = 3;
        private const int SOF_BOTH = 1;
        #endregion

        #region Members
        private EClaimType _type;
        private EClaimInsType _insType;
        private EClaimStatus _status;
        private EClaimSentStatus _sentStatus;
        private int _claimId;
        private int _guarId;
        private int _patientId; //Fireball added
        private string _providerId;
        private int _insId;
        private int _secInsId;
        private int _insPartyId;
        private int _secInsPartyId;
        private int _secInsuredId;
        private short _relationToSubscriber;
        private DateTime _reSentDate;
        private DateTime _voidedDate;
        private int _claimInfoId;
        private DateTime _dateSent;
        private DateTime _dateOfClaim;
        private DateTime _dateReceived;
        private decimal _totalBilled;
        private decimal _totalEstimate;
        private decimal _totalReceived;
        private decimal _totalPayAdjusted;
        private decimal _totalChgAdjusted;
        private int _primClaimId;
        private EClaimInsCreatedFirst _insCreatedFirst;
        private int _prOtherInsId;
        private int _scOtherInsId;
        // Stays null until StatusNote is first read or written. While it is null, Update skips
        // note handling entirely, so a claim whose note was never touched never writes to the
        // notes table.
        private ClaimStatusNoteRecord _statusNote;
        private string _IdNum;
        //v9.30 GUID pair used to link the X12 file to the claim
        private string _claimGUID;               
        private bool _claimPartPaid;
        private string _renderingProviderId; // v10.50 - Bug #6142
        private string _paytoProviderId; //v10.54 Production Task 5962
        private byte _sigOnFile;    //1Dec2011 - New 5010 Signature on File Values
        //4500base v10.0
        private string _dentalDiagnosticCodes1;
        private string _dentalDiagnosticCodes2;
        private string _dentalDiagnosticCodes3;
        private string _dentalDiagnosticCodes4;

        //9646 v10.23 Medical Diagnostic Codes V
        private string _medicalDiagnosticCodes1;
        private string _medicalDiagnosticCodes2;
        private string _medicalDiagnosticCodes3;
        private string _medicalDiagnosticCodes4;
        private byte _diagnosticCodesType;
        #endregion
    
        #region Construction
        /// <summary>
        /// Constructor for ClaimRecord
        /// </summary>
        public ClaimRecord()
            : base()
        {
        }

        /// <summary>
        /// Constructor for ClaimRecord
        /// </summary>
        /// <param name="claimId"></param>
        public ClaimRecord(int claimId)
            : base()
        {
            // Fills this instance from the row whose key equals claimId. The next overload does
            // the same on a connection the caller supplies, so the load can join that caller's
            // connection.
            Load<ClaimRecord>(claimId);
        }

        public ClaimRecord(int claimId, IConnection con)
        {
            Load<ClaimRecord>(claimId, con);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Change to Type.
        /// </summary>
        [ColumnMapping("ClaimType")]
        public EClaimType Type
        {
            get { return this._type; }
            set 
            {
                // Dirty is raised only when the value differs, so assigning the current value
                // again leaves the record clean. Most mapped properties below repeat this
                // compare-then-flag pattern.
                if (this._type != value)
                {
                    Dirty = true;
                    this._type = value;
                }
            }
        }

        /// <summary>
        /// Change to InsType.
        /// </summary>
        [ColumnMapping("InsType")]
        public EClaimInsType InsType
        {
            get { return this._insType; }
            set 
            {
                if (this._insType != value)
                {
                    Dirty = true;
                    this._insType = value;
                }
            }
        }

        /// <summary>
        /// Change to Status.
        /// </summary>
        [ColumnMapping("Status")]
        public EClaimStatus Status
        {
            get { return this._status; }
            set 
            {
                if (this._status != value)
                {
                    Dirty = true;
                    this._status = value;
                }
            }
        }

        /// <summary>
        /// Change to SentStatus.
        /// </summary>
        [ColumnMapping("SentClaimStatus")]
        public EClaimSentStatus SentStatus
        {
            get { return this._sentStatus; }
            set 
            {
                if (this._sentStatus != value)
                {
                    Dirty = true;
                    this._sentStatus = value;
                }
            }
        }

        /// <summary>
        /// Change to ClaimId.
        /// </summary>
        [AutoNumber]
        [ColumnMapping("ClaimId")]
        public int ClaimId
        {
            get { return this._claimId; }
            set 
            {
                // ClaimId is the AutoNumber key, so a change here also sets KeyValueChanged as
                // well as Dirty. No other setter in this class does both, apart from the note's
                // NoteId.
                if (this._claimId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    this._claimId = value;
                }
            }
        }

        /// <summary>
        /// Change to GuarId.
        /// </summary>
        [ColumnMapping("GuarId")]
        public int GuarId
        {
            get { return this._guarId; }
            set 
            {
                if (this._guarId != value)
                {
                    Dirty = true;
                    this._guarId = value;
                }
            }
        }

        /// <summary>
        /// Change to PatId.  added by Fireball
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatientId
        {
            get { return this._patientId; }
            set 
            {
                if (this._patientId != value)
                {
                    Dirty = true;
                    this._patientId = value;
                }
            }
        }

        /// <summary>
        /// Change to ProviderId.
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get { return this._providerId; }
            set 
            {
                // Strings compare by value with !=, so null and "" count as different. Setting a
                // null ProviderId to "" therefore marks the record dirty, while assigning an equal
                // string of the same text does not.
                if (this._providerId != value)
                {
                    Dirty = true;
                    this._providerId = value;
                }
            }
        }
        
        // v10.50 - Bug #6142
        /// <summary>
        /// Change to RenderingProviderId
        /// </summary>
        [ColumnMapping("RenderProvId")]
        public string RenderingProviderId
        {
            get { return this._renderingProviderId; }
            set
            {
                if (this._renderingProviderId != value)
                {
                    Dirty = true;
                    this._renderingProviderId = value;
                }
            }
        }
        //..end v10.50 - Bug #6142

        //.begin v10.54 Production Task 5962
        /// <summary>
        /// Change to PayToProviderId
        /// </summary>
        [ColumnMapping("PayRscId")]
        public string PayToProviderId
        {
            get { return this._paytoProviderId; }
            set
            {
                if (this._paytoProviderId != value)
                {
                    Dirty = true;
                    this._paytoProviderId = value;
                }
            }
        }
        //.end v10.54 Production Task 5962

        /// <summary>
        /// Change to InsID.
        /// </summary>
        [ColumnMapping("InsID")]
        public int InsID
        { 
            get { return this._insId; } 
            set 
            {
                if (this._insId != value)
                {
                    Dirty = true;
                    this._insId = value;
                }
            }
        }

        /// <summary>
        /// Change to SecInsId.
        /// </summary>
        [ColumnMapping("SecInsId")]
        public int SecInsID
        {
            get { return this._secInsId; }
            set 
            {
                if (this._secInsId != value)
                {
                    Dirty = true;
                    this._secInsId = value;
                }
            }
        }

        /// <summary>
        /// Change to InsPartyId.
        /// </summary>
        [ColumnMapping("InsPartyId")]
        public int InsPartyId
        {
            get { return this._insPartyId; }
            set 
            {
                if (this._insPartyId != value)
                {
                    Dirty = true;
                    this._insPartyId = value;
                }
            }
        }

        /// <summary>
        /// Change to SecInsPartyId.
        /// </summary>
        [ColumnMapping("SecInsPartyId")]
        public int SecInsPartyId
        { 
            get { return this._secInsPartyId; } 
            set 
            {
                if (this._secInsPartyId != value)
                {
                    Dirty = true;
                    this._secInsPartyId = value;
                }
            }
        }

        /// <summary>
        /// Change to SecInsuredId.
        /// </summary>
        [ColumnMapping("secinsuredid")]
        public int SecInsuredId
        {
            get { return this._secInsuredId; }
            set 
            {
                if (this._secInsuredId != value)
                {
                    Dirty = true;
                    this._secInsuredId = value;
                }
            }
        }

        /// <summary>
        /// Change to RelationToSubscriber.
        /// </summary>
        [ColumnMapping("RelationToSubscriber")]
        public short RelationToSubscriber
        {
            get { return this._relationToSubscriber; }
            set 
            {
                if (this._relationToSubscriber != value)
                {
                    Dirty = true;
                    this._relationToSubscriber = value;
                }
            }
        }

        /// <summary>
        /// Change to ReSentDate.
        /// </summary>
        [ColumnMapping("ReSentDate")]
        public DateTime ReSentDate
        {
            get { return this._reSentDate; }
            set 
            {
                if (this._reSentDate != value)
                {
                    Dirty = true;
                    this._reSentDate = value;
                }
            }
        }

        /// <summary>
        /// Change to VoidedDate.
        /// </summary>
        [ColumnMapping("VoidedDate")]
        public DateTime VoidedDate
        {
            get { return this._voidedDate; }
            set 
            {
                if (this._voidedDate != value)
                {
                    Dirty = true;
                    this._voidedDate = value;
                }
            }
        }

        /// <summary>
        /// Change to ClaimInfoId.
        /// </summary>
        [ColumnMapping("ClaimInfId")]
        public int ClaimInfoId
        {
            get { return this._claimInfoId; }
            set 
            {
                if (this._claimInfoId != value)
                {
                    Dirty = true;
                    this._claimInfoId = value;
                }
            }
        }

        /// <summary>
        /// Change to DateSent.
        /// </summary>
        [ColumnMapping("DateSent")]
        public DateTime DateSent
        {
            get { return this._dateSent; }
            set 
            {
                if (this._dateSent != value)
                {
                    Dirty = true;
                    this._dateSent = value;
                }
            }
        }

        /// <summary>
        /// Change to DateOfClaim.
        /// </summary>
        [ColumnMapping("DateOfClaim")]
        public DateTime DateOfClaim
        {
            get { return this._dateOfClaim; }
            set 
            {
                if (this._dateOfClaim != value)
                {
                    Dirty = true;
                    this._dateOfClaim = value;
                }
            }
        }

        /// <summary>
        /// Change to DateReceived.
        /// </summary>
        [ColumnMapping("DateReceived")]
        public DateTime DateReceived
        {
            get { return this._dateReceived; }
            set 
            {
                if (this._dateReceived != value)
                {
                    Dirty = true;
                    this._dateReceived = value;
                }
            }
        }

        /// <summary>
        /// Change to TotalBilled.
        /// </summary>
        [ColumnMapping("TotalBilled")]
        public decimal TotalBilled
        {
            get { return this._totalBilled; }
            set 
            {
                if (this._totalBilled != value)
                {
                    Dirty = true;
                    this._totalBilled = value;
                }
            }
        }

        /// <summary>
        /// Change to TotalEstimate.
        /// </summary>
        [ColumnMapping("Est")]
        public decimal TotalEstimate
        {
            get { return this._totalEstimate; }
            set 
            {
                if (this._totalEstimate != value)
                {
                    Dirty = true;
                    this._totalEstimate = value;
                }
            }
        }

        /// <summary>
        /// Change to TotalReceived.
        /// </summary>
        [ColumnMapping("TotalReceived")]
        public decimal TotalReceived
        {
            get { return this._totalReceived; }
            set 
            {
                if (this._totalReceived != value)
                {
                    Dirty = true;
                    this._totalReceived = value;
                }
            }
        }

        /// <summary>
        /// Change to TotalPayAdjusted.
        /// </summary>
        [ColumnMapping("TotalPayAdjusted")]
        public decimal TotalPayAdjusted
        {
            get { return this._totalPayAdjusted; }
            set 
            {
                if (this._totalPayAdjusted != value)
                {
                    Dirty = true;
                    this._totalPayAdjusted = value;
                }
            }
        }

        /// <summary>
        /// Change to TotalChgAdjusted.
        /// </summary>
        [ColumnMapping("TotalChgAdjusted")]
        public decimal TotalChgAdjusted
        { 
            get { return this._totalChgAdjusted; }
            set 
            {
                if (this._totalChgAdjusted != value)
                {
                    Dirty = true;
                    this._totalChgAdjusted = value;
                }
            }
        }

        /// <summary>
        /// Change to PrimClaimId.
        /// </summary>
        [ColumnMapping("PrimClaimId")]
        public int PrimClaimId
        {
            get { return this._primClaimId; }
            set 
            {
                if (this._primClaimId != value)
                {
                    Dirty = true;
                    this._primClaimId = value;
                }
            }
        }

        /// <summary>
        /// Change to InsCreatedFirst.
        /// </summary>
        [ColumnMapping("InsCreatedFirst")]
        public EClaimInsCreatedFirst InsCreatedFirst
        {
            get { return this._insCreatedFirst; }
            set 
            {
                if (this._insCreatedFirst != value)
                {
                    Dirty = true;
                    this._insCreatedFirst = value;
                }
            }
        }

        /// <summary>
        /// Change to PrOtherInsId.
        /// </summary>
        [ColumnMapping("PrOtherInsID")]
        public int PrOtherInsId
        {
            get { return this._prOtherInsId; }
            set 
            {
                if (this._prOtherInsId != value)
                {
                    Dirty = true;
                    this._prOtherInsId = value;
                }
            }
        }

        /// <summary>
        /// Change to ScOtherInsId.
        /// </summary>
        [ColumnMapping("ScOtherInsID")]
        public int ScOtherInsId
        {
            get { return this._scOtherInsId; }
            set 
            {
                if (this._scOtherInsId != value)
                {
                    Dirty = true;
                    this._scOtherInsId = value;
                }
            }
        }

        /// <summary>
        /// Get or set the StatusNote text of the claim.
        /// </summary>
        public string StatusNote
        {
            get 
            {
                // The note is loaded by the claim id, so ClaimId must be set before the first
                // read. On a new record with ClaimId 0, the note load gets 0 and that object is
                // cached. Changing ClaimId later does not reload it.
                if (_statusNote == null)
                    _statusNote = new ClaimStatusNoteRecord(ClaimId);
                return _statusNote.Text;
            }

            set
            {
                if (_statusNote == null)
                    _statusNote = new ClaimStatusNoteRecord(ClaimId);

                // A note change also marks the claim itself dirty, even though the text lives in
                // the separate note record and not in any Claim column.
                if (_statusNote.Text != value)
                {
                    Dirty = true;
                    _statusNote.Text = value;
                }
             }
        }

        /// <summary>
        /// IdNum property
        /// </summary>
        [ColumnMapping("IdNum")] //Production Task 8177
        public string IdNum
        {
            get { return this._IdNum; }
            set
            {
                if (this._IdNum != value)
                {
                    this.Dirty = true;
                    this._IdNum = value;
                }
            }
        }

        /// <summary>
        /// GUID property ClaimGUID v9.30 GUID pair used to associate generated X12 file with claim
        /// </summary>
        [ColumnMapping("ClaimGUID")]
        public string ClaimGUID
        {
            get { return this._claimGUID; }
            set
            {
                if (this._claimGUID != value)
                {
                    this.Dirty = true;
                    this._claimGUID = value;
                }
            }
        }

        /// <summary>
        /// Claim PartPaid
        /// </summary>
        [ColumnMapping("PartialPaidFlag")]
        public bool PartiallyPaid
        {
            get { return this._claimPartPaid; }
            set
            {
                //We don't want to set the claim to dirty, so if nothing's changed exit
                //since it is data stored locally.
                //5010 ADP 1098 compliance
                if (this._claimPartPaid == value)
                    return;

                this._claimPartPaid = value;

            }
        }

        //1Dec2011 - New 5010 Signature on File Values

        /// <summary>
        /// 1Dec2011 - SignatureOnFile property from the ClaimRecord entity.
        /// </summary>
        [ColumnMapping("SigOnFile")]
        public byte SigOnFile
        {
            get { return _sigOnFile; }
            set 
            {
                    // Dirty is raised only on a real change, as in the other mapped setters. The
                    // two getters below read this byte again on every call, so they never go
                    // stale.
                    if (_sigOnFile == value)
                        return;

                    Dirty = true;
                    _sigOnFile = value;
            }
        }

        public bool SignatureOnFile_AssignmentOfBenefits
        {
            get 
            {
                // For example, SigOnFile 1 or 2 gives true here. A value of 3 gives false here but
                // true for release of information, and 0 gives false for both.
                if( SigOnFile == 2 || SigOnFile == 1) 
                    return true;

                return false;
            }
        }

        public bool SignatureOnFile_ReleaseOfInformation
        {
            get 
            {
                // SigOnFile 3 or 1 gives true. A value of 2 gives false here, even though it
                // counts for assignment of benefits.
                if (SigOnFile == 3 || SigOnFile == 1)
                    return true;

                return false;
            }
        }



        //4500base start v10.0
        /// <summary>
        /// DentalDiagnosicCode property from the ClaimRecord entity.
        /// </summary>
        [ColumnMapping("dentdiagcodes1")]
        public string DentalDiagnosticCodes1
        {
            get { return this._dentalDiagnosticCodes1; }
            set
            {
                //v11.00 - 4500 tested ok
                if (this._dentalDiagnosticCodes1 == value)
                    return;
                // This assignment leaves Dirty unchanged, unlike the setters above that raise it.
                // The same holds for the other dental code setters, the four medical code setters
                // and DiagnoticCodesType. Changing only these values does not set the record's
                // Dirty flag.
                this._dentalDiagnosticCodes1 = value;
            }
        }

        [ColumnMapping("dentdiagcodes2")]
        public string DentalDiagnosticCodes2
        {
            get { return this._dentalDiagnosticCodes2; }
            set
            {
                //v11.00 - 4500 tested ok
                if (this._dentalDiagnosticCodes2 == value)
                    return;
                this._dentalDiagnosticCodes2 = value;
            }
        }

        [ColumnMapping("dentdiagcodes3")]
        public string DentalDiagnosticCodes3
        {
            get { return this._dentalDiagnosticCodes3; }
            set
            {
                //v11.00 - 4500 tested ok
                if (this._dentalDiagnosticCodes3 == value)
                    return;
                this._dentalDiagnosticCodes3 = value;
            }
        }

        [ColumnMapping("dentdiagcodes4")]
        public string DentalDiagnosticCodes4
        {
            get { return this._dentalDiagnosticCodes4; }
            set
            {
                //v11.00 - 4500 tested ok
                if (this._dentalDiagnosticCodes4 == value)
                    return;
                this._dentalDiagnosticCodes4 = value;
            }
        }
        //4500base end v10.0

        //9646 v10.23 Medical Code get/set implementations

        /// <summary>
        /// MedicalDiagnosticCode property from the ClaimRecord entity.
        /// </summary>
        [ColumnMapping("meddiagcode1")]
        public string MedicalDiagnosticCodes1
        {
            get { return this._medicalDiagnosticCodes1; }
            set
            {
                if (this._medicalDiagnosticCodes1 == value)
                    return;
                this._medicalDiagnosticCodes1 = value;
            }
        }

        [ColumnMapping("meddiagcode2")]
        public string MedicalDiagnosticCodes2
        {
            get { return this._medicalDiagnosticCodes2; }
            set
            {
                if (this._medicalDiagnosticCodes2 == value)
                    return;
                this._medicalDiagnosticCodes2 = value;
            }
        }

        [ColumnMapping("meddiagcode3")]
        public string MedicalDiagnosticCodes3
        {
            get { return this._medicalDiagnosticCodes3; }
            set
            {
                if (this._medicalDiagnosticCodes3 == value)
                    return;
                this._medicalDiagnosticCodes3 = value;
            }
        }

        [ColumnMapping("meddiagcode4")]
        public string MedicalDiagnosticCodes4
        {
            get { return this._medicalDiagnosticCodes4; }
            set
            {
                if (this._medicalDiagnosticCodes4 == value)
                    return;
                this._medicalDiagnosticCodes4 = value;
            }
        }

        /// <summary>
        /// Will be used to determine if medical or dental diagnotical codes should be used.
        /// </summary>
        [ColumnMapping("DiagCodesType")]
        public byte DiagnoticCodesType
        {
            get { return this._diagnosticCodesType; }
            set
            {
                if (this._diagnosticCodesType == value)
                    return;
                this._diagnosticCodesType = value;
            }
        }

        #endregion

        #region Database Accessing

        /// <summary>
        /// Update the current record.
        /// </summary>
        /// <returns>True if the database update succeeded, false if it did not.</returns>
        public override bool Update()
        {
            // Hands off to the connection overload with a null connection, so both entry points
            // share the same note handling after the row is saved.
            return Update(null);
        }

        /// <summary>
        /// Update the current record.
        /// </summary>
        /// <returns>True if the database update succeeded, false if it did not.</returns>
        public override bool Update(IConnection con)
        {
            // The note is written only after the claim row is saved. If base.Update returns false,
            // the note is left as it is and this method also returns false.
            if (base.Update(con))
            {
                // A null note means StatusNote was never used on this instance, so nothing was
                // loaded or changed that would need saving.
                if (_statusNote != null)
                    UpdateNote(con);

                return true;
            }
            return false;
        }


        // Decides among delete, update, insert or nothing. With NoteId 5, empty text deletes the
        // row and non-empty text updates it. With NoteId 0, non-empty text inserts a row under the
        // claim's id, and empty text does nothing, so clearing a note that was never stored writes
        // nothing.
        private void UpdateNote(IConnection con)
        {
            //If the note exists and is empty it will be deleted
            if (_statusNote.NoteId != 0)
            {
                if (_statusNote.Text == null || _statusNote.Text.Length == 0)
                    _statusNote.Delete(con);
                else
                    _statusNote.Update(con);
            }
            else
            {
                if (_statusNote.Text != null && _statusNote.Text.Length > 0)
                {
                    //Status notes have the same id as the claim to which they belong
                    _statusNote.NoteId = ClaimId;
                    // If the insert fails, the id goes back to 0 so the next UpdateNote takes the
                    // insert branch again, instead of trying to update or delete a row that was
                    // never created.
                    if (!_statusNote.Insert(con))
                        //reset the note id if the insert wasn't successful
                        _statusNote.NoteId = 0;
                }
            }
        }

        public static EntityCollection<ClaimRecord> SelectByClaimId(int ClaimId)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(SELBY_CLAIMID, ClaimId);
        }

        // With no preloaded collection, this runs the ByGuarIdAndStatus filter against the
        // database. With one, it works only in memory and matches only GuarId, never Status. The
        // caller's collection must therefore already hold just claims with the wanted status,
        // sorted by GuarId.
        public static EntityCollection<ClaimRecord> SelectByGuarIdAndStatus(Connection con, int GuarId, EClaimStatus Status, EntityCollection<ClaimRecord> allClaimRecords)
        {
            if (allClaimRecords == null)
                return EntityCollection<ClaimRecord>.LoadByFilter(con, SELBY_GUARIDSTATUS, GuarId, Status);

            EntityCollection<ClaimRecord> retVal = EntityCollection<ClaimRecord>.EmptyCollection();

            // A blank record with only GuarId set is used as the search key, because CompareTo
            // looks at GuarId and nothing else.
            ClaimRecord searchRecord = new ClaimRecord();
            searchRecord.GuarId = GuarId;

            // The binary search needs the collection sorted in CompareTo order, which means by
            // GuarId. When several claims share the guarantor, it may land on any one of them, so
            // the two scans below widen the hit to the whole run.
            int foundIndex = allClaimRecords.BinarySearch(searchRecord);
            // A negative index means no claim has this guarantor, and the method returns the empty
            // collection rather than null.
            if (foundIndex >= 0 && foundIndex < allClaimRecords.Count)
            {
                // For example, with GuarIds [3,5,5,5,8] and a search for 5 that lands on index 2,
                // the top scan meets 3 at index 0 and returns 1. The bottom scan meets 8 at index
                // 4 and returns 3, so indexes 1 to 3 are copied.
                int topIndex = ClaimRecord.GetTopIndex(allClaimRecords, GuarId, foundIndex);
                int bottomIndex = ClaimRecord.GetBottomIndex(allClaimRecords, GuarId, foundIndex);

                for (int i = topIndex; i <= bottomIndex; i++)
                    retVal.Add(allClaimRecords[i]);
            }

            return retVal;
        }

        public static EntityCollection<ClaimRecord> SelectByStatus(EClaimStatus Status)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(SELBY_STATUS, Status);
        }


        public static EntityCollection<ClaimRecord> SelectByGuarIdAndStatusAndDate(int GuarId, EClaimStatus Status, DateTime fromDate)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(SELBY_GUARIDSTATUS_AND_DATE, GuarId, Status, fromDate);
        }


        public static EntityCollection<ClaimRecord> SelectByGuarIdAndNotStatus(int GuarId, EClaimStatus Status)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(SELBY_GUARID_AND_NOT_STATUS, GuarId, Status);
        }


        public static EntityCollection<ClaimRecord> SelectByInsIdAndStatus(int InsId, EClaimStatus Status)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(SELBY_INSID_AND_STATUS, InsId, Status);
        }


        public static EntityCollection<ClaimRecord> SelectByInsIdAndNotStatus(IConnection con, int InsId, EClaimStatus Status)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(con, SELBY_INSID_AND_NOT_STATUS, InsId, Status);
        }


        public static EntityCollection<ClaimRecord> SelectByInsIdAndStatusAndDate(IConnection con, int InsId, EClaimStatus Status, DateTime Date)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter(con, SELBY_INSID_AND_STATUS_AND_DATE, InsId, Status, Date);
        }

        // Same two paths as SelectByGuarIdAndStatus. The database path applies the send and
        // receive dates, but the in-memory path only picks the guarantor's run. The preloaded
        // collection must therefore already be filtered by those dates and sorted by GuarId.
        public static EntityCollection<ClaimRecord> SelectByGuarIdAndSentDate(Connection con, int GuarId, DateTime sentDate, DateTime receivedDate, EntityCollection<ClaimRecord> allSentClaimsRecords)
        {
            if (allSentClaimsRecords == null)
                return EntityCollection<ClaimRecord>.LoadByFilter(con, "ByGuarIdAndSentDate", GuarId, sentDate, receivedDate);

            EntityCollection<ClaimRecord> retVal = EntityCollection<ClaimRecord>.EmptyCollection();

            ClaimRecord searchRecord = new ClaimRecord();
            searchRecord.GuarId = GuarId;

            int foundIndex = allSentClaimsRecords.BinarySearch(searchRecord);
            if (foundIndex >= 0 && foundIndex < allSentClaimsRecords.Count)
            {
                int topIndex = ClaimRecord.GetTopIndex(allSentClaimsRecords, GuarId, foundIndex);
                int bottomIndex = ClaimRecord.GetBottomIndex(allSentClaimsRecords, GuarId, foundIndex);

                for (int i = topIndex; i <= bottomIndex; i++)
                    retVal.Add(allSentClaimsRecords[i]);
            }

            return retVal;
        }

        // Same pattern again, using the pending filter, which keeps rows received before
        // receivedDate. In the in-memory path, sentDate and receivedDate are not used, so the
        // caller's collection must already reflect them.
        public static EntityCollection<ClaimRecord> SelectByGuarIdAndSentPending(Connection con, int GuarId, DateTime sentDate, DateTime receivedDate, EntityCollection<ClaimRecord> allClaimRecords)
        {
            if (allClaimRecords == null)
                return EntityCollection<ClaimRecord>.LoadByFilter(con, "ByGuarIdAndSentPending", GuarId, sentDate, receivedDate);

            EntityCollection<ClaimRecord> retVal = EntityCollection<ClaimRecord>.EmptyCollection();

            ClaimRecord searchRecord = new ClaimRecord();
            searchRecord.GuarId = GuarId;

            int foundIndex = allClaimRecords.BinarySearch(searchRecord);
            if (foundIndex >= 0 && foundIndex < allClaimRecords.Count)
            {
                int topIndex = ClaimRecord.GetTopIndex(allClaimRecords, GuarId, foundIndex);
                int bottomIndex = ClaimRecord.GetBottomIndex(allClaimRecords, GuarId, foundIndex);

                for (int i = topIndex; i <= bottomIndex; i++)
                    retVal.Add(allClaimRecords[i]);
            }

            return retVal;
        }

        // Walks upward from a known match until it meets a different guarantor and returns the
        // index just below that row. If it reaches the start without a mismatch, it returns 0.
        // startIndex must point at a row with this guarId.
        private static int GetTopIndex(EntityCollection<ClaimRecord> records, int guarId, int startIndex)
        {
            for (int i = startIndex; i >= 0; i--)
            {
                if (records[i].GuarId != guarId)
                    return i + 1;
            }
            return 0;
        }

        // The mirror of GetTopIndex: it walks downward and returns the index just above the first
        // different guarantor. If every later row matches, it returns Count - 1.
        private static int GetBottomIndex(EntityCollection<ClaimRecord> records, int guarId, int startIndex)
        {
            for (int i = startIndex; i < records.Count; i++)
            {
                if (records[i].GuarId != guarId)
                    return i - 1;
            }
            return records.Count - 1;
        }

        // This filter and the next both take claims sent on or before sentDate, across all
        // guarantors. This one keeps those received before receivedDate, and SelectBySentDate
        // keeps those received after it.
        public static EntityCollection<ClaimRecord> SelectBySentPending(DateTime sentDate, DateTime receivedDate)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter("BySentPending", sentDate, receivedDate);
        }

        public static EntityCollection<ClaimRecord> SelectBySentDate(DateTime sentDate, DateTime receivedDate)
        {
            return EntityCollection<ClaimRecord>.LoadByFilter("BySentDate", sentDate, receivedDate);
        }
        
        // Returns the ClaimID for the GUID through a raw SQL query on Admin.Claim, not through the
        // ByClaimGUID filter. A missing row becomes 0 because ExecuteScalar turns a null scalar
        // into 0.
        public static int SelectClaimIDByClaimGUID(String ClaimGUID)
        {                       
            String ExecuteScalarQuery = "SELECT ClaimID FROM Admin.Claim WHERE ClaimGUID = ?";
            SPParamTuple[] parameters = new SPParamTuple[]
                                            {
                                                new SPParamTuple("@ClaimGUID", ClaimGUID)
                                            };

            return ExecuteScalar(ExecuteScalarQuery, parameters);
        }

        /// <summary>
        /// Fireball Task 4509 - Fetchs claim record from db by given claimGUID
        /// </summary>
        /// <param name="claimGUID"></param>
        /// <returns></returns>
        public static ClaimRecord SelectClaimByClaimGUID(string claimGUID)
        {
            return SelectClaimByClaimGUID(claimGUID, null);
        }
        
        /// <summary>
        /// Fireball Task 4509 - Fetchs claim record from db by given claimGUID
        /// </summary>
        /// <param name="claimGUID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ClaimRecord SelectClaimByClaimGUID(string claimGUID, IConnection con)
        {
            // A record is returned only when exactly one row matches. A null collection, zero
            // matches and duplicate GUIDs all fall through to the blank record below.
            EntityCollection<ClaimRecord> retVal = EntityCollection<ClaimRecord>.LoadByFilter(con, SELBY_CLAIMGUID, claimGUID);
            if (retVal != null && retVal.Count == 1)
                return retVal[0];

            // A fresh, unsaved record has ClaimId 0, so callers detect "not found" by that id
            // instead of by null.
            return new ClaimRecord();
        }

        #endregion
        #region selecting

        public static EntityCollection<ClaimRecord> SelectClaimByPatId(int patId)
        {
            return SelectClaimByPatId(patId, null);
        }

        /// <summary>
        /// Selects all the Claim for the Patient. 
        /// </summary>
        /// <param name="patId">PatId</param>
        /// <param name="con">Sql Connection Object</param>
        /// <returns>List of Claims</returns>
        public static EntityCollection<ClaimRecord> SelectClaimByPatId(int patId, IConnection con)
        {
            // Returns every claim whose PatId equals patId, in whatever order the filter load
            // yields. No matches give an empty collection from LoadByFilter.
            return EntityCollection<ClaimRecord>.LoadByFilter(con, SELBY_PATIENTID, patId);
        }
        #endregion


        #region Executing scalar query from database
        /// <summary>
        /// Executes Scalar Sql Query specific to the queries in ClaimRecord Class.
        /// </summary>
        /// <param name="scalarQuery">Scalar Sql query.</param>
        /// <param name="parameters">Parameter for the sql query.</param>
        /// <returns></returns>
        private static int ExecuteScalar(String scalarQuery, SPParamTuple[] parameters)
        {
            // Each call builds its own Manager and connection and takes no connection from the
            // caller, so the query runs outside any connection the caller is using.
            Manager man = new Manager();
            IConnection conn = man.CreateConnection();
            // The cast to a nullable int lets a null scalar become 0 through ??, so 0 means no
            // matching claim.
            return (int?)conn.ExecuteSQLScalarQuery(scalarQuery, parameters) ?? 0;
        }

        #endregion executing scalar query

        #region Implement IComparable
        // Orders claims by GuarId alone, so two claims of the same guarantor compare as equal. For
        // example, GuarId 12 against 7 gives 1. Because the implementation is explicit, it is
        // reached only through IComparable<ClaimRecord>, as sorting and binary search do. other
        // must not be null, because its GuarId is read directly.
        int IComparable<ClaimRecord>.CompareTo(ClaimRecord other)
        {
            int retVal = 0;
            if (this.GuarId > other.GuarId)
            {
                retVal = 1;
            }
            else if (this.GuarId < other.GuarId)
            {
                retVal = -1;
            }
            else
            {
                retVal = 0;
            }

            return retVal;
        }
        #endregion
        #region ClaimStatusNoteRecord class

        /// <summary>
        /// This class holds the note related to the status in general.
        /// </summary>
        [TableMapping("FullNotes")]
        [ConstantColumnParameter("NoteType", (short)48)]
        public class ClaimStatusNoteRecord : Persistent, ICloneable
        {
            private int _noteId;
            private string _text;

            /// <summary>
            /// A note built this way has NoteId 0 and null text, which UpdateNote treats as not yet
            /// stored.
            /// </summary>
            public ClaimStatusNoteRecord()
            {
            }

            /// <summary>
            /// Loads the note by the claim's id, because status notes are stored under the same id
            /// as their claim.
            /// </summary>
            public ClaimStatusNoteRecord(int claimId)
            {
                Load<ClaimStatusNoteRecord>(claimId);
            }

            [ColumnMapping("NoteID")]
            [KeyColumn]
            public int NoteId
            {
                get { return _noteId; }
                set 
                {
                    // NoteId is the key column, so a change also sets KeyValueChanged. UpdateNote
                    // relies on that when it assigns the claim id before inserting and resets it
                    // to 0 after a failed insert.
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
                    if (_text != value)
                    {
                        Dirty = true;
                        _text = value; 
                    }
                }
            }


            public object Clone()
            {
                // The object initializer writes the private fields directly instead of going
                // through the setters, so copying does not raise Dirty or KeyValueChanged by
                // itself. Both flags are then copied from the source, which leaves the clone in
                // the same save state as the original.
                return new ClaimStatusNoteRecord
                {
                    _noteId = this._noteId,
                    _text = this._text,
                    Dirty = this.Dirty,
                    KeyValueChanged = this.KeyValueChanged
                };
            }
        }
        #endregion

    }
}
