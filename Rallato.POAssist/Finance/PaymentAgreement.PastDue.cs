using System;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// The agreement's standing on a given day (the Daily Huddle, 058, asks it for the huddle date):
    /// the payment figures that 018's PmtAgreeRecord.PaymentInfo works out for that day.
    /// </summary>
    public partial class PaymentAgreement
    {
        private readonly DateTime asOfDate = DateTime.Today;
        private PmtAgreeRecord.PaymentInfo paymentInfo;

        public PaymentAgreement(int guarId, DateTime asOfDate) : this(guarId)
        {
            this.asOfDate = asOfDate;
        }

        private PmtAgreeRecord.PaymentInfo Info
        {
            get
            {
                if (paymentInfo == null)
                {
                    if (record.PAID == 0)
                        return paymentInfo = new PmtAgreeRecord.PaymentInfo();
                    using (Connection con = Manager.GetNewConnection())
                    {
                        con.Open();
                        paymentInfo = new PmtAgreeRecord.PaymentInfo(record, asOfDate, con);
                    }
                }
                return paymentInfo;
            }
        }

        public decimal PayAgreementBalance => Info.RemainingBal;

        public decimal PastDueAmount => Info.AmtPastDue;

        public DateTime LastPayment => Info.LastPmt;

        /// <summary>True when a saved agreement has an amount past due on the agreement's day.</summary>
        public bool HasPaymentAgreementPastDue()
        {
            return record.PAID != 0 && PastDueAmount > 0;
        }
    }
}
