/*
 * Two tax helpers. One asks the claim to combine its tax procedures when the report name ends in X
 * or x. The other returns the procedure's own Amount instead of the original fee, but only for fee
 * schedule type F and when the DAO says to adjust that procedure code.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.Common.Claims;

namespace ClaimsApi.Business
{
    public class TaxClaimHelper
    {
        public void CombineTaxProcedures(IClaim claim, string reportName)
        {
            if (reportName.EndsWith("X") || reportName.EndsWith("x"))
                claim.CombineTaxProcedures();
        }

        public decimal GetTaxFeeAmount(FeeScheduleType feeScheduleType, ITaxProcCodeIdsDao taxProcCodeIdsDao, IClaimProcedureContainer proc, decimal originalFeeAmount)
        {
            decimal taxFeeAmount = originalFeeAmount;
            if (feeScheduleType == FeeScheduleType.F)
            {
                if (taxProcCodeIdsDao.AdjustFeeForTaxDiscounts(proc.ProcedureCodeId))
                    taxFeeAmount = proc.Amount;
            }

            return taxFeeAmount;
        }
    }
}
