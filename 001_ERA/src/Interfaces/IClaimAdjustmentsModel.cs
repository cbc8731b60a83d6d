/*
 * Groups adjustment details under one group code and description, and declares CopyTo taking
 * another instance of this interface. ClaimProcAdjustmentDAL writes one row per detail using the
 * shared group code.
 */
using ERA.Models;
using System.Collections.Generic;

namespace ERA.Interfaces
{
    public interface IClaimAdjustmentsModel
    {
        List<ClaimAdjustmentDetailModel> ClaimAdjustmentDetailList { get; set; }
        string ClaimAdjustmentGroupCode { get; set; }
        string ClaimAdjustmentGroupCodeDescription { get; set; }
        void CopyTo(IClaimAdjustmentsModel copyToModel);

    }
}
