/*
 * Defines the objects an Express XML reply is read into. Response holds the result codes and
 * messages, the transaction date parts and optional payment-account, query and transaction
 * sections, and the item and account types sit under those sections. Each property carries both a
 * data-contract name and an XmlSerializer name. The two code enums are excluded from serialization
 * and travel instead as string properties that are parsed on read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brivino.TriPos.Api.ResponseModels;


namespace Brivino.TriPos.Api.Express
{
    [DataContract]
    public class Response
    {
        /// <summary>
        /// Not serialized itself; ExpressResponseCodeXml reads and writes it, so the enum and the
        /// XML element always agree.
        /// </summary>
        [IgnoreDataMemberAttribute()]
        [XmlIgnore]
        public ExpressResponseCode ExpressResponseCode { get; set; }

        [DataMemberAttribute(Name = "ExpressResponseCode")]
        [XmlElement("ExpressResponseCode")]
        public string ExpressResponseCodeXml {
            get
            {
                // Writes the member name, or the number when the value has no named member.
                return ExpressResponseCode.ToString();
            }
            set
            {
                // Parsing ignores case. Text that names no member makes TryParse return false and
                // leave the enum's default value, which replaces the Unknown preset; a numeric
                // string is accepted as the underlying value even when no member has it.
                ExpressResponseCode ExpressResponseCode = ExpressResponseCode.Unknown;
                System.Enum.TryParse<ExpressResponseCode>(value, true, out ExpressResponseCode);
                this.ExpressResponseCode = ExpressResponseCode;
            }
        }

        [DataMember(Name = "ExpressResponseMessage")]
        [XmlElement("ExpressResponseMessage")]
        public string ExpressResponseMessage { get; set; }


        [IgnoreDataMemberAttribute()]
        [XmlIgnore]
        public HostResponseCode HostResponseCode { get; set; }

        [DataMember(Name ="HostResponseCode")]
        [XmlElement("HostResponseCode")]
        public string HostResponseCodeValue
        {
            get
            {
                return HostResponseCode.ToString();
            }
            set
            {
                // Same parsing rules as ExpressResponseCodeXml, applied to the host code.
                HostResponseCode HostResponseCode = HostResponseCode.Unknown;
                System.Enum.TryParse<HostResponseCode>(value, true, out HostResponseCode);
                this.HostResponseCode = HostResponseCode;
            }
        }

        [DataMember(Name = "HostResponseMessage")]
        [XmlElement("HostResponseMessage")]
        public string HostResponseMessage { get; set; }

        [DataMember(Name = "ExpressTransactionDate")]
        [XmlElement("ExpressTransactionDate")]
        public string ExpressTransactionDate { get; set; }

        [DataMember(Name = "ExpressTransactionTime")]
        [XmlElement("ExpressTransactionTime")]
        public string ExpressTransactionTime { get; set; }

        [DataMember(Name = "ExpressTransactionTimezone")]
        [XmlElement("ExpressTransactionTimezone")]
        public string ExpressTransactionTimezone { get; set; }

        [DataMember(Name = "ServicesID")]
        [XmlElement("ServicesID")]
        public string ServicesID { get; set; }
        
        [DataMember(Name = "PaymentAccount")]
        [XmlElement("PaymentAccount")]
        public ExpressPaymentAccount PaymentAccount { get; set; }

        [DataMember(Name = "QueryData")]
        [XmlElement("QueryData")]
        public QueryData QueryData { get; set; }

        /// <summary>
        /// This transaction section carries only ProcessorName.
        /// </summary>
        [DataMember(Name = "Transaction")]
        [XmlElement("Transaction")]
        public HealthCheckTransaction Transaction { get; set; }
    }

    [DataContract]
    public class QueryData
    {
        /// <summary>
        /// Serialized as an Items element wrapping one Item element per entry; when Items is absent
        /// from the reply, the list stays null.
        /// </summary>
        [DataMember(Name = "Items")]
        [XmlArray("Items")]
        [XmlArrayItem("Item")]
        public List<Item> Items { get; set; }
    }

    [DataContract]
    public class HealthCheckTransaction
    {
        [DataMember(Name = "ProcessorName")]
        [XmlElement("ProcessorName")]
        public string ProcessorName { get; set; }
    }

    [DataContract]
    public class Item
    {
        /// <summary>
        /// PaymentAccountID, TruncatedCardNumber, PaymentAccountReferenceNumber, BillingName and
        /// BillingZipcode are on ExpressService's mask list, so their values are starred out in
        /// logged XML.
        /// </summary>
        [DataMember(Name="PaymentAccountID")]
        [XmlElement("PaymentAccountID")]
        public string PaymentAccountID { get; set; }

        /// <summary>
        /// The int fields need numeric text; anything else makes deserialization fail, and
        /// ExpressService then falls back to the default reply shape.
        /// </summary>
        [DataMember(Name="PaymentAccountType")]
        [XmlElement("PaymentAccountType")]
        public int PaymentAccountType { get; set; }

        [DataMember(Name="TruncatedCardNumber")]
        [XmlElement("TruncatedCardNumber")]
        public string TruncatedCardNumber { get; set; }

        [DataMember(Name="ExpirationMonth")]
        [XmlElement("ExpirationMonth")]
        public int ExpirationMonth { get; set; }

        [DataMember(Name="ExpirationYear")]
        [XmlElement("ExpirationYear")]
        public int ExpirationYear { get; set; }

        [DataMember(Name="PaymentAccountReferenceNumber")]
        [XmlElement("PaymentAccountReferenceNumber")]
        public string PaymentAccountReferenceNumber { get; set; }

        [DataMember(Name="BillingName")]
        [XmlElement("BillingName")]
        public string BillingName { get; set; }

        [DataMember(Name="BillingZipcode")]
        [XmlElement("BillingZipcode")]
        public string BillingZipcode { get; set; }

        [DataMember(Name="PaymentBrand")]
        [XmlElement("PaymentBrand")]
        public string PaymentBrand { get; set; }

        [DataMember(Name="PASSUpdaterBatchStatus")]
        [XmlElement("PASSUpdaterBatchStatus")]
        public string PASSUpdaterBatchStatus { get; set; }

        [DataMember(Name="PASSUpdaterStatus")]
        [XmlElement("PASSUpdaterStatus")]
        public string PASSUpdaterStatus { get; set; }

    }

    /// <summary>
    /// PaymentAccountID and PaymentAccountReferenceNumber in this section are masked in logged XML
    /// as well.
    /// </summary>
    [DataContract]
    public class ExpressPaymentAccount {
        [DataMember(Name = "PaymentAccountID")]
        [XmlElement("PaymentAccountID")]
        public string PaymentAccountID { get; set; }

        [DataMember(Name = "PaymentAccountReferenceNumber")]
        [XmlElement("PaymentAccountReferenceNumber")]
        public string PaymentAccountReferenceNumber { get; set; }

        [DataMember(Name="PaymentBrand")]
        [XmlElement("PaymentBrand")]
        public string PaymentBrand { get; set; }
    }
}
