/*
 * Root of an Express debit reversal request from BuildDebitCardReversal. It has the same four
 * parts as CreditCardVoid, with ReversalType FullReversal and CVVPresenceCode 1 set.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Brivino.TriPos.Api.Express;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "DebitCardReversal")]
    [XmlRoot("DebitCardReversal", Namespace = "https://transaction.elementexpress.com")]
    public class DebitCardReversal
    {
        #region Public Properties

        public Application Application { get; set; }
        public Credentials Credentials { get; set; }
        public ExpressRequestTransaction Transaction { get; set; }
        public Terminal Terminal { get; set; }
        #endregion
    }
}
