/*
 * Supplemental quantity with a type code and type name; Quantity is a string, kept as unparsed
 * text.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface ISupplementalInformationQuantityModel
    {
        [JsonProperty("quantityTypeCode")]
        string QuantityTypeCode { get; set; }

        [JsonProperty("quantityType")]
        string QuantityType { get; set; }

        [JsonProperty("quantity")]
        string Quantity { get; set; }
    }
}
