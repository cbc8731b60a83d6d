/*
 * Shared split-payment surface. It holds the current payment rows and provider balances, amount
 * queries, per-row edits through TrySetAmount, redistribution and row adding, and an event that
 * carries the updated rows.
 */
using System.Collections.Generic;
using Rallato.Common.Finance;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payments
{
    /// <summary>
    /// Delegate for SplitPaymentChangedEvent; handlers get the payment rows as one sequence.
    /// </summary>
    public delegate void SplitPaymentChanged(IEnumerable<IPaymentDisplayData> dataItems);

    public interface ISplitPaymentManager : IFamilyMembersProvider
    {
        event SplitPaymentChanged SplitPaymentChangedEvent;
        EPaymentAllocationType PaymentAllocationType { get; }
        IEnumerable<IPaymentDisplayData> Payments { get; }
        IEnumerable<IProviderBalanceData> ProviderBalances { get; }

        decimal GetRemainingAmount();

        bool TrySetAmount(IPaymentDisplayData payment, decimal newAmount);

        void RedistributeAmounts();

        void RedistributeAmounts(IEnumerable<IPaymentDisplayData> payments, decimal amount);

        decimal GetPaymentAmount();
        IPaymentDisplayData AddNewPayment(IProviderDisplayData provider, IPatientDisplayData patient);
    }
}
