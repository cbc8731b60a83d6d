/*
 * Wraps one Response object under an XML root element named Response in the Express transaction
 * namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    [DataContract(Name = "Response")]
    [XmlRoot("Response", Namespace = "https://transaction.elementexpress.com")]
    public class DefaultResponse
    {
        public Response Response { get; set; }
    }
}
