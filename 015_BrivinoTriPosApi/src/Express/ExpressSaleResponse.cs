/*
 * XML root wrapper for a credit card sale reply in the declared namespace. Its single Response
 * element uses the shared ExpVoidResponse shape.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    [Serializable]
    [DataContract(Name = "CreditCardSaleResponse")]
    [XmlRoot("CreditCardSaleResponse", Namespace = "https://transaction.elementexpress.com")]
    public class ExpressSaleResponse
    {
        #region Public Properties

        [DataMember(Name = "Response")]
        [XmlElement(ElementName = "Response")]
        public ExpVoidResponse Response { get; set; }

        #endregion
    }
}
