/*
 * Creates an independent-refund controller wired to the given credit card transaction posting use
 * case.
 */
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Core.Ledger;

namespace Pelnero.DorroRix.Core.Main
{
    public interface IProcessIndependantRefundControllerFactory
    {
        IProcessIndependentRefundController Make(IPostCreditCardTransactionUseCase postTransactionUseCase);
    }
}
