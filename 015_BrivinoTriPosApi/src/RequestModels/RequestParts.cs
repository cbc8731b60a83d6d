using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.RequestModels
{
    /// <summary>
    /// Billing address of a request (triPOS JSON and the Express Address element).
    /// </summary>
    [DataContract]
    public class Address
    {
        [DataMember(Name = "BillingName", IsRequired = false)]
        [XmlElement("BillingName")]
        public string BillingName { get; set; }
        [DataMember(Name = "BillingPostalCode", IsRequired = false)]
        [XmlElement("BillingZipcode")]
        public string BillingPostalCode { get; set; }
    }

    /// <summary>
    /// Per-request options of a triPOS transaction.
    /// </summary>
    [DataContract]
    public class RequestConfiguration
    {
        [DataMember(Name = "marketCode", IsRequired = false)]
        [XmlElement("marketCode")]
        public string MarketCode { get; set; }
    }

    /// <summary>
    /// The earlier transaction that a payment account is created from.
    /// </summary>
    [DataContract]
    public class Transaction
    {
        [DataMember(Name = "TransactionID", IsRequired = false)]
        [XmlElement("TransactionID")]
        public string TransactionID { get; set; }
    }
}
