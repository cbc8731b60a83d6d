/*
 * Holds one supplemental quantity for an ERA service line: a type code, the type's description and
 * the quantity, all as strings.
 */
using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    public class SupplementalInformationQuantityModel : ISupplementalInformationQuantityModel
    {
        /// <summary>
        /// Quantity Qualifier Code
        /// </summary>
        [JsonProperty("quantityTypeCode")]
        public string QuantityTypeCode { get; set; }

        /// <summary>
        /// Quantity Type
        /// </summary>
        [JsonProperty("quantityType")]
        public string QuantityType { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        [JsonProperty("quantity")]
        public string Quantity { get; set; }
        
        /// <summary>
        /// Fields start empty rather than null. Quantity is text and must be parsed before any
        /// arithmetic.
        /// </summary>
        public SupplementalInformationQuantityModel()
        {
            QuantityTypeCode = "";
            QuantityType = "";
            Quantity = "";
        }
    }
}
