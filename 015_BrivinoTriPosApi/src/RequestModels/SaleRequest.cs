/*
 * Sale request root in its XML namespace. BuildCreditCardSale reads its lane, amount, reference
 * number and ticket number.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "saleRequest")]
    [XmlRoot("saleRequest", Namespace = "http://tripos.vantiv.com/2014/09/TriPos.Api")]
    public class SaleRequest : BaseTransactionRequest 
    {
    }
}
