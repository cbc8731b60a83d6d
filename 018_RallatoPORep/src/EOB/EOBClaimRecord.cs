using System;
using Rallato.Persist;
using Rallato.Common.Claims;
using Rallato.Persist.Common;

namespace Rallato.PORep.EOB
{
    /// <summary>
    /// Maps one claim within an EOB. Setters mark the record Dirty only when the value actually
    /// changes.
    /// </summary>
    [TableMapping("EOBClaim")]
    [DefineFilter(SELBY_EOBID, "EOBId = ?", "@EOBId")]
    public class EOBClaimRecord : Persistent
    {
        #region Filter Names
        private const string SELBY_EOBID = "ByClaimId";
        #endregion

        #region Field Members
        private int _eOBClaimID;
        private string _claimGUID;
        private int _eOBID;
        private EEOBProcessStatusType _statusCode;
        private byte _splitFlag;
        private int _rallatoClaimID;
        private string _patLastName;
        private string _patFirstName;
        private string _patMIName;
        private string _subScLastName;
        private string _subScFirstName;
        private string _subScMIName;
        private string _subscriberID;
        private decimal _eOBClaimAmount;
        private decimal _claimPayAmount;
        private byte _claimAdjFlag;
        private int _dCAttachID;
        private EEOBeStatusType _eStatus;
        private EEOBClaimType _claimType;
        private DateTime _claimDateOfServ;
        private decimal _paymentTotal;
        private decimal _adjustmentTotal;
        private String _claimControlNumber;
        #endregion

        #region Constructors and Initializers
        public EOBClaimRecord()
        {
        }

        /// <summary>
        /// Delegates with a null connection, leaving the choice of connection to Load.
        /// </summary>
        [Obsolete]
        public EOBClaimRecord(int eOBClaimID) : this(null, eOBClaimID)
        {
        }

        /// <summary>
        /// Loads the row by key on the given connection, so the read can share that connection with
        /// other work.
        /// </summary>
        public EOBClaimRecord(IConnection connection, int eOBClaimID)
        {
            this.Load<EOBClaimRecord>(eOBClaimID, connection);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the EOBClaimID for this instance.
        /// </summary>
        [ColumnMapping("Eobclaimid"), AutoNumber]
        public int EOBClaimID
        {
            get { return _eOBClaimID; }
            set
            {
                if (_eOBClaimID != value)
                {
                    // Changing the key sets KeyValueChanged as well as Dirty.
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    _eOBClaimID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClaimGUID for this instance.
        /// </summary>
        [ColumnMapping("Claimguid")]
        public string ClaimGUID
        {
            get { return _claimGUID; }
            set
            {
                if (_claimGUID != value)
                {
                    this.Dirty = true;
                    _claimGUID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBID for this instance.
        /// </summary>
        [ColumnMapping("Eobid")]
        public int EOBID
        {
            get { return _eOBID; }
            set
            {
                if (_eOBID != value)
                {
                    this.Dirty = true;
                    _eOBID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusCode for this instance.
        /// </summary>
        [ColumnMapping("Statuscode")]
        public EEOBProcessStatusType StatusCode
        {
            get { return _statusCode; }
            set
            {
                if (_statusCode != value)
                {
                    this.Dirty = true;
                    _statusCode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SplitFlag for this instance.
        /// </summary>
        [ColumnMapping("Splitflag")]
        public byte SplitFlag
        {
            get { return _splitFlag; }
            set
            {
                if (_splitFlag != value)
                {
                    this.Dirty = true;
                    _splitFlag = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the RallatoClaimID for this instance.
        /// </summary>
        [ColumnMapping("Dtxclaimid")]
        public int RallatoClaimID
        {
            get { return _rallatoClaimID; }
            set
            {
                if (_rallatoClaimID != value)
                {
                    this.Dirty = true;
                    _rallatoClaimID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the PatLastName for this instance.
        /// </summary>
        [ColumnMapping("Patlastname")]
        public string PatLastName
        {
            get { return _patLastName; }
            set
            {
                if (_patLastName != value)
                {
                    this.Dirty = true;
                    _patLastName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the PatFirstName for this instance.
        /// </summary>
        [ColumnMapping("Patfirstname")]
        public string PatFirstName
        {
            get { return _patFirstName; }
            set
            {
                if (_patFirstName != value)
                {
                    this.Dirty = true;
                    _patFirstName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the PatMIName for this instance.
        /// </summary>
        [ColumnMapping("Patminame")]
        public string PatMIName
        {
            get { return _patMIName; }
            set
            {
                if (_patMIName != value)
                {
                    this.Dirty = true;
                    _patMIName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubScLastName for this instance.
        /// </summary>
        [ColumnMapping("Subsclastname")]
        public string SubScLastName
        {
            get { return _subScLastName; }
            set
            {
                if (_subScLastName != value)
                {
                    this.Dirty = true;
                    _subScLastName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubScFirstName for this instance.
        /// </summary>
        [ColumnMapping("Subscfirstname")]
        public string SubScFirstName
        {
            get { return _subScFirstName; }
            set
            {
                if (_subScFirstName != value)
                {
                    this.Dirty = true;
                    _subScFirstName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubScMIName for this instance.
        /// </summary>
        [ColumnMapping("Subscminame")]
        public string SubScMIName
        {
            get { return _subScMIName; }
            set
            {
                if (_subScMIName != value)
                {
                    this.Dirty = true;
                    _subScMIName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubscriberID for this instance.
        /// </summary>
        [ColumnMapping("SubscriberId")]
        public string SubscriberID
        {
            get { return _subscriberID; }
            set
            {
                if (_subscriberID != value)
                {
                    this.Dirty = true;
                    _subscriberID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBClaimAmount for this instance.
        /// </summary>
        [ColumnMapping("EobClaimAmt")]
        public decimal EOBClaimAmount
        {
            get { return _eOBClaimAmount; }
            set
            {
                if (_eOBClaimAmount != value)
                {
                    this.Dirty = true;
                    _eOBClaimAmount = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClaimPayAmount for this instance.
        /// </summary>
        [ColumnMapping("ClaimPayAmt")]
        public decimal ClaimPayAmount
        {
            get { return _claimPayAmount; }
            set
            {
                if (_claimPayAmount != value)
                {
                    this.Dirty = true;
                    _claimPayAmount = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClaimAdjFlag for this instance.
        /// </summary>
        [ColumnMapping("ClaimAdjFlag")]
        public byte ClaimAdjFlag
        {
            get { return _claimAdjFlag; }
            set
            {
                if (_claimAdjFlag != value)
                {
                    this.Dirty = true;
                    _claimAdjFlag = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the DCAttachID for this instance.
        /// </summary>
        [ColumnMapping("DCAttachId")]
        public int DCAttachID
        {
            get { return _dCAttachID; }
            set
            {
                if (_dCAttachID != value)
                {
                    this.Dirty = true;
                    _dCAttachID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EStatus for this instance.
        /// </summary>
        [ColumnMapping("EStatus")]
        public EEOBeStatusType EStatus
        {
            get { return _eStatus; }
            set
            {
                if (_eStatus != value)
                {
                    this.Dirty = true;
                    _eStatus = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBClaimType for this instance.
        /// </summary>
        [ColumnMapping("ClaimType")]
        public EEOBClaimType ClaimType
        {
            get { return _claimType; }
            set
            {
                if (_claimType != value)
                {
                    this.Dirty = true;
                    _claimType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClaimDateOfServ for this instance.
        /// </summary>
        [ColumnMapping("ClaimDateOfServ")]
        public DateTime ClaimDateOfServ
        {
            get { return _claimDateOfServ; }
            set
            {
                if (_claimDateOfServ != value)
                {
                    this.Dirty = true;
                    _claimDateOfServ = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the PaymentTotal for this instance.
        /// </summary>
        [ColumnMapping("PaymentTotal")]
        public decimal PaymentTotal
        {
            get { return _paymentTotal; }
            set
            {
                if (_paymentTotal != value)
                {
                    this.Dirty = true;
                    _paymentTotal = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the AdjustmentTotal for this instance.
        /// </summary>
        [ColumnMapping("AdjustmentTotal")]
        public decimal AdjustmentTotal
        {
            get { return _adjustmentTotal; }
            set
            {
                if (_adjustmentTotal != value)
                {
                    this.Dirty = true;
                    _adjustmentTotal = value;
                }
            }
        }

        [ColumnMapping("ClaimControlNumber")]
        public String ClaimControlNumber
        {
            get { return _claimControlNumber; }
            set
            {
                if (_claimControlNumber != value)
                {
                    this.Dirty = true;
                    _claimControlNumber = value;
                }
            }
        }

        /// <summary>
        /// Carries no ColumnMapping and does not set Dirty, so it is held only in memory and is
        /// never loaded or saved with the record.
        /// </summary>
        public String PayerClaimControlNumber { get; set; }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Checks each mapped string field against its maximum length; all limits must hold for the
        /// record to be valid.
        /// </summary>
        public bool IsValid()
        {
            // Middle names and the control number may be null. The other fields are dereferenced
            // directly, so any of those strings being null throws NullReferenceException instead
            // of returning false. Callers must set those six fields before calling this.
            return _claimGUID.Length <= 36 &&
                   _patLastName.Length <= 35 &&
                   _patFirstName.Length <= 25 &&
                   (_patMIName == null || _patMIName.Length <= 25) &&
                   _subScLastName.Length <= 35 &&
                   _subScFirstName.Length <= 25 &&
                   (_subScMIName == null || _subScMIName.Length <= 25) &&
                   _subscriberID.Length <= 80 &&
                   (_claimControlNumber == null || _claimControlNumber.Length <= 35);
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Selects zero or more EOBClaimRecords by EOBId. 
        /// </summary>
        /// <param name="con">Database connection to use</param>
        /// <param name="iEOBId">Specifies the value to use as the query criterion when 
        /// selecting records. </param>
        /// <returns>An EntityCollection that contains the selected EOB records.</returns>
        public static EntityCollection<EOBClaimRecord> SelectByEOBId(IConnection con, int iEOBId)
        {
            // Runs on the supplied connection, with iEOBId filling the filter's single
            // placeholder.
            return EntityCollection<EOBClaimRecord>.LoadByFilter(con, SELBY_EOBID, new Object[] { iEOBId });
        }
        #endregion
    }
}
