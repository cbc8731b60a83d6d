/*
 * XML root wrapper for a debit reversal reply in the declared transaction namespace. Its only
 * content is a Response element in the shared ExpVoidResponse shape.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    [Serializable]
    [DataContract(Name = "DebitCardReversalResponse")]
    [XmlRoot("DebitCardReversalResponse", Namespace = "https://transaction.elementexpress.com")]
    public class ExpressDebitCardReversalResponse
    {
        #region Public Properties

        [DataMember(Name = "Response")]
        [XmlElement(ElementName = "Response")]
        public ExpVoidResponse Response { get; set; }

        #endregion
    }
}
