using System.Collections.Generic;
using Rallato.Common;
using Rallato.PORep.Claims;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Finance;

namespace SearchPayments
{
    /// <summary>
    /// Caches records by id for one report run, so each patient, payment type and carrier is loaded
    /// once however many rows refer to it. Not synchronized, so use it from one thread at a time.
    /// </summary>
    public class SearchPaymentCache
    {
        private readonly SortedDictionary<int, SmallPatientRecord> _smallPatientRecord;
        /// <summary>
        /// Payment types are keyed by byte, so only ids 0 to 255 can be cached.
        /// </summary>
        private readonly SortedDictionary<byte, PaymentTypeRecord> _defPaymentRecord;
        private readonly SortedDictionary<int, ClaimInsuranceCarrierInfoRecord> _claimInsuranceCarrierInfoRecord;

        public SearchPaymentCache()
        {
            _smallPatientRecord = new SortedDictionary<int, SmallPatientRecord>();
            _defPaymentRecord = new SortedDictionary<byte, PaymentTypeRecord>();
            _claimInsuranceCarrierInfoRecord = new SortedDictionary<int, ClaimInsuranceCarrierInfoRecord>();
        }


        /// <summary>
        /// Clears every cache so the next lookup loads the record again. Call it before a new
        /// search if the underlying data may have changed.
        /// </summary>
        internal void PurgeCaches()
        {
            _smallPatientRecord?.Clear();
            _defPaymentRecord?.Clear();
            _claimInsuranceCarrierInfoRecord?.Clear();
        }

        /// <summary>
        /// Populates if necessary the cache field, then returns the desired data
        /// </summary>
        public string PatientName(int recId)
        {
            var _rec = GetSmallPatientRecord(recId);
            var retVal = _rec.Name_LFM;
            return retVal;
        }

        public Rallato.Common.Patient.EPatientStatus PatientStatus(int recId)
        {
            var _rec = GetSmallPatientRecord(recId);
            var retVal = _rec.Status;
            return retVal;
        }

        /// <summary>
        /// Populates if necessary the cache field, then returns the desired data
        /// </summary>
        public string PaymentDescription(byte recId)
        {
            var _rec = GetDefPaymentRecord(recId);
            var retVal = _rec.Description;
            return retVal;
        }

        /// <summary>
        /// Populates if necessary the cache field, then returns the desired data
        /// </summary>
        public Rallato.Common.PORep.EInsCarrierFlag InsFlag(int recId)
        {
            var _rec = GetClaimInsuranceCarrierInfoRecord(recId);
            var retVal = _rec.InsFlag;
            return retVal;
        }

        /// <summary>
        /// Populates if necessary the cache field, then returns the desired data
        /// </summary>
        public string InsuranceCarrier(int recId)
        {
            var _rec = GetClaimInsuranceCarrierInfoRecord(recId);
            var retVal = _rec.InsCarrierName;
            return retVal;
        }

        /// <summary>
        /// Populates if necessary the cache field, then returns the desired data
        /// </summary>
        public string SubscriberName(int recId)
        {
            var _rec = GetClaimInsuranceCarrierInfoRecord(recId);
            // This also fills the patient cache, so a later PatientName call for the same party id
            // will not load the record again.
            var _rec2 = GetSmallPatientRecord(_rec.InsPartyId);
            var retVal = _rec2.Name_LFM;
            return retVal;
        }
      

        /// <summary>
        /// If in cache, returns it, else creates the object, caches it, and returns it.
        /// </summary>
        public SmallPatientRecord GetSmallPatientRecord(int recId)
        {
            SmallPatientRecord thisRecord;
            // An id that is not cached is always constructed and added, even if no record exists
            // for it. Whatever the constructor returns for a missing id stays cached until
            // PurgeCaches.
            if (_smallPatientRecord.ContainsKey(recId))
            {
                _smallPatientRecord.TryGetValue(recId, out thisRecord);
            }
            else
            {
                // Loading happens inside the record's constructor, so the first call for each id
                // pays the load cost and later calls return the same instance.
                thisRecord = new SmallPatientRecord(recId);
                _smallPatientRecord.Add(recId, thisRecord);
            }

            return thisRecord;
        }

        /// <summary>
        /// If in cache, returns it, else creates the object, caches it, and returns it.
        /// </summary>
        public PaymentTypeRecord GetDefPaymentRecord(byte recId)
        {
            PaymentTypeRecord thisRecord;
            if (_defPaymentRecord.ContainsKey(recId))
            {
                _defPaymentRecord.TryGetValue(recId, out thisRecord);
            }
            else
            {
                // A payment type id seen for the first time is loaded here and kept for every
                // later row that has that type.
                thisRecord = new PaymentTypeRecord(recId);
                _defPaymentRecord.Add(recId, thisRecord);
            }

            return thisRecord;
        }

        /// <summary>
        /// If in cache, returns it, else creates the object, caches it, and returns it.
        /// </summary>
        public Rallato.PORep.Claims.ClaimInsuranceCarrierInfoRecord GetClaimInsuranceCarrierInfoRecord(int recId)
        {
            ClaimInsuranceCarrierInfoRecord thisRecord;
            if (_claimInsuranceCarrierInfoRecord.ContainsKey(recId))
            {
                _claimInsuranceCarrierInfoRecord.TryGetValue(recId, out thisRecord);
            }
            else
            {
                // InsFlag, InsuranceCarrier and SubscriberName all share this one cached carrier
                // record per id.
                thisRecord = new ClaimInsuranceCarrierInfoRecord(recId);
                _claimInsuranceCarrierInfoRecord.Add(recId, thisRecord);
            }

            return thisRecord;
        }
    }
}
