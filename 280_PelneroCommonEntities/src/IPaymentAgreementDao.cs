/*
 * Declares loading a guarantor's payment agreements, each returned as an IPaymentAgreementWithData
 * row carrying agreement terms, guarantor contact details, balances with aging buckets and stored
 * card details. Load comes in four overloads: with or without an as-of date, and with or without a
 * caller-supplied connection, so callers already holding a connection can reuse it.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace Pelnero.Common.Entities
{
    public interface IPaymentAgreementDao
    {
        List<IPaymentAgreementWithData> Load(int guarId);

        List<IPaymentAgreementWithData> Load(int guarId, IConnection connection);

        List<IPaymentAgreementWithData> Load(int guarId, DateTime asOfDate);

        List<IPaymentAgreementWithData> Load(int guarId, DateTime asOfDate, IConnection connectionParam);
    }

    /// <summary>
    /// Rows implement IComparable, so a returned list can be sorted with List.Sort; the ordering
    /// itself is set by the implementing class.
    /// </summary>
    public interface IPaymentAgreementWithData : IComparable
    {
        int Guarid { get; set; }
        string Firstname { get; set; }
        string Mi { get; set; }
        string Lastname { get; set; }
        string Provid1 { get; set; }
        byte Billingtype { get; set; }
        string BTDescription { get; set; }
        int AgreementId { get; set; }
        byte Interval { get; set; }
        decimal Paymentamt { get; set; }
        int Panotecount { get; set; }
        int Guarnotecount { get; set; }
        DateTime Agreementdate { get; set; }
        decimal Pabalance { get; set; }
        DateTime Firstpaymentdate { get; set; }
        short Paymentcount { get; set; }
        string Phone { get; set; }
        string Workphone { get; set; }
        string MobilePhone { get; set; }
        decimal FamilyBalance { get; set; }
        DateTime Lastpaydate { get; set; }
        decimal Lastpayamt { get; set; }
        DateTime AsOfDate { get; set; }
        DateTime Lastbillingdate { get; set; }
        decimal Aging0to30 { get; set; }
        decimal Aging31to60 { get; set; }
        decimal Aging61to90 { get; set; }
        decimal Aging91plus { get; set; }
        /// <summary>
        /// The members from here through NumberofPaymentsMissed are get-only, so their values come
        /// from the implementing class and a loader cannot assign them.
        /// </summary>
        bool HasAgreementNote { get; }
        bool HasGuarantorNote { get; }
        string IntervalString { get; }

        decimal AmountDue { get; }

        decimal AmtPastDue { get; }

        DateTime NextPaymentDate { get; }

        decimal RemainingBalance { get; }

        int NumberofPaymentsMissed { get; }

        string Token { get; set; }
        int ConsentId { get; set; }
        string LastFour { get; set; }
        DateTime ExpirationDate { get; set; }
        byte CardType { get; set; }
    }
}
