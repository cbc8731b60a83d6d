/*
 * Declares a tax code reset and a per-procedure-code check for tax fee adjustment.
 */
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface ITaxProcCodeIdsDao
    {
        void ClearTaxProcCodes();
        bool AdjustFeeForTaxDiscounts(int procCodeId);
    }
}
