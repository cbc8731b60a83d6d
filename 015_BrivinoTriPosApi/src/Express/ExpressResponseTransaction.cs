/*
 * Transaction section of an Express response, found at ExpVoidResponse.Transaction. It carries the
 * identifiers, approval details, processor and status that the reply returns. Each property maps
 * to an XML element with the same name.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.Express
{
    public class ExpressResponseTransaction
    {
        #region public properties

        [DataMember(Name = "TransactionID")]
        [XmlElement(ElementName = "TransactionID")]
        public string TransactionID { get; set; }
        [DataMember(Name = "ApprovalNumber")]
        [XmlElement(ElementName = "ApprovalNumber")]
        public string ApprovalNumber { get; set; }
        /// <summary>
        /// This is the only non-string member, so its element must hold text the serializer can
        /// read as a decimal. All other fields are kept as plain text.
        /// </summary>
        [DataMember(Name = "ApprovedAmount")]
        [XmlElement(ElementName = "ApprovedAmount")]
        public decimal ApprovedAmount { get; set; }
        [DataMember(Name = "ReferenceNumber")]
        [XmlElement(ElementName = "ReferenceNumber")]
        public string ReferenceNumber { get; set; }
        [DataMember(Name = "ProcessorName")]
        [XmlElement(ElementName = "ProcessorName")]
        public string ProcessorName { get; set; }
        [DataMember(Name = "TransactionStatus")]
        [XmlElement(ElementName = "TransactionStatus")]
        public string TransactionStatus { get; set; }
        [DataMember(Name = "TransactionStatusCode")]
        [XmlElement(ElementName = "TransactionStatusCode")]
        public string TransactionStatusCode { get; set; }
        [DataMember(Name = "AcquirerData")]
        [XmlElement(ElementName = "AcquirerData")]
        public string AcquirerData { get; set; }
        #endregion
    }
}
