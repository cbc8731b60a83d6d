/*
 * Extends credit card transaction posting with a check of a payment amount for a given patient.
 */
using Brivino.Pos.Core.Ledger;
namespace Pelnero.Finance.Core
{
  public interface IPostPaymentAgreementTransactionUseCase : IPostCreditCardTransactionUseCase
  {
    bool IsValidPaymentAmount(int patientId, decimal amount);
  }
}
