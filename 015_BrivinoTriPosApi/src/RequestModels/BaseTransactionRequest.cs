/*
 * Shared fields of the sale, refund, return, reversal and authorization lane requests. The amount
 * is stored once, as text, and reached two ways. TransactionAmount is what the serializers read
 * and write. TransactionAmountDecimal converts to and from that text for code and is hidden from
 * JSON, XML and data-contract output. Members marked IsRequired = false may be absent. JSON omits
 * TransactionAmount when it is null.
 */
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Brivino.TriPos.Api.RequestModels
{
    [DataContract]
    public class BaseTransactionRequest
    {
        #region private string transactionAmount

        /// <summary>
        /// Backing store for both amount properties. A decimal written through
        /// TransactionAmountDecimal is stored here as two-decimal text.
        /// </summary>
        private string transactionAmount;

        #endregion

        #region Public Properties

        /// <summary>
        /// CreditCardBuilder maps 0 here to lane 1 when it builds an Express terminal.
        /// </summary>
        [DataMember(Name = "laneId")]
        [XmlElement(ElementName = "laneId")]
        public int LaneId { get; set; }
        [DataMember(Name = "TransactionAmount")]
        [JsonProperty(PropertyName = "TransactionAmount", NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "TransactionAmount")]
        public string TransactionAmount
        {
            get => transactionAmount;
            set
            {
                // Assigning an identical string is skipped. Nothing else changes on either path.
                if (value != transactionAmount)
                {
                    transactionAmount = value;
                }
            }
        }
        /// <summary>
        /// BuildCreditCardSale reads the amount through this getter. Setting 12.5 stores "12.50",
        /// which reads back as 12.50.
        /// </summary>
        [IgnoreDataMember]
        [JsonIgnore]
        [XmlIgnore]
        public decimal TransactionAmountDecimal
        {
            get
            {
                // decimal.Parse uses the invariant culture. Null, empty or unparsable text gives 0
                // instead of throwing.
                try
                {
                    return decimal.Parse(TransactionAmount, CultureInfo.InvariantCulture);
                }
                catch
                {
                    return decimal.Zero;
                }
            }
            set
            {
                // F2 always writes two decimals in the invariant culture, e.g. 12.5 becomes "12.50"
                // and 3 becomes "3.00".
                TransactionAmount = value.ToString("F2", CultureInfo.InvariantCulture);
            }
        }
        [DataMember(Name = "address", IsRequired = false)]
        [XmlElement(ElementName = "address")]
        public Address Address { get; set; }
        [DataMember(Name = "clerkNumber", IsRequired = false)]
        [XmlElement(ElementName = "clerkNumber")]
        public string ClerkNumber { get; set; }
        [DataMember(Name = "configuration", IsRequired = false)]
        [XmlElement(ElementName = "configuration")]
        public RequestConfiguration Configuration { get; set; }
        /// <summary>
        /// A request without this element leaves it false.
        /// </summary>
        [DataMember(Name = "invokeManualEntry")]
        [XmlElement(ElementName = "invokeManualEntry")]
        public bool InvokeManualEntry { get; set; }
        [DataMember(Name = "referenceNumber", IsRequired = false)]
        [XmlElement(ElementName = "referenceNumber")]
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// A request without this element leaves it false.
        /// </summary>
        [DataMember(Name = "displayTransactionAmount")]
        [XmlElement(ElementName = "displayTransactionAmount")]
        public bool DisplayTransactionAmount { get; set; }
        [DataMember(Name = "ticketNumber", IsRequired = false)]
        [XmlElement(ElementName = "ticketNumber")]
        public string TicketNumber { get; set; }
        #endregion
    }
}
