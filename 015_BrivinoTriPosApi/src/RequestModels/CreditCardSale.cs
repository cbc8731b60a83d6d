/*
 * Root of an Express sale request, built by BuildCreditCardSale. Beyond the Application,
 * Credentials, Transaction and Terminal parts that CreditCardVoid also has, it adds
 * PaymentAccount, which holds the token.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Brivino.TriPos.Api.Express;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "CreditCardSale")]
    [XmlRoot("CreditCardSale", Namespace = "https://transaction.elementexpress.com")]
    public class CreditCardSale
    {
        #region Public Properties

        public Application Application { get; set; }
        public Credentials Credentials { get; set; }
        public ExpressRequestTransaction Transaction { get; set; }
        public Terminal Terminal { get; set; }
        public ExpressRequestCard PaymentAccount { get; set; }
        #endregion
    }
}
