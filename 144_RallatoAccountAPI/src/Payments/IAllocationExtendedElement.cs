/*
 * Adds history, claim and existing-transaction flags to an allocation element that also supplies
 * family members.
 */
namespace Rallato.AccountAPI.Payments
{
    public interface IAllocationExtendedElement : IPaymentAllocationElement, IFamilyMembersProvider
    {
        bool IsHistoryPayment { get; }
        bool IsClaimContext { get; }
        bool IsExistingTransaction { get; }
    }
}
