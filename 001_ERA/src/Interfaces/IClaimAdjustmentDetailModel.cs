/*
 * Describes one adjustment line: reason code and description, amount and quantity, each bound to a
 * camelCase JSON name.
 */
using Newtonsoft.Json;
using System;

namespace ERA.Interfaces
{
    public interface IClaimAdjustmentDetailModel
    {
        [JsonProperty(PropertyName = "claimAdjustmentReasonCode")]
        string ClaimAdjustmentReasonCode { get; set; }
        [JsonProperty(PropertyName = "claimAdjustmentReasonCodeDescription")]
        string ClaimAdjustmentReasonCodeDescription { get; set; }
        /// <summary>
        /// Held as a double; ClaimProcAdjustmentDAL converts it to decimal through its text form.
        /// </summary>
        [JsonProperty(PropertyName = "claimAdjustmentAmount")]
        Double ClaimAdjustmentAmount { get; set; }
        [JsonProperty(PropertyName = "claimAdjustmentQuantity")]
        int ClaimAdjustmentQuantity { get; set; }
    }
}
