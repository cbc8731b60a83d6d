using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    /// <summary>
    /// The stored card (token) of an Express payment account request.
    /// </summary>
    [DataContract]
    public class PaymentAccount
    {
        [DataMember(Name = "PaymentAccountID", IsRequired = false)]
        [XmlElement("PaymentAccountID")]
        public string PaymentAccountID { get; set; }
        [DataMember(Name = "PaymentAccountType", IsRequired = false)]
        [XmlElement("PaymentAccountType")]
        public string PaymentAccountType { get; set; }
        [DataMember(Name = "PaymentAccountReferenceNumber", IsRequired = false)]
        [XmlElement("PaymentAccountReferenceNumber")]
        public string PaymentAccountReferenceNumber { get; set; }
    }

}
