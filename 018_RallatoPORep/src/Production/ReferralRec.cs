/*
 * Maps one row of the Referral table, whose auto-numbered RefId is its key.
 * GetReferralRecByReferralId looks a referral up in a collection sorted by ReferralId, using the
 * CompareTo ordering, or loads it by id from the store when no collection is given.
 */
using System;
using System.Linq;
using Persist = Rallato.Persist;

namespace Rallato.PORep.Production
{
    [Persist::TableMapping("Referral")]
    public class ReferralRec : Persist::Persistent, IComparable<ReferralRec>
    {
        #region Private Variables
        private int       _referralId;
        private bool      _nonPersonFlag;
        #endregion

        public ReferralRec() : base() { }

        public ReferralRec(int referralId) : base()
        {
            // Loads the row whose key equals referralId into this instance.
            Load<ReferralRec>(referralId);
        }

        #region Public Properties
        [Persist::ColumnMapping("RefId"), Persist::AutoNumber]
        public int ReferralId
        {
            get { return _referralId; }
            set
            {
                if (_referralId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _referralId = value;
                }
            }
        }

        [Persist::ColumnMapping("nonpersonflag")]
        public bool IsNonPerson
        {
            get { return _nonPersonFlag; }
            set
            {
                if (_nonPersonFlag != value)
                {
                    Dirty = true;
                    _nonPersonFlag = value;
                }
            }
        }
        #endregion

        public static ReferralRec GetReferralRecByReferralId(int refIdWeAreLookingFor, Persist::EntityCollection<ReferralRec> allReferralRecords)
        {
            ReferralRec retVal = null;
            // Every path assigns a ReferralRec: the match from the collection, a blank record on a
            // miss, or one loaded by id when there is no collection. Callers never get null from
            // the lookup paths here.
            if (allReferralRecords != null)
            {
                int ourMatch = -1;
                ReferralRec templateMatch = new ReferralRec();
                templateMatch.ReferralId = refIdWeAreLookingFor;
                ourMatch = allReferralRecords.BinarySearch(templateMatch);
                if ((ourMatch >= 0) && (ourMatch < allReferralRecords.Count))
                {
                    retVal = allReferralRecords[ourMatch];
                }
                else
                {
                    // A miss in a supplied collection gives a fresh record with ReferralId 0
                    // instead of falling back to a load by id.
                    retVal = new ReferralRec();
                }
            }
            else
            {
                retVal = new ReferralRec(refIdWeAreLookingFor);
            }
            return retVal;
        }

        #region IComparable<ReferralRec> Members

        /// <summary>
        /// Orders by ReferralId only, which is the order BinarySearch needs the supplied collection
        /// to be sorted in.
        /// </summary>
        int System.IComparable<ReferralRec>.CompareTo(ReferralRec other)
        {
            int retVal =0;

            if (this.ReferralId > other.ReferralId)
                retVal =1;
            else if (this.ReferralId < other.ReferralId)
                retVal =-1;
            else
                retVal =0;

            return retVal;
        }

        #endregion
    }
}
