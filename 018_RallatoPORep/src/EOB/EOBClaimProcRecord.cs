using System;
using Rallato.Persist;
using Rallato.Common.Claims;
using Rallato.Persist.Common;

namespace Rallato.PORep.EOB
{
    /// <summary>
    /// Maps one procedure line of an EOB claim. Every property setter marks the record Dirty only
    /// when the value actually changes, so assigning the same value leaves the record unchanged.
    /// </summary>
    [TableMapping("EOBClaimProc")]
    [DefineFilter(SELBY_EOBCLAIMID, "EOBClaimID = ? ORDER BY EOBClaimProcOrder", "@EOBClaimID")]
    public class EOBClaimProcRecord : Persistent
    {
        #region Filter Names
        private const string SELBY_EOBCLAIMID = "ByEOBClaimID";
        #endregion

        #region Field Members
        private int _eOBProcID;
        private int _eOBClaimID;
        private string _eOBProcCode;
        private int _rallatoProcID;
        private decimal _procCharge;
        private decimal _procPmtAmt;
        private string _eOBProcCode2;
        private DateTime _eOBProcDate;
        private byte _procAdjFlag;
        private byte _eOBClaimProcOrder;
        /// <summary>
        /// Starts at -1 rather than zero, so a record whose allowed amount was never set can be
        /// told apart from one with an allowed amount of zero.
        /// </summary>
        private decimal _allowedAmount = -1;
        #endregion

        #region Constructors and Initializers

        public EOBClaimProcRecord()
        {
        }

        /// <summary>
        /// Loads the row whose key equals eOBProcID; the parameterless constructor leaves every
        /// field at its default, apart from AllowedAmount.
        /// </summary>
        public EOBClaimProcRecord(int eOBProcID)
        {
            this.Load<EOBClaimProcRecord>(eOBProcID);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the EOBProcID for this instance.
        /// </summary>
        [ColumnMapping("EOBProcId"), AutoNumber]
        public int EOBProcID
        {
            get { return _eOBProcID; }
            set
            {
                if (_eOBProcID != value)
                {
                    // Only the key property sets KeyValueChanged, in addition to Dirty, when it
                    // changes.
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    _eOBProcID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBClaimID for this instance.
        /// </summary>
        [ColumnMapping("EOBClaimId")]
        public int EOBClaimID
        {
            get { return _eOBClaimID; }
            set
            {
                if (_eOBClaimID != value)
                {
                    this.Dirty = true;
                    _eOBClaimID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBProcCode for this instance.
        /// </summary>
        [ColumnMapping("EOBProcCode")]
        public string EOBProcCode
        {
            get { return _eOBProcCode; }
            set
            {
                if (_eOBProcCode != value)
                {
                    this.Dirty = true;
                    _eOBProcCode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the RallatoProcID for this instance.
        /// </summary>
        [ColumnMapping("RallatoProcId")]
        public int RallatoProcID
        {
            get { return _rallatoProcID; }
            set
            {
                if (_rallatoProcID != value)
                {
                    this.Dirty = true;
                    _rallatoProcID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ProcCharge for this instance.
        /// </summary>
        [ColumnMapping("ProcCharge")]
        public decimal ProcCharge
        {
            get { return _procCharge; }
            set
            {
                if (_procCharge != value)
                {
                    this.Dirty = true;
                    _procCharge = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ProcPmtAmt for this instance.
        /// </summary>
        [ColumnMapping("ProcPmtAmt")]
        public decimal ProcPmtAmt
        {
            get { return _procPmtAmt; }
            set
            {
                if (_procPmtAmt != value)
                {
                    this.Dirty = true;
                    _procPmtAmt = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBProcCode2 for this instance.
        /// </summary>
        [ColumnMapping("EOBProcCode2")]
        public string EOBProcCode2
        {
            get { return _eOBProcCode2; }
            set
            {
                if (_eOBProcCode2 != value)
                {
                    this.Dirty = true;
                    _eOBProcCode2 = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBProcDate for this instance.
        /// </summary>
        [ColumnMapping("EOBProcDate")]
        public DateTime EOBProcDate
        {
            get { return _eOBProcDate; }
            set
            {
                if (_eOBProcDate != value)
                {
                    this.Dirty = true;
                    _eOBProcDate = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ProcAdjFlag for this instance.
        /// </summary>
        [ColumnMapping("ArocAdjfFlag")]
        public byte ProcAdjFlag
        {
            get { return _procAdjFlag; }
            set
            {
                if (_procAdjFlag != value)
                {
                    this.Dirty = true;
                    _procAdjFlag = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the EOBClaimProcOrder for this instance.
        /// </summary>
        [ColumnMapping("EOBClaimProcOrder")]
        public byte EOBClaimProcOrder
        {
            get { return _eOBClaimProcOrder; }
            set
            {
                if (_eOBClaimProcOrder != value)
                {
                    this.Dirty = true;
                    _eOBClaimProcOrder = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the AllowedAmount for this instance.
        /// </summary>
        [ColumnMapping("AllowedAmount")]
        public decimal AllowedAmount
        {
            get { return _allowedAmount; }
            set
            {
                if (_allowedAmount != value)
                {
                    this.Dirty = true;
                    _allowedAmount = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when EOBProcCode is at most 48 characters and EOBProcCode2 is empty or
        /// at most 48 characters.
        /// </summary>
        public bool IsValid()
        {
            // A null EOBProcCode makes the lifted comparison false, so a missing primary code
            // fails validation, while a null or empty second code passes.
            return _eOBProcCode?.Length <= 48 &&
                   (String.IsNullOrEmpty(_eOBProcCode2) || _eOBProcCode2?.Length <= 48);
        }

        /// <summary>
        /// Selects zero or more EOBClaimProcRecords by EOBClaimID. 
        /// </summary>
        /// <param name="iEOBClaimID">Specifies the value to use as the query criterion when 
        /// selecting records. </param>
        /// <returns>An EntityCollection that contains the selected EOBClaimProc records.</returns>
        public static EntityCollection<EOBClaimProcRecord> SelectByEOBClaimID(int iEOBClaimID)
        {
            // The claim id is passed positionally and fills the single ? placeholder of the
            // filter.
            return EntityCollection<EOBClaimProcRecord>.LoadByFilter(SELBY_EOBCLAIMID, new object[] { iEOBClaimID });
        }
    }
}
