/*
 * Future date anchors; members after Undefined count up from one, so PrimInsBenRenewalMonth is
 * seven.
 */
namespace Rallato.Common.TxPresenter
{
    public enum EFutureDateRange : short
    {
        Undefined = 0,
        OneYearFromCurrentDate,
        ThreeMonthsFromCurrentDate,
        OneMonthFromCurrentDate,
        BeginningOfNextCalenderYear,
        BeginningOfNextFiscalYear,
        BeginningOfNextMonth,
        PrimInsBenRenewalMonth
    }
}
