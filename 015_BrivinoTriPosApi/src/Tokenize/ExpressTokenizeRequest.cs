/*
 * Request body that creates a stored payment account, under the root name
 * PaymentAccountCreateWithTransID. It carries application, credentials, account, transaction and
 * address sections. Every section is optional in JSON, because null members are ignored there.
 */
namespace Brivino.TriPos.Api.Tokenize
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Express;

    using Newtonsoft.Json;

    using RequestModels;

    [DataContract(Name = @"PaymentAccountCreateWithTransID")]
    [XmlRoot("PaymentAccountCreateWithTransID", Namespace = "https://services.elementexpress.com")]
    public class ExpressTokenizeRequest
    {
        [DataMember(Name = @"Application")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Application")]
        public Application Application { get; set; }

        [DataMember(Name = @"Credentials")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Credentials")]
        public Credentials Credentials { get; set; }
   
        [DataMember(Name = @"PaymentAccount")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("PaymentAccount")]
        public PaymentAccount PaymentAccount { get; set; }

        [DataMember(Name = @"Transaction")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Transaction")]
        public Transaction Transaction { get; set; }

        /// <summary>
        /// XmlSerializer writes elements in declaration order when no Order is given, so Address
        /// always comes after Transaction in the XML body.
        /// </summary>
        [DataMember(Name = @"Address")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Address")]
        public Address Address { get; set; }
    }
}
