/*
 * Extends payment posting with CareCredit transaction details and memo and promo note input.
 */
using CareCreditAPI;
using Pelnero.Finance.Core;

namespace Rallato.AccountAPI.Payments
{
    public interface IPostCareCreditPaymentUseCase : IPostPaymentUseCase
    {
        TransactionDetails Details { get; set; }
        void ApplyCareCreditNotes(string memo, string promo);
    }
}
