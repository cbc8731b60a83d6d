/*
 * Holds one supplemental amount for an ERA service line: a qualifier code, its description and the
 * amount, all kept as strings.
 */
using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    public class SupplementalInformationAmountModel : ISupplementalInformationAmountModel
    {
        /// <summary>
        /// Amount Qualifier Code
        /// </summary>
        [JsonProperty("amountQualifierCode")]
        public string AmountQualifierCode { get; set; }

        /// <summary>
        /// Amount Qualifier Description
        /// </summary>
        [JsonProperty("amountQualifierDescription")]
        public string AmountQualifierDescription { get; set; }

        /// <summary>
        /// Monetary Amount
        /// </summary>
        [JsonProperty("monetaryAmount")]
        public string MonetaryAmount { get; set; }
        
        /// <summary>
        /// Fields start empty rather than null. MonetaryAmount is text, so a caller has to parse it
        /// before using it as a number.
        /// </summary>
        public SupplementalInformationAmountModel()
        {
            AmountQualifierCode = "";
            AmountQualifierDescription = "";
            MonetaryAmount = "";
        }
    }
}
