/*
 * Defines the data-contract body of a request to pay. Each property maps to a camelCase wire name,
 * and the MidsDto identifiers are nested inside it.
 */
using System.Runtime.Serialization;

namespace Rallato.RequestToPay.Entities
{
    [DataContract]
    public class RequestToPayRequest
    {
        /// <summary>
        /// The wire name is patientId even though the property is named as a guid, so renaming
        /// either side changes the contract.
        /// </summary>
        [DataMember(Name = "patientId")]
        public string PatientGuid { get; set; }
        [DataMember(Name = "practiceDataServicesId")]
        public string PracticeDataServicesId { get; set; }
        [DataMember(Name = "patientName")]
        public string PatientName { get; set; }
        /// <summary>
        /// The amount travels as a string, so its number format is set by whoever fills it.
        /// </summary>
        [DataMember(Name = "paymentAmount")]
        public string PaymentAmount { get; set; }
        [DataMember(Name = "pmsReferenceNumber")]
        public string PmsReferenceNumber { get; set; }
        [DataMember(Name = "pushToPractice")]
        public bool PushToPractice { get; set; }
        [DataMember(Name = "note")]
        public string Note { get; set; }
        [DataMember(Name = "messageTo")]
        public string MessageTo { get; set; }
        [DataMember(Name = "textToPay")]
        public bool TextToPay { get; set; }
        /// <summary>
        /// This key is all lowercase, unlike the camelCase names above.
        /// </summary>
        [DataMember(Name = "midsdto")]
        public MidsDto Mids { get; set; }
    }
}
