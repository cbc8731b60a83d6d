/*
 * Payment posting action that runs in one parameterless Execute call, with no result returned.
 */
namespace Pelnero.Finance.Core
{
  public interface IPostPaymentUseCase
  {
    void Execute();
  }
}
