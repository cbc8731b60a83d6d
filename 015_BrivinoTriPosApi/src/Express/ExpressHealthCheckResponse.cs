/*
 * Defines the health-check reply: an XML root named HealthCheckResponse holding one Response
 * object, exposed through IExpressResponse.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    [DataContract(Name = "HealthCheckResponse")]
    [XmlRoot("HealthCheckResponse", Namespace = "https://transaction.elementexpress.com")]
    public class ExpressHealthCheckResponse : IExpressResponse
    {
        public Response Response { get; set; }
    }
}
