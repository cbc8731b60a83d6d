/*
 * Request body for deleting a stored payment account. It can be written as XML, as JSON or through
 * a DataContract, with PaymentAccountDelete as the root name. It holds three nested sections, and
 * any section left null is dropped from JSON output.
 */
namespace Brivino.TriPos.Api.Tokenize
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Express;

    using Newtonsoft.Json;

    [DataContract(Name = @"PaymentAccountDelete")]
    [XmlRoot("PaymentAccountDelete", Namespace = "https://services.elementexpress.com")]
    public class ExpressDeleteTokenRequest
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
        /// The account to delete goes out as the PaymentAccount element. The query request maps the
        /// same type to a different element name.
        /// </summary>
        [DataMember(Name = @"PaymentAccount")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("PaymentAccount")]
        public PaymentAccount PaymentAccount { get; set; }
    }
}
