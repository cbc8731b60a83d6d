using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brivino.TriPos.Api.Express;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "CreditCardReturn")]
    [XmlRoot("CreditCardReturn", Namespace = "https://transaction.elementexpress.com")]
    public class CreditCardReturn
    {
        public Application Application { get; set; }
        public Credentials Credentials { get; set; }
        public ExpressRequestTransaction Transaction { get; set; }
        public Terminal Terminal { get; set; }
    }
}
