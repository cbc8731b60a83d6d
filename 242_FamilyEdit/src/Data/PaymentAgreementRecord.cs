/*
 * Wraps one PmtAgreeRecord, supplied through SetPaymentAgreement, exposing its date, guarantor and
 * balance and passing Delete and Update through.
 */
using System;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace FamilyEdit.Data
{
    public class PaymentAgreementRecord : IPaymentAgreementRecord
    {
        private PmtAgreeRecord _pmtAgreeRecord;
        public void SetPaymentAgreement(PmtAgreeRecord pmtAgreeRecord)
        {
            _pmtAgreeRecord = pmtAgreeRecord;
        }


        public DateTime AgreementDate
        {
            get { return _pmtAgreeRecord.PADate; }
        }

        public int GuarId
        {
            get { return _pmtAgreeRecord.GuarId; }
            set { _pmtAgreeRecord.GuarId = value; }
        }

        public decimal PABalance
        {
            get { return _pmtAgreeRecord.PABalance; }
        }

        public bool HasAgreement
        {
            // Only this member checks for a missing record. An agreement counts as present only
            // when its amount due is above zero, so a record with zero due reports false.
            get { return (_pmtAgreeRecord != null && _pmtAgreeRecord.AmountDue > 0); }
        }

        public bool Delete(IConnection con)
        {
            return _pmtAgreeRecord.Delete(con);
        }

        public bool Update(IConnection con)
        {
            return _pmtAgreeRecord.Update(con);
        }

    }
}
