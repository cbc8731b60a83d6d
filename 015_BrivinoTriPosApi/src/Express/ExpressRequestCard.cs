/*
 * Payment account section of a sale request. BuildCreditCardSale fills PaymentAccountID with the
 * caller's token and leaves PINBlock unset.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    public class ExpressRequestCard
    {
        #region Public Properties

        [DataMember]
        [XmlElement(ElementName = "PaymentAccountID")]
        public string PaymentAccountID { get; set; }
        [DataMember]
        [XmlElement(ElementName = "PINBlock")]
        public string PINBlock { get; set; }
        #endregion
    }
}
