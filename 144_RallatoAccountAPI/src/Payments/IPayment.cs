/*
 * Defines payment database operation codes, some positive and some negative, and an allocation
 * element that reports whether it is an offsetting adjustment.
 */
using Rallato.POAssist;
using Rallato.PORep.Practice;

namespace Rallato.AccountAPI.Payments
{
    public enum EPaymentDBOperation
    {
        NoDBOperationApplied = 0,
        SignalPaymentWrite = 1,
        SplitPayments = -3,
        Deleted = -2
    }

    public interface IAdjustmentAllocationExtendedElement : IAllocationExtendedElement, IPaymentAllocationElement, IFamilyMembersProvider
    {
        bool IsOffsettingAdjustment { get; }
    }

}
