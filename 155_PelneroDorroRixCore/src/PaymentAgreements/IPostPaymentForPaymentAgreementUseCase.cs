/*
 * Posts a token payment for a payment agreement and returns its receipt response.
 */
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface IPostPaymentForPaymentAgreementUseCase
    {
        TransactionReceiptResponse Execute(ProcessTokenRequest request);
    }
}
