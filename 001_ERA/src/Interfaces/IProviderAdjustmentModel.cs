/*
 * Provider-level adjustment record with a provider identifier, a fiscal period date and six
 * numbered adjustment slots. Each slot has an identifier, its description, an amount and a
 * reference identification. The slots are fixed fields rather than a list, so a record holds at
 * most six adjustments.
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IProviderAdjustmentModel
    {
        [JsonProperty("providerIdentifier")]
        string ProviderIdentifier { get; set; }

        [JsonProperty("fiscalPeriodDate")]
        string FiscalPeriodDate { get; set; }

        [JsonProperty("adjustmentIdentifier1")]
        string AdjustmentIdentifier1 { get; set; }

        [JsonProperty("adjustmentIdentifierDescription1")]
        string AdjustmentIdentifierDescription1 { get; set; }

        /// <summary>
        /// Each amount is a double, while the matching identifier and description are separate
        /// strings.
        /// </summary>
        [JsonProperty("adjustmentAmount1")]
        double AdjustmentAmount1 { get; set; }

        /// <summary>
        /// The reference identification members have no JsonProperty here, unlike the other slot
        /// members; unless one is added where implemented, Newtonsoft's default resolver uses the
        /// property name itself, e.g. AdjustmentReferenceIdentification1, as the key.
        /// </summary>
        string AdjustmentReferenceIdentification1 { get; set; }

        [JsonProperty("adjustmentIdentifier2")]
        string AdjustmentIdentifier2 { get; set; }

        [JsonProperty("adjustmentIdentifierDescription2")]
        string AdjustmentIdentifierDescription2 { get; set; }

        [JsonProperty("adjustmentAmount2")]
        double AdjustmentAmount2 { get; set; }

        string AdjustmentReferenceIdentification2 { get; set; }

        [JsonProperty("adjustmentIdentifier3")]
        string AdjustmentIdentifier3 { get; set; }

        [JsonProperty("adjustmentIdentifierDescription3")]
        string AdjustmentIdentifierDescription3 { get; set; }

        [JsonProperty("adjustmentAmount3")]
        double AdjustmentAmount3 { get; set; }

        string AdjustmentReferenceIdentification3 { get; set; }

        [JsonProperty("adjustmentIdentifier4")]
        string AdjustmentIdentifier4 { get; set; }

        [JsonProperty("adjustmentIdentifierDescription4")]
        string AdjustmentIdentifierDescription4 { get; set; }

        [JsonProperty("adjustmentAmount4")]
        double AdjustmentAmount4 { get; set; }

        string AdjustmentReferenceIdentification4 { get; set; }

        [JsonProperty("adjustmentIdentifier5")]
        string AdjustmentIdentifier5 { get; set; }

        [JsonProperty("adjustmentIdentifierDescription5")]
        string AdjustmentIdentifierDescription5 { get; set; }

        [JsonProperty("adjustmentAmount5")]
        double AdjustmentAmount5 { get; set; }

        string AdjustmentReferenceIdentification5 { get; set; }

        [JsonProperty("adjustmentIdentifier6")]
        string AdjustmentIdentifier6 { get; set; }

        [JsonProperty("adjustmentIdentifierDescription6")]
        string AdjustmentIdentifierDescription6 { get; set; }

        [JsonProperty("adjustmentAmount6")]
        double AdjustmentAmount6 { get; set; }

        string AdjustmentReferenceIdentification6 { get; set; }

        /// <summary>
        /// CopyTo takes the target record, typed by the interface.
        /// </summary>
        void CopyTo(IProviderAdjustmentModel providerAdjustmentModel);   
    }
}
