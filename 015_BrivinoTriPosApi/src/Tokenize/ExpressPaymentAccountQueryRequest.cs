/*
 * Request body for looking up stored payment accounts. It has the same Application and Credentials
 * sections as the delete request, and null sections are left out of JSON.
 */
namespace Brivino.TriPos.Api.Tokenize
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Express;

    using Newtonsoft.Json;

    [DataContract(Name = @"PaymentAccountQuery")]
    [XmlRoot("PaymentAccountQuery", Namespace = "https://services.elementexpress.com")]
    public class ExpressPaymentAccountQueryRequest
    {
        [DataMember(Name = @"Application")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Application")]
        public Application Application { get; set; }

        [DataMember(Name = @"Credentials")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("Credentials")]
        public Credentials Credentials { get; set; }
   
        /// <summary>
        /// The property keeps the PaymentAccount type and name, but all three serializers write it
        /// as PaymentAccountParameters, so changing these attribute strings changes the element
        /// name on the wire.
        /// </summary>
        [DataMember(Name = @"PaymentAccountParameters")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("PaymentAccountParameters")]
        public PaymentAccount PaymentAccount { get; set; }
    }
}
