/*
 * Fee amount for a procedure code under a fee schedule type.
 */
namespace Rallato.AccountAPI.TaxDiscounts
{
    public interface ITaxDiscountFeeSchedule
    {
        decimal Amount { get; set; }
        int FeeScheduleType { get; set; }
        int ProcedureCode { get; set; }
    }
}
