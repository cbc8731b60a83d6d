/*
 * Response wrapper read from XML with PaymentAccountCreateWithTransIDResponse as the root. No
 * attribute is set on its one Response property, so its element name follows the property name.
 */
namespace Brivino.TriPos.Api.Tokenize
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Express;

    [DataContract(Name = "Response")]
    [XmlRoot("PaymentAccountCreateWithTransIDResponse", Namespace = "https://services.elementexpress.com")]
    public class ExpressTokenizedCardResponse
    {
        public Response Response { get; set; }
    }
}
