/*
 * One adjustment line holds a reason code and its description, an amount as a double and a
 * whole-number quantity; ClaimInfoModel adds the amount into its adjustment total.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class ClaimAdjustmentDetailModel : IClaimAdjustmentDetailModel
    {
		[JsonProperty("claimAdjustmentReasonCode")]
		public string ClaimAdjustmentReasonCode { get; set; }

		[JsonProperty("claimAdjustmentReasonCodeDescription")]
		public string ClaimAdjustmentReasonCodeDescription { get; set; }

		[JsonProperty("claimAdjustmentAmount")]
		public double ClaimAdjustmentAmount { get; set; }

		[JsonProperty("claimAdjustmentQuantity")]
		public int ClaimAdjustmentQuantity { get; set; }
	}
}
