using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    /// <summary>
    /// Provider Adjustment Model - View 80 treats provider as the core of an ERA file
    /// There is some providerly information gleened from the ERA file and stored here
    /// This is important because later adjustments and balancing will need the Provider Model element from the ERA
    /// </summary>
    public class ProviderAdjustmentModel : IProviderAdjustmentModel
    {
        /// <summary>
        /// ERA Provider Identifier - not used in view 80
        /// </summary>
        [JsonProperty("providerIdentifier")]
        public string ProviderIdentifier { get; set; }

        /// <summary>
        /// Fiscal withholds period - not used in view 80
        /// </summary>
        [JsonProperty("fiscalPeriodDate")]
        public string FiscalPeriodDate { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 1
        /// </summary>
        [JsonProperty("adjustmentIdentifier1")]
        public string AdjustmentIdentifier1 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 1 Description
        /// </summary>
        [JsonProperty("adjustmentIdentifierDescription1")]
        public string AdjustmentIdentifierDescription1 { get; set; }

        /// <summary>
        /// Provider Adjustment Amount 1
        /// </summary>
        [JsonProperty("adjustmentAmount1")]
        public double AdjustmentAmount1 { get; set; }
        
        /// <summary>
        /// Provider Adjustment Reference Identification 1
        /// </summary>
        [JsonProperty("adjustmentReferenceIdentification1")]
        public string AdjustmentReferenceIdentification1 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 2
        /// </summary>
        [JsonProperty("adjustmentIdentifier2")]
        public string AdjustmentIdentifier2 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 2 Description
        /// </summary>
        [JsonProperty("adjustmentIdentifierDescription2")]
        public string AdjustmentIdentifierDescription2 { get; set; }

        /// <summary>
        /// Provider Adjustment Amount 2
        /// </summary>
        [JsonProperty("adjustmentAmount2")]
        public double AdjustmentAmount2 { get; set; }
        
        /// <summary>
        /// Provider Adjustment Reference Identification 2
        /// </summary>
        [JsonProperty("adjustmentReferenceIdentification2")]
        public string AdjustmentReferenceIdentification2 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 3
        /// </summary>
        [JsonProperty("adjustmentIdentifier3")]
        public string AdjustmentIdentifier3 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 3 Description
        /// </summary>
        [JsonProperty("adjustmentIdentifierDescription3")]
        public string AdjustmentIdentifierDescription3 { get; set; }

        /// <summary>
        /// Provider Adjustment Amount 3
        /// </summary>
        [JsonProperty("adjustmentAmount3")]
        public double AdjustmentAmount3 { get; set; }
        
        /// <summary>
        /// Provider Adjustment Reference Identification 3
        /// </summary>
        [JsonProperty("adjustmentReferenceIdentification3")]
        public string AdjustmentReferenceIdentification3 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 4
        /// </summary>
        [JsonProperty("adjustmentIdentifier4")]
        public string AdjustmentIdentifier4 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 4 Description
        /// </summary>
        [JsonProperty("adjustmentIdentifierDescription4")]
        public string AdjustmentIdentifierDescription4 { get; set; }

        /// <summary>
        /// Provider Adjustment Amount 4
        /// </summary>
        [JsonProperty("adjustmentAmount4")]
        public double AdjustmentAmount4 { get; set; }
        
        /// <summary>
        /// Provider Adjustment Reference Identification 4
        /// </summary>
        [JsonProperty("adjustmentReferenceIdentification4")]
        public string AdjustmentReferenceIdentification4 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 5
        /// </summary>
        [JsonProperty("adjustmentIdentifier5")]
        public string AdjustmentIdentifier5 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 5 Description
        /// </summary>
        [JsonProperty("adjustmentIdentifierDescription5")]
        public string AdjustmentIdentifierDescription5 { get; set; }

        /// <summary>
        /// Provider Adjustment Amount 5
        /// </summary>
        [JsonProperty("adjustmentAmount5")]
        public double AdjustmentAmount5 { get; set; }
        
        /// <summary>
        /// Provider Adjustment Reference Identification 5
        /// </summary>
        [JsonProperty("adjustmentReferenceIdentification5")]
        public string AdjustmentReferenceIdentification5 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 6
        /// </summary>
        [JsonProperty("adjustmentIdentifier6")]
        public string AdjustmentIdentifier6 { get; set; }

        /// <summary>
        /// Provider Adjustment Identifier 6 Description
        /// </summary>
        [JsonProperty("adjustmentIdentifierDescription6")]
        public string AdjustmentIdentifierDescription6 { get; set; }

        /// <summary>
        /// Provider Adjustment Amount 6
        /// </summary>
        [JsonProperty("adjustmentAmount6")]
        public double AdjustmentAmount6 { get; set; }
        
        /// <summary>
        /// Provider Adjustment Reference Identification 6
        /// </summary>
        [JsonProperty("adjustmentReferenceIdentification6")]
        public string AdjustmentReferenceIdentification6 { get; set; }

        /// <summary>
        /// Copies every field, one slot at a time for slots 1 through 6. A new slot added to the
        /// model must also be added here or it is silently dropped in the copy.
        /// </summary>
        public void CopyTo(IProviderAdjustmentModel providerAdjustmentModel)
        {
            providerAdjustmentModel.ProviderIdentifier = ProviderIdentifier;
            providerAdjustmentModel.FiscalPeriodDate = FiscalPeriodDate;

            providerAdjustmentModel.AdjustmentIdentifier1 = AdjustmentIdentifier1;
            providerAdjustmentModel.AdjustmentIdentifierDescription1 = AdjustmentIdentifierDescription1;
            providerAdjustmentModel.AdjustmentAmount1 = AdjustmentAmount1;
            providerAdjustmentModel.AdjustmentReferenceIdentification1 = AdjustmentReferenceIdentification1;

            providerAdjustmentModel.AdjustmentIdentifier2 = AdjustmentIdentifier2;
            providerAdjustmentModel.AdjustmentIdentifierDescription2 = AdjustmentIdentifierDescription2;
            providerAdjustmentModel.AdjustmentAmount2 = AdjustmentAmount2;
            providerAdjustmentModel.AdjustmentReferenceIdentification2 = AdjustmentReferenceIdentification2;

            providerAdjustmentModel.AdjustmentIdentifier3 = AdjustmentIdentifier3;
            providerAdjustmentModel.AdjustmentIdentifierDescription3 = AdjustmentIdentifierDescription3;
            providerAdjustmentModel.AdjustmentAmount3 = AdjustmentAmount3;
            providerAdjustmentModel.AdjustmentReferenceIdentification3 = AdjustmentReferenceIdentification3;

            providerAdjustmentModel.AdjustmentIdentifier4 = AdjustmentIdentifier4;
            providerAdjustmentModel.AdjustmentIdentifierDescription4 = AdjustmentIdentifierDescription4;
            providerAdjustmentModel.AdjustmentAmount4 = AdjustmentAmount4;
            providerAdjustmentModel.AdjustmentReferenceIdentification4 = AdjustmentReferenceIdentification4;

            providerAdjustmentModel.AdjustmentIdentifier5 = AdjustmentIdentifier5;
            providerAdjustmentModel.AdjustmentIdentifierDescription5 = AdjustmentIdentifierDescription5;
            providerAdjustmentModel.AdjustmentAmount5 = AdjustmentAmount5;
            providerAdjustmentModel.AdjustmentReferenceIdentification5 = AdjustmentReferenceIdentification5;

            providerAdjustmentModel.AdjustmentIdentifier6 = AdjustmentIdentifier6;
            providerAdjustmentModel.AdjustmentIdentifierDescription6 = AdjustmentIdentifierDescription6;
            providerAdjustmentModel.AdjustmentAmount6 = AdjustmentAmount6;
            providerAdjustmentModel.AdjustmentReferenceIdentification6 = AdjustmentReferenceIdentification6;
        }

        /// <summary>
        /// All strings start empty rather than null and all amounts at 0, so an unused adjustment
        /// slot reads as blank text and a zero amount.
        /// </summary>
        public ProviderAdjustmentModel()
        {
            ProviderIdentifier = "";
            FiscalPeriodDate = "";

            AdjustmentIdentifier1 = "";
            AdjustmentIdentifierDescription1 = "";
            AdjustmentAmount1 = 0;
            AdjustmentReferenceIdentification1 = string.Empty;

            AdjustmentIdentifier2 = "";
            AdjustmentIdentifierDescription2 = "";
            AdjustmentAmount2 = 0;
            AdjustmentReferenceIdentification2 = string.Empty;

            AdjustmentIdentifier3 = "";
            AdjustmentIdentifierDescription3 = "";
            AdjustmentAmount3 = 0;
            AdjustmentReferenceIdentification3 = string.Empty;

            AdjustmentIdentifier4 = "";
            AdjustmentIdentifierDescription4 = "";
            AdjustmentAmount4 = 0;
            AdjustmentReferenceIdentification4 = string.Empty;

            AdjustmentIdentifier5 = "";
            AdjustmentIdentifierDescription5 = "";
            AdjustmentAmount5 = 0;
            AdjustmentReferenceIdentification5 = string.Empty;

            AdjustmentIdentifier6 = "";
            AdjustmentIdentifierDescription6 = "";
            AdjustmentAmount6 = 0;
            AdjustmentReferenceIdentification6 = string.Empty;
        }
    }
}
