using System;
using Pelnero.Common.Entities;
using Rallato.Common.Finance;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// A payment agreement with its guarantor, balances, aging and saved card, read from the view
    /// admin.paymentagreementview. What is due (amount, past due, next date, remaining balance,
    /// missed payments) is worked out as of AsOfDate (today unless set) from the payments and
    /// charges posted since the agreement, as PmtAgreeRecord.PaymentInfo does it.
    /// </summary>
    [ViewMapping("PaymentAgreementView")]
    public partial class PaymentAgreementWithDataRecord : Persistent, IPaymentAgreementWithData
    {
        private DateTime asOfDate = DateTime.Today;
        private PmtAgreeRecord.PaymentInfo paymentInfo;

        [ColumnMapping("guarid")] public int Guarid { get; set; }
        [ColumnMapping("firstname")] public string Firstname { get; set; } = string.Empty;
        [ColumnMapping("mi")] public string Mi { get; set; } = string.Empty;
        [ColumnMapping("lastname")] public string Lastname { get; set; } = string.Empty;
        [ColumnMapping("provid1")] public string Provid1 { get; set; }
        [ColumnMapping("billingtype")] public byte Billingtype { get; set; }
        [ColumnMapping("btdescription")] public string BTDescription { get; set; }
        [ColumnMapping("agreementid")] public int AgreementId { get; set; }
        [ColumnMapping("interval")] public byte Interval { get; set; }
        [ColumnMapping("paymentamt")] public decimal Paymentamt { get; set; }
        [ColumnMapping("panotecount")] public int Panotecount { get; set; }
        [ColumnMapping("guarnotecount")] public int Guarnotecount { get; set; }
        [ColumnMapping("agreementdate")] public DateTime Agreementdate { get; set; }
        [ColumnMapping("pabalance")] public decimal Pabalance { get; set; }
        [ColumnMapping("firstpaymentdate")] public DateTime Firstpaymentdate { get; set; }
        [ColumnMapping("paymentcount")] public short Paymentcount { get; set; }
        [ColumnMapping("phone")] public string Phone { get; set; }
        [ColumnMapping("workphone")] public string Workphone { get; set; }
        [ColumnMapping("mobilephone")] public string MobilePhone { get; set; }
        [ColumnMapping("familybalance")] public decimal FamilyBalance { get; set; }
        [ColumnMapping("lastpaydate")] public DateTime Lastpaydate { get; set; }
        [ColumnMapping("lastpayamt")] public decimal Lastpayamt { get; set; }
        [ColumnMapping("lastbillingdate")] public DateTime Lastbillingdate { get; set; }
        [ColumnMapping("aging0to30")] public decimal Aging0to30 { get; set; }
        [ColumnMapping("aging31to60")] public decimal Aging31to60 { get; set; }
        [ColumnMapping("aging61to90")] public decimal Aging61to90 { get; set; }
        [ColumnMapping("aging91plus")] public decimal Aging91plus { get; set; }
        [ColumnMapping("token")] public string Token { get; set; }
        [ColumnMapping("consentid")] public int ConsentId { get; set; }
        [ColumnMapping("lastfour")] public string LastFour { get; set; }
        [ColumnMapping("expirationdate")] public DateTime ExpirationDate { get; set; }
        [ColumnMapping("cardtype")] public byte CardType { get; set; }

        /// <summary>Setting another date works the amounts out again for that date.</summary>
        public DateTime AsOfDate
        {
            get { return asOfDate; }
            set { asOfDate = value; paymentInfo = null; }
        }

        public bool HasAgreementNote => Panotecount > 0;

        public bool HasGuarantorNote => Guarnotecount > 0;

        public string IntervalString => new PmtAgreeRecord { Interval = (EPaymentAgreementInterval)Interval }.IntervalString;

        public decimal AmountDue => Info.AmtDue;

        public decimal AmtPastDue => Info.AmtPastDue;

        public DateTime NextPaymentDate => Info.NextPmtDate;

        public decimal RemainingBalance => Info.RemainingBal;

        public int NumberofPaymentsMissed => Info.MissedPmts;

        /// <summary>Agreements sort by guarantor name (last, first, middle initial).</summary>
        public int CompareTo(object obj)
        {
            var other = obj as IPaymentAgreementWithData;
            if (other == null)
            {
                return 1;
            }
            int result = string.Compare(Lastname, other.Lastname, StringComparison.CurrentCultureIgnoreCase);
            if (result == 0)
            {
                result = string.Compare(Firstname, other.Firstname, StringComparison.CurrentCultureIgnoreCase);
            }
            return result != 0 ? result : string.Compare(Mi, other.Mi, StringComparison.CurrentCultureIgnoreCase);
        }

        private PmtAgreeRecord.PaymentInfo Info
        {
            get
            {
                if (paymentInfo == null)
                {
                    var agreement = new PmtAgreeRecord
                    {
                        PAID = AgreementId,
                        GuarId = Guarid,
                        PADate = Agreementdate,
                        PABalance = Pabalance,
                        PmtAmount = Paymentamt,
                        FirstPmtDate = Firstpaymentdate,
                        Interval = (EPaymentAgreementInterval)Interval,
                        PmtCount = Paymentcount
                    };
                    using (Connection connection = Manager.GetNewConnection())
                    {
                        connection.Open();
                        paymentInfo = new PmtAgreeRecord.PaymentInfo(agreement, asOfDate, connection);
                    }
                }
                return paymentInfo;
            }
        }
    }
}
