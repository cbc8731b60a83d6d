/*
 * Carries one fee schedule amount keyed by fee schedule type and procedure code, copied from a
 * FeeschedRecord; TaxDiscountDao caches these objects so repeated lookups skip the database.
 */
using Rallato.POAssist.TaxDiscount;
using Rallato.PORep.Finance;

namespace Rallato.AccountAPI.TaxDiscounts.Business
{
    internal class TaxDiscountFeeSchedule : ITaxDiscountFeeSchedule
    {
        public int FeeScheduleType { get; set; }
        
        public int ProcedureCode { get; set; }
        
        public decimal Amount { get; set; }

        public static TaxDiscountFeeSchedule FromFeeSceduleRecord(FeeschedRecord record)
        {
            return new TaxDiscountFeeSchedule()
            {
                FeeScheduleType = record.FeeSchedCategoryId,
                ProcedureCode = record.ProcCodeId,
                Amount = record.Amount,
            };
        }
    }
}
