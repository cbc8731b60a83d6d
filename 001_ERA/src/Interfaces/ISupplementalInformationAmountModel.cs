/*
 * Supplemental amount with a qualifier code and description; MonetaryAmount is a string, so the
 * value is not parsed to a number here.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface ISupplementalInformationAmountModel
    {
        [JsonProperty("amountQualifierCode")]
        string AmountQualifierCode { get; set; }

        [JsonProperty("amountQualifierDescription")]
        string AmountQualifierDescription { get; set; }

        [JsonProperty("monetaryAmount")]
        string MonetaryAmount { get; set; }
    }
}
