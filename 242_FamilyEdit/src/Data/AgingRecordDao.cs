/*
 * Wraps a guarantor's aging record, which holds balances in age buckets and the last billing and
 * payment details, behind IAgingRecordDao. LoadAgingRec returns a separate wrapper and leaves this
 * instance as it is. GetNewAgingRec and SetAgingRec replace the record this instance holds. The
 * properties, UpdateRecord, InsertRecord, DeleteRecord and Clone all act on the held record, so
 * one of those setters must run first.
 */
using System;
using Rallato.Persist.Common;
using Rallato.PORep.Finance;

namespace FamilyEdit.Data
{
    public class AgingRecordDao : IAgingRecordDao
    {
        /// <summary>
        /// Null until GetNewAgingRec or SetAgingRec runs, or until the object initializer in
        /// LoadAgingRec sets it.
        /// </summary>
        private AgingRecord _agingRecord;

        public AgingRecordDao()
        {
        }

        /// <summary>
        /// The AgingRecord constructor loads the record from the guarantor id and connection, and
        /// the result goes into a new wrapper; this instance's own record does not change.
        /// </summary>
        public IAgingRecordDao LoadAgingRec(int guarId, IConnection con)
        {
            AgingRecord singleAgingRec = new AgingRecord(guarId, con);
            return new AgingRecordDao { _agingRecord = singleAgingRec };
        }

        public void UpdateRecord(IConnection con)
        {
            _agingRecord.Update(con);
        }

        public void GetNewAgingRec()
        {
            _agingRecord = new AgingRecord();
        }

        /// <summary>
        /// Returns the result of the record's Insert unchanged.
        /// </summary>
        public bool InsertRecord(IConnection con)
        {
            return _agingRecord.Insert(con);
        }

        public void DeleteRecord(IConnection con)
        {
            _agingRecord.Delete(con);
        }

        /// <summary>
        /// Puts the object from the record's Clone into a new wrapper, so the copy and this
        /// instance no longer share one record reference.
        /// </summary>
        public IAgingRecordDao Clone()
        {
            AgingRecordDao newRecDao = new AgingRecordDao();
            AgingRecord clonedRec = (AgingRecord)_agingRecord.Clone();
            newRecDao.SetAgingRec(clonedRec);
            return newRecDao;
        }

        public void SetAgingRec(AgingRecord tempAgingRec)
        {
            _agingRecord = tempAgingRec;
        }

        public decimal Aging0to30
        {
            get { return _agingRecord.Aging0to30; }
            set { _agingRecord.Aging0to30 = value; }
        }

        public decimal Aging31to60
        {
            get { return _agingRecord.Aging31to60; }
            set { _agingRecord.Aging31to60 = value; }
        }

        public decimal Aging61to90
        {
            get { return _agingRecord.Aging61to90; }
            set { _agingRecord.Aging61to90 = value; }
        }

        public decimal Aging91plus
        {
            get { return _agingRecord.Aging91plus; }
            set { _agingRecord.Aging91plus = value; }
        }

        public int GuarantorId
        {
            get { return _agingRecord.GuarantorId; }
            set { _agingRecord.GuarantorId = value; }
        }

        public byte BillingType
        {
            get { return _agingRecord.BillingType; }
            set { _agingRecord.BillingType = value; }
        }

        public DateTime AgingDate
        {
            get { return _agingRecord.AgingDate; }
            set { _agingRecord.AgingDate = value; }
        }

        public DateTime LastBillingDate
        {
            get { return _agingRecord.LastBillingDate; }
            set { _agingRecord.LastBillingDate = value; }
        }

        public decimal LastPayAmount
        {
            get { return _agingRecord.LastPayAmount; }
            set { _agingRecord.LastPayAmount = value; }
        }

        public DateTime LastPayDate
        {
            get { return _agingRecord.LastPayDate; }
            set { _agingRecord.LastPayDate = value; }
        }

        /// <summary>
        /// Maps onto LastInsurancePayAmt, and LastInsPayDate below maps onto LastInsurancePayDate.
        /// </summary>
        public decimal LastInsPayAmount
        {
            get { return _agingRecord.LastInsurancePayAmt; }
            set { _agingRecord.LastInsurancePayAmt = value; }
        }

        public DateTime LastInsPayDate
        {
            get { return _agingRecord.LastInsurancePayDate; }
            set { _agingRecord.LastInsurancePayDate = value; }
        }
    }
}
