using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brivino.TriPos.Api.Express;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "CreditCardReversal")]
    [XmlRoot("CreditCardReversal", Namespace = "https://transaction.elementexpress.com")]
    public class CreditCardReversal
    {
        public Application Application { get; set; }
        public Credentials Credentials { get; set; }
        public ExpressRequestTransaction Transaction { get; set; }
        public Terminal Terminal { get; set; }
    }
}
