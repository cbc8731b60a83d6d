/*
 * Declares only the returnRequest root name and its XML namespace; every field comes from
 * BaseTransactionRequest.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract(Name = "returnRequest")]
    [XmlRoot("returnRequest", Namespace = "http://tripos.vantiv.com/2014/09/TriPos.Api")]
    public class ReturnRequest : BaseTransactionRequest 
    {
    }
}
