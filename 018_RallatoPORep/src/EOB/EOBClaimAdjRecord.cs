/*
 * Maps one row of the EOBClaimAdj table to an object whose typed properties track edits for the
 * Persistent base class. Each setter compares the new value with the stored one and raises Dirty
 * only on a real change. Changing the auto-numbered EOBAdjID also raises KeyValueChanged. Rows are
 * read one at a time through the keyed constructor, or in bulk through SelectByEOBClaimID, which
 * runs the ByEOBClaimID filter declared on the class. IsValid is a separate check that callers can
 * run.
 */
using Rallato.Common.Claims;
using Rallato.Persist;

namespace Rallato.PORep.EOB
{
    [TableMapping("EOBClaimAdj")]
    [DefineFilter("ByEOBClaimID", "EOBClaimID = ?", "@EOBClaimID")]
    public class EOBClaimAdjRecord : Persistent
    {
        /// <summary>
        /// Must match the name in the DefineFilter attribute above, because SelectByEOBClaimID
        /// looks the filter up by this string.
        /// </summary>
        private const string SELBY_EOBCLAIMID = "ByEOBClaimID";

        private int _eOBAdjID;
        private int _eOBClaimID;
        private EEOBClaimLevelType _claimProcType;
        private int _eOBProcID;
        private EEOBClaimAdjGroupType _claimAdjGroup;
        private string _claimAdjReason;
        private decimal _claimAdjAmount;

        public EOBClaimAdjRecord() { }

        /// <summary>
        /// Passes the adjustment id to the base Load, which fills the new object from the stored
        /// row with that id.
        /// </summary>
        public EOBClaimAdjRecord(int eOBAdjID) => Load<EOBClaimAdjRecord>(eOBAdjID);

        [ColumnMapping("EOBAdjId")]
        [AutoNumber]
        public int EOBAdjID
        {
            get => _eOBAdjID;
            set
            {
                // Assigning the value already held leaves Dirty and KeyValueChanged as they were,
                // so re-setting the same key does not count as an edit.
                if (_eOBAdjID != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _eOBAdjID = value;
                }
            }
        }

        [ColumnMapping("EOBClaimId")]
        public int EOBClaimID
        {
            get => _eOBClaimID;
            set
            {
                if (_eOBClaimID != value)
                {
                    Dirty = true;
                    _eOBClaimID = value;
                }
            }
        }

        [ColumnMapping("ClaimProcType")]
        public EEOBClaimLevelType ClaimProcType
        {
            get => _claimProcType;
            set
            {
                if (_claimProcType != value)
                {
                    Dirty = true;
                    _claimProcType = value;
                }
            }
        }

        [ColumnMapping("EOBProcId")]
        public int EOBProcID
        {
            get => _eOBProcID;
            set
            {
                if (_eOBProcID != value)
                {
                    Dirty = true;
                    _eOBProcID = value;
                }
            }
        }

        [ColumnMapping("ClaimAdjGroup")]
        public EEOBClaimAdjGroupType ClaimAdjGroup
        {
            get => _claimAdjGroup;
            set
            {
                if (_claimAdjGroup != value)
                {
                    Dirty = true;
                    _claimAdjGroup = value;
                }
            }
        }

        [ColumnMapping("ClaimAdjReason")]
        public string ClaimAdjReason
        {
            get => _claimAdjReason;
            set
            {
                if (_claimAdjReason != value)
                {
                    Dirty = true;
                    _claimAdjReason = value;
                }
            }
        }

        [ColumnMapping("ClaimAdjAmt")]
        public decimal ClaimAdjAmount
        {
            get => _claimAdjAmount;
            set
            {
                if (_claimAdjAmount != value)
                {
                    Dirty = true;
                    _claimAdjAmount = value;
                }
            }
        }

        /// <summary>
        /// Returns false only when the reason has more than five characters, and an empty string
        /// passes. No other field is checked.
        /// </summary>
        public bool IsValid()
        {
            if (_claimAdjReason.Length > 5)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The id fills the single ? in the filter, so passing 42 returns every adjustment whose
        /// EOBClaimID is 42, or an empty collection when none match.
        /// </summary>
        public static EntityCollection<EOBClaimAdjRecord> SelectByEOBClaimID(int iEOBClaimID) => EntityCollection<EOBClaimAdjRecord>.LoadByFilter(SELBY_EOBCLAIMID, iEOBClaimID);
    }
}
