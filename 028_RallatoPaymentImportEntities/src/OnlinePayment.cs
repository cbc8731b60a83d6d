/*
 * Describes one online card payment as a flat record. Each property carries a DataMember name for
 * data contract serialization and a ColumnMapping with the same key for the persistence layer.
 * IOnlinePaymentDao loads, saves and removes these records, ServiceData carries one as its Data,
 * and OnlinePaymentWithPatientData extends it with patient columns.
 */
using Rallato.Persist;
using Brivino.Pos.Entities;
using System;
using System.Runtime.Serialization;

namespace Rallato.PaymentImport.Entities
{
    /// <summary>
    /// Because the class is marked DataContract, only members marked DataMember are serialized,
    /// each under its given Name rather than its property name.
    /// </summary>
    [DataContract]
    public class OnlinePayment {

        [DataMember(Name = "id")]
        [ColumnMapping("id")]
        public int Id { get; set; }

        [DataMember(Name = "posprovider")]
        [ColumnMapping("posprovider")]
        public PosProvider PosProvider  { get; set; }

        [DataMember(Name = "transactionid")]
        [ColumnMapping("transactionid")]
        public string TransactionId { get; set; }

        [DataMember(Name = "transactiondate")]
        [ColumnMapping("transactiondate")]
        public DateTime TransactionDate { get; set; }

        [DataMember(Name = "transactionamount")]
        [ColumnMapping("transactionamount")]
        public decimal TransactionAmount { get; set; }

        [DataMember(Name = "approvalnumber")]
        [ColumnMapping("approvalnumber")]
        public string ApprovalNumber { get; set; }

        [DataMember(Name = "referencenumber")]
        [ColumnMapping("referencenumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "cardtype")]
        [ColumnMapping("cardtype")]
        public string CardType { get; set; }

        [DataMember(Name = "lastfour")]
        [ColumnMapping("lastfour")]
        public string LastFour { get; set; }

        [DataMember(Name = "rawtransactiondata")]
        [ColumnMapping("rawtransactiondata")]
        public string RawTransactionData { get; set; }

        /// <summary>
        /// The external key is patientid while the property is PatientGuid, so renaming either
        /// attribute cuts the link to stored or received data.
        /// </summary>
        [DataMember(Name = "patientid")]
        [ColumnMapping("patientid")]
        public string PatientGuid { get; set; }

        [DataMember(Name = "patientname")]
        [ColumnMapping("patientname")]
        public string PatientName { get; set; }

        [DataMember(Name = "paymenttype")]
        [ColumnMapping("paymenttype")]
        public string PaymentType { get; set; }


        [DataMember(Name = "quickbillreferenceid")]
        [ColumnMapping("quickbillreferenceid")]
        public string QuickBillReferenceId { get; set; }

        [DataMember(Name = "quickbillsubmissionid")]
        [ColumnMapping("quickbillsubmissionid")]
        public string QuickBillSubmissionId { get; set; }

        [DataMember(Name = "sourcefield")]
        [ColumnMapping("sourcefield")]
        public SourceFieldType SourceField { get; set; }

        /// <summary>
        /// Note starts as an empty string, so it is not null unless null is assigned.
        /// </summary>
        [DataMember(Name = "note")]
        [ColumnMapping("note")]
        public string Note { get; set; } = "";

        /// <summary>
        /// Every other key here is all lower case, but this one is mixed case. Data contract name
        /// matching is case-sensitive, so incoming data must use exactly this casing.
        /// </summary>
        [DataMember(Name = "deliveryType")]
        [ColumnMapping("deliveryType")]
        public string DeliveryType { get; set; }
    }
}
