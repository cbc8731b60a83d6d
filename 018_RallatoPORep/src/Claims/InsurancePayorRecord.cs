/*
 * Holds one row of payor settings: a numeric id, the payor's code and name, participation level,
 * source of payment and three yes/no switches. Each setter writes its backing field and sets the
 * inherited Dirty flag only when the new value differs, so assigning an equal value leaves Dirty
 * as it was. Nothing here ever clears the flag. GetByPayorId is the only query, and it matches on
 * the PayorId column rather than the numeric Id.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Claims
{
    [TableMapping("InsPayor")]
    [DefineFilter(SELBY_PAYOR_ID, "PayorId = ?", "@PayorId")]
    public class InsurancePayorRecord : Persistent
    {
        /// <summary>
        /// The class-level filter is registered under this name, and GetByPayorId must pass the
        /// same string to reach it.
        /// </summary>
        private const string SELBY_PAYOR_ID = "LoadByPayorId";

        private int id;
        private string payorId;
        private string payorName;
        private string participationLevel;
        private string sop;
        private bool isMedical;
        private bool isRealTime;
        private bool isDefault;

        public InsurancePayorRecord()
        { }

        /// <summary>
        /// Id is the numeric DBID column marked AutoNumber, separate from the PayorId string the
        /// filter matches on.
        /// </summary>
        [ColumnMapping("DBID"), AutoNumber]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if( id != value )
                {
                    id = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("PayorId")]
        public string PayorId
        {
            get
            {
                return payorId;
            }
            set
            {
                // String != compares contents, so replacing "X12" with another "X12" string leaves
                // Dirty untouched.
                if( payorId != value )
                {
                    payorId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("PayorName")]
        public string PayorName
        {
            get
            {
                return payorName;
            }
            set
            {
                if( payorName != value )
                {
                    payorName = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("ParticipationLevel")]
        public string ParticipationLevel
        {
            get
            {
                return participationLevel;
            }
            set
            {
                if( participationLevel != value )
                {
                    participationLevel = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("IsMedical")]
        public bool IsMedical
        {
            get
            {
                return isMedical;
            }
            set
            {
                if( isMedical != value )
                {
                    isMedical = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("IsRealTime")]
        public bool IsRealTime
        {
            get
            {
                return isRealTime;
            }
            set
            {
                if( isRealTime != value )
                {
                    isRealTime = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("IsDefault")]
        public bool IsDefault
        {
            get
            {
                return isDefault;
            }
            set
            {
                if( isDefault != value )
                {
                    isDefault = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping("SourceOfPayment")]
        public string SourceOfPayment
        {
            get
            {
                return sop;
            }
            set
            {
                if( sop != value )
                {
                    sop = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Returns a collection rather than one record because the filter matches on PayorId, not
        /// on the AutoNumber key column.
        /// </summary>
        public static EntityCollection<InsurancePayorRecord> GetByPayorId( IConnection con, string payorId )
        {
            return EntityCollection<InsurancePayorRecord>.LoadByFilter( con, SELBY_PAYOR_ID, payorId );
        }
    }
}
