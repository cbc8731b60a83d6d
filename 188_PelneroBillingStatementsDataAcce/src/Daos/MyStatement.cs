using System;
using Rallato.Common.QuickBill;
using Rallato.Persist;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// One row of FindStatements' query: a guarantor with address, aging and totals, mapped by column name.
    /// </summary>
    public class MyStatement
    {
        [ColumnMapping("patid")] public int patid { get; set; }
        [ColumnMapping("patguid")] public string patguid { get; set; }
        [ColumnMapping("titleflag")] public bool UseTitle { get; set; }
        [ColumnMapping("title")] public string Title { get; set; }
        [ColumnMapping("lastname")] public string LastName { get; set; }
        [ColumnMapping("firstname")] public string FirstName { get; set; }
        [ColumnMapping("mi")] public string MI { get; set; }
        [ColumnMapping("birthdate")] public DateTime BirthDate { get; set; }
        [ColumnMapping("chartnum")] public string ChartNumber { get; set; }
        [ColumnMapping("emailaddr")] public string Email { get; set; }
        [ColumnMapping("street1")] public string Line1 { get; set; }
        [ColumnMapping("street2")] public string Line2 { get; set; }
        [ColumnMapping("city")] public string City { get; set; }
        [ColumnMapping("state")] public string State { get; set; }
        [ColumnMapping("zipcode")] public string zip { get; set; }
        [ColumnMapping("phone")] public string phone { get; set; }
        [ColumnMapping("pager")] public string MobilePhone { get; set; }
        [ColumnMapping("lastvisitdate")] public DateTime LastVisitDate { get; set; }
        [ColumnMapping("balanceforward")] public decimal BalanceForward { get; set; }
        [ColumnMapping("aging0to30")] public decimal Aging0To30 { get; set; }
        [ColumnMapping("aging31to60")] public decimal Aging31To60 { get; set; }
        [ColumnMapping("aging61to90")] public decimal Aging61To90 { get; set; }
        [ColumnMapping("agingover90")] public decimal AgingOver90 { get; set; }
        [ColumnMapping("lastpaydate")] public DateTime LastPayDate { get; set; }
        [ColumnMapping("lastpayamt")] public decimal LastPaymentAmount { get; set; }
        [ColumnMapping("billingpref")] public DeliveryMethod BillingPref { get; set; }
        [ColumnMapping("phonetextconsent")] public bool PhoneTextConsent { get; set; }
        [ColumnMapping("lastbillingdate")] public DateTime LastBillingDate { get; set; }
        [ColumnMapping("priminsuredid")] public int PrimaryInsuranceId { get; set; }
        [ColumnMapping("provid1")] public string ProviderId { get; set; }
        [ColumnMapping("total")] public decimal TotalAmount { get; set; }
        [ColumnMapping("credit")] public decimal CreditAmount { get; set; }
        [ColumnMapping("debit")] public decimal DebitAmount { get; set; }
        [ColumnMapping("statementcredit")] public decimal StatementCredit { get; set; }
        [ColumnMapping("statementdebit")] public decimal StatementDebit { get; set; }
        [ColumnMapping("partiallypaidclaims")] public int PartiallyPaid { get; set; }
        [ColumnMapping("totalpendingclaims")] public int TotalPendingClaims { get; set; }
    }
}
