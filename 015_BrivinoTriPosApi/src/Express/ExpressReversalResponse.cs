/*
 * XML root wrapper for a credit card reversal reply in the declared namespace. Its single Response
 * element has the shared ExpVoidResponse shape.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    [Serializable]
    [DataContract(Name = "CreditCardReversalResponse")]
    [XmlRoot("CreditCardReversalResponse", Namespace = "https://transaction.elementexpress.com")]
    public class ExpressReversalResponse
    {
        #region Public Properties

        [DataMember(Name = "Response")]
        [XmlElement(ElementName = "Response")]
        public ExpVoidResponse Response { get; set; }

        #endregion
    }
}
