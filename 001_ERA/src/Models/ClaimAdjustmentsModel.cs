/*
 * Groups adjustment details under one group code. The constructor sets both strings and the detail
 * list to empty values so totals can loop over the list at once.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

using ERA.Interfaces;


namespace ERA.Models
{
	public class ClaimAdjustmentsModel : IClaimAdjustmentsModel
    {
		public ClaimAdjustmentsModel()
		{
			ClaimAdjustmentGroupCode = "";
			ClaimAdjustmentGroupCode = "";
			ClaimAdjustmentGroupCodeDescription = "";
			ClaimAdjustmentDetailList = new List<ClaimAdjustmentDetailModel>();
		}

		[JsonProperty("claimAdjustmentGroupCode")]
		public string ClaimAdjustmentGroupCode { get; set; }

		[JsonProperty("claimAdjustmentGroupCodeDescription")]
		public string ClaimAdjustmentGroupCodeDescription { get; set; }

		[JsonProperty("claimAdjustmentDetailList")]
		public List<ClaimAdjustmentDetailModel> ClaimAdjustmentDetailList { get; set; }

		/// <summary>
		/// Gives the target a new list that holds the same detail objects, so the list is separate
		/// but each detail is shared. A null source list would throw in the loop.
		/// </summary>
		public void CopyTo(IClaimAdjustmentsModel copyToModel)
		{
			copyToModel.ClaimAdjustmentGroupCode = this.ClaimAdjustmentGroupCode;
			copyToModel.ClaimAdjustmentGroupCodeDescription = this.ClaimAdjustmentGroupCodeDescription;
			copyToModel.ClaimAdjustmentDetailList = new List<ClaimAdjustmentDetailModel>();
            foreach (ClaimAdjustmentDetailModel claimAdjustmentDetailModel in this.ClaimAdjustmentDetailList)
            {
                copyToModel.ClaimAdjustmentDetailList.Add(claimAdjustmentDetailModel);
            }
		}
	}
}
