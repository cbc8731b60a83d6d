/*
 * Models an Express transaction request for XML and JSON serialization under a Transaction root
 * element. The amount is kept as a string, and TransactionAmountDecimal converts to and from it:
 * setting a decimal writes a two-decimal invariant string, and reading parses that string back.
 * Both views share one backing field, so a write through either is seen by the other. Null string
 * fields are left out of JSON, while the integer fields are always written.
 */
using Newtonsoft.Json;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Converters;

namespace Brivino.TriPos.Api.Express
{
    [DataContract(Name = "Transaction")]
    [XmlRoot("Transaction", Namespace = "https://transaction.elementexpress.com")]
    public class ExpressRequestTransaction
    {
        /// <summary>
        /// Backing store shared by TransactionAmount and TransactionAmountDecimal; it holds exactly
        /// the string last assigned and is null until set.
        /// </summary>
        private string transactionAmount;

        [DataMember(Name = "TransactionID")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("TransactionID")]
        public string TransactionID { get; set; }

        [DataMember(Name = "TransactionAmount")]
        [JsonProperty(PropertyName = "TransactionAmount", NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("TransactionAmount")]
        public string TransactionAmount
        {
            get { return transactionAmount; }
            set
            {
                // Any string is accepted unchanged, with no format check, so a value like "abc" is
                // stored as is and later reads back as 0 through the decimal helper.
                if (value != transactionAmount)
                {
                    transactionAmount = value;
                }
            }
        }

        //This is a helper to allow the decimal transaction amount
        [IgnoreDataMember]
        [JsonIgnore]
        [XmlIgnore]
        public decimal TransactionAmountDecimal
        {
            // A null, empty or unparsable amount reads back as 0 rather than throwing, so 0 cannot
            // tell "missing" from a real zero. Parsing uses the invariant culture.
            get
            {
                try
                {
                    return decimal.Parse(TransactionAmount, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Parsing allows a sign, a decimal point and thousands separators but no
                    // exponent, so "1,234.50" reads as 1234.50 while "1e3" lands here and returns
                    // 0.
                    return decimal.Zero;
                }
            }
            set
            {
                // Always two decimals, e.g. 12.5m becomes "12.50" and 3.456m becomes "3.46".
                // ToString uses the invariant culture, so the separator is always a dot.
                this.TransactionAmount = value.ToString("F2", CultureInfo.InvariantCulture);
            }
        }

        [DataMember(Name = "ReferenceNumber")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("ReferenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "TicketNumber")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("TicketNumber")]
        public string TicketNumber { get; set; }


        /// <summary>
        /// This and the two int fields below can never be null, so JSON keeps them even when unset
        /// and writes 0.
        /// </summary>
        [DataMember(Name = "MarketCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("MarketCode")]
        public int MarketCode { get; set; }

        [DataMember(Name = "ReversalType")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("ReversalType")]
        public int ReversalType { get; set; }

        [DataMember(Name = "PartialApprovedFlag")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement("PartialApprovedFlag")]
        public int PartialApprovedFlag { get; set; }
    }
}
