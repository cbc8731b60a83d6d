/*
 * Root of an Express void request from BuildCreditCardVoid. Its transaction uses ReversalType
 * SystemReversal, its terminal keeps BuildTerminal's defaults, and it has no payment account.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Brivino.TriPos.Api.Express;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "CreditCardVoid")]
    [XmlRoot("CreditCardVoid", Namespace = "https://transaction.elementexpress.com")]
    public class CreditCardVoid
    {
        #region Public Properties

        public Application Application { get; set; }
        public Credentials Credentials { get; set; }
        public ExpressRequestTransaction Transaction { get; set; }
        public Terminal Terminal { get; set; }
        #endregion
    }
}
