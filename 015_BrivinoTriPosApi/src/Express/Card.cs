/*
 * Card details returned inside an Express response, reached through ExpVoidResponse.Card. Each
 * string property maps to an XML element with the same name.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Brivino.TriPos.Api.Express
{
    public class Card
    {
        #region public properties

        [DataMember(Name = "CardLogo")]
        [XmlElement(ElementName = "CardLogo")]
        public string CardLogo { get; set; }
        [DataMember(Name = "BIN")]
        [XmlElement(ElementName = "BIN")]
        public string BIN { get; set; }
        [DataMember(Name = "AVSResponseCode")]
        [XmlElement(ElementName = "AVSResponseCode")]
        public string AVSResponseCode { get; set; }
        [DataMember(Name = "CVVResponseCode")]
        [XmlElement(ElementName = "CVVResponseCode")]
        public string CVVResponseCode { get; set; }
        /// <summary>
        /// Holds the card number exactly as the response sends it. Nothing in this type masks or
        /// unmasks it.
        /// </summary>
        [DataMember(Name = "CardNumberMasked")]
        [XmlElement(ElementName = "CardNumberMasked")]
        public string CardNumberMasked { get; set; }
        #endregion
    }
}
